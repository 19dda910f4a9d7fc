/*
 * Moves a robot along x by pushing its Rigidbody while it is not broken. ExplosionNear within
 * distance 20 toggles broken and crossfades between its walk and shake loops. Collisions with
 * layers 13 or 28 reverse its direction.
 */
using System;

[Serializable]
public class RoboRally : UnityEngine.MonoBehaviour
{
	public bool broken = true;
	private UnityEngine.Vector3 originalPosition;
	private UnityEngine.Vector3 originalDirection;
    	public float speed;
    	public bool startingRight;
    	private object lastColliderHit;
	public void  Start ()
	{
		originalPosition = gameObject.transform.position;
		animation["Walkcycle"].wrapMode = UnityEngine.WrapMode.Loop;
		animation["Walkcycle"].layer = 1;
		animation["Walkcycle"].speed = 0.3f;
		animation["StandnShake"].wrapMode = UnityEngine.WrapMode.Loop;
		animation["StandnShake"].layer = 1;
		animation["StandnShake"].speed = 1;
		if(broken == false){
			animation.Play("Walkcycle");
		}
		else if(broken == true)
		{
			animation.Play("StandnShake");
		}
        // A robot starting right negates both its speed and its walk animation speed once at
        // start.
        if(startingRight == true){
            speed *= -1;
            animation["Walkcycle"].speed = animation["Walkcycle"].speed * (-1);
        }
	}
	
	public void  OnCollisionEnter ( UnityEngine.Collision other )
	{
        print("Collision!");
        if(other.gameObject.layer == 13 || other.gameObject.layer == 28){
            // Remembering the last object hit stops repeated contacts with the same object from
            // turning the robot back and forth. That object can turn it again only after a
            // different one is hit.
            if(other.gameObject != lastColliderHit)
            {
                lastColliderHit = other.gameObject;
                speed *= -1;
                animation["Walkcycle"].speed = animation["Walkcycle"].speed * (-1);
                print("Turning yo!");
            }
	   }
	}
	
	public void  Update ()
	{
		if ((gameObject.transform.position.z != originalPosition.z))
		{
            UnityEngine.Vector3 position = gameObject.transform.position;
            position.z = originalPosition.z;
            gameObject.transform.position = position;
		}
		float realSpeed = (speed * UnityEngine.Time.deltaTime);
		// Caps the per-frame push at 50 either way: speed 4000 at 60 fps gives 66.7, which becomes 50.
		if (realSpeed > 50) realSpeed = 50;
		else if (realSpeed < -50) realSpeed = -50;
		// GetKey fires every frame while r is held, snapping the robot to its start each frame.
		// Its velocity is left untouched.
		if (UnityEngine.Input.GetKey("r"))
		{
            gameObject.transform.position = originalPosition;
		}
		if(broken == false)
		{
            ((UnityEngine.Rigidbody)GetComponent(typeof(UnityEngine.Rigidbody))).AddForce(new UnityEngine.Vector3(realSpeed, 0, 0));
		}
	}
	
	public void  ExplosionNear ( float distance )
	{
		// A distance of 12 toggles the state, while 25 does nothing.
		if (distance < 20)
		{
			if(broken == true)
			{
                print("Fixed!");
				broken = false;
				animation.CrossFade("Walkcycle", 0.2f);
			}
			else if(broken == false)
			{
                print("Broken");
				broken = true;
				animation.CrossFade("StandnShake", 0.2f);
			}
		}
	}
}
