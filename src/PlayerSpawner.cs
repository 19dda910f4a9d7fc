/*
 * Places the object named player at this spawner and zeroes its velocity, both on start and
 * whenever r is pressed.
 */
using System;

[Serializable]
public class PlayerSpawner : UnityEngine.MonoBehaviour
{
	public void  Start ()
	{
		UnityEngine.GameObject.Find("player").transform.position = transform.position;
		UnityEngine.GameObject.Find("player").rigidbody.velocity = UnityEngine.Vector3.zero;
	}
	
	public void  Update ()
	{
		if (UnityEngine.Input.GetKeyDown("r"))
		{
            print("yo");
			UnityEngine.GameObject.Find("player").transform.position = transform.position;
			UnityEngine.GameObject.Find("player").rigidbody.velocity = UnityEngine.Vector3.zero;
		}
	}
}
