/*
 * When a collider on layer 11 enters this trigger, sends Death to the LongJumper, player, Main
 * Camera and CrosshairCamera objects. Objects without a Death method ignore it.
 */
using UnityEngine;

[System.Serializable]
public class LandingChecker : MonoBehaviour {
	
	public LandingChecker()
	{
	}
	
	public void Update () {
		
	}
	
	public void OnTriggerEnter (Collider other) {
		if (other.gameObject.layer == 11){ //Player
			GameObject.Find("LongJumper").SendMessage("Death",null,SendMessageOptions.DontRequireReceiver);
			GameObject.Find("player").SendMessage("Death",null,SendMessageOptions.DontRequireReceiver);
			GameObject.Find("Main Camera").SendMessage("Death",null,SendMessageOptions.DontRequireReceiver);
			GameObject.Find("CrosshairCamera").SendMessage("Death",null,SendMessageOptions.DontRequireReceiver);
		}
	}
	
}
