/*
 * While activated, pushes this object's rigidbody along x toward the point distance away from its
 * start position, capping speed at maxspeed and pinning its height; Trigger toggles activation.
 */
using System;
using UnityEngine;

[Serializable]
public class WallMover : MonoBehaviour
{	
    private Vector3 from, to;
    public Vector3 distance;
    public Vector3 elespeed;
    public float speed;
    public float maxspeed = 20;
	public bool toTheLeft;
	
	private bool activated = false;
	private float realSpeed;

    public void Start()
    {
        from = gameObject.transform.position;
        to = from + distance;
    }

    public void Update()
    {
		if(activated == true)
		{	
			realSpeed = speed * Time.deltaTime;
		
			if(toTheLeft == false)
			{
				// Force is added only while below maxspeed and short of to.x; the y position is
				// snapped back to the start height every frame.
				if(rigidbody.velocity.x < maxspeed)
				{
					if(gameObject.transform.position.y != from.y)gameObject.transform.position = new Vector3(gameObject.transform.position.x, from.y, gameObject.transform.position.z);
					if(gameObject.transform.position.x < to.x)
					GetComponent<Rigidbody>().AddForce (realSpeed, 0, 0);
				}
			}
			
			if(toTheLeft == true)
			{
				if(rigidbody.velocity.x > maxspeed * -1)
				{
					if(gameObject.transform.position.y != from.y)gameObject.transform.position = new Vector3(gameObject.transform.position.x, from.y, gameObject.transform.position.z);
					if(gameObject.transform.position.x > to.x)
					GetComponent<Rigidbody>().AddForce (realSpeed * -1, 0, 0);
				}
			}
		}
    }
	
	public void Trigger()
	{
		// Each call flips activated, so alternate triggers start and stop the pushing.
		if(activated == false)activated = true;
		else if (activated == true)activated = false;
	}
}
