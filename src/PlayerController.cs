/*
 * Moves the player by keyboard input, applying sideways and jump forces to its Rigidbody each
 * frame. Update chooses between grounded and airborne input handling using the grounded flag. The
 * collision callbacks and ExplosionNear set that flag and tell PlayerAnimation to switch between
 * flying and landed states. Controls stay off until EnableControls is called.
 */
using System;

[Serializable]
public class PlayerController : UnityEngine.MonoBehaviour
{
	private UnityEngine.Vector3 direction;
	private float speed = 700f;
	private UnityEngine.Vector3 force;
	private UnityEngine.Vector3 movementForce;
	private float maxMovementSpeed = 20;
	private float maxAirMovementSpeed = 6;
	private float jumpSpeed = 500;
	/// <summary>
	/// Counts down in seconds after a jump. A new jump is allowed only once it reaches zero or
	/// below.
	/// </summary>
	private float jumpTimer = 0;
	private float jumpInterval = 1;
	/// <summary>
	/// Set by a jump and cleared only in OnCollisionExit, so each contact allows at most one jump.
	/// </summary>
	private bool jumpingDone = false;
    	private UnityEngine.Vector2 mousePos;
	public bool grounded = true;
	public bool crouching = false;
	private bool controlsEnabled = false;
	public void  Start ()
	{
		movementForce = UnityEngine.Vector3.zero;
		UnityEngine.Screen.showCursor = false;
	}
	
	public void  Update ()
	{
		// Scales the push by frame time: 700 * 0.016 s gives about 11.2 per frame.
		float realSpeed = (speed * UnityEngine.Time.deltaTime);
		if (jumpTimer > 0)
		{
			jumpTimer = (jumpTimer - UnityEngine.Time.deltaTime);
		}
		if (grounded)
		{
			if (UnityEngine.Input.GetKey("a"))
			{
				// Force is added only while x velocity is above -20, so holding the key stops
				// accelerating at the cap.
				if (rigidbody.velocity.x > (maxMovementSpeed * -1) && controlsEnabled && !crouching)
                    ((UnityEngine.Rigidbody)GetComponent(typeof(UnityEngine.Rigidbody))).AddForce(new UnityEngine.Vector3((realSpeed * -1), 0, 0));
			}
			// Releasing the key zeroes only the x velocity, so the player stops at once instead of
			// sliding, and y is kept.
			if (UnityEngine.Input.GetKeyUp("a") && controlsEnabled && !crouching)
			{
				UnityEngine.Rigidbody leftBody = (UnityEngine.Rigidbody)GetComponent(typeof(UnityEngine.Rigidbody));
				UnityEngine.Vector3 leftVelocity = leftBody.velocity;
				leftVelocity.x = 0;
				leftBody.velocity = leftVelocity;
			}
			if (UnityEngine.Input.GetKey("d"))
			{
				if (rigidbody.velocity.x < maxMovementSpeed && controlsEnabled && !crouching)
                    ((UnityEngine.Rigidbody)GetComponent(typeof(UnityEngine.Rigidbody))).AddForce(new UnityEngine.Vector3(realSpeed, 0, 0));
			}
			if (UnityEngine.Input.GetKeyUp("d") && controlsEnabled && !crouching)
			{
				UnityEngine.Rigidbody rightBody = (UnityEngine.Rigidbody)GetComponent(typeof(UnityEngine.Rigidbody));
				UnityEngine.Vector3 rightVelocity = rightBody.velocity;
				rightVelocity.x = 0;
				rightBody.velocity = rightVelocity;
			}
			if (UnityEngine.Input.GetKey(" ") || UnityEngine.Input.GetKey("w"))
			{
				// Needs both the one-second timer to have run out and a collision exit since the
				// last jump.
				if (jumpTimer <= 0 && !jumpingDone && controlsEnabled && !crouching)
				{
					rigidbody.AddForce(new UnityEngine.Vector3(0, jumpSpeed, 0));
                    jumpTimer = jumpInterval; jumpingDone = true;
				}
			}
			if (UnityEngine.Input.GetKey("s") || UnityEngine.Input.GetKey("left ctrl"))
			{
				if (controlsEnabled)
				{
					crouching = true;
					// Speed 0 blocks grounded movement; it returns to 20 when s or left ctrl is
					// released or on the next collision.
					maxMovementSpeed = 0;
                    ((PlayerAnimation)GetComponent(typeof(PlayerAnimation))).StartCrouching();
				}
			}
			// Releasing crouch is not gated by controlsEnabled, so it always restores speed 20 and
			// the standing animation.
			if (UnityEngine.Input.GetKeyUp("s") || UnityEngine.Input.GetKeyUp("left ctrl"))
			{
				crouching = false;
				maxMovementSpeed = 20;
                ((PlayerAnimation)GetComponent(typeof(PlayerAnimation))).StopCrouching();
			}
		}
		else
        {
			// In the air the cap is 6, and neither controlsEnabled nor crouching blocks steering.
			if (UnityEngine.Input.GetKey("a"))
			{
				if (rigidbody.velocity.x > (maxAirMovementSpeed * -1))
                    ((UnityEngine.Rigidbody)GetComponent(typeof(UnityEngine.Rigidbody))).AddForce(new UnityEngine.Vector3((realSpeed * -1), 0, 0));
			}
			if (UnityEngine.Input.GetKey("d"))
			{
				if (rigidbody.velocity.x < maxAirMovementSpeed)
                    ((UnityEngine.Rigidbody)GetComponent(typeof(UnityEngine.Rigidbody))).AddForce(new UnityEngine.Vector3(realSpeed, 0, 0));
			}
		}
		// Pins the player to the z = 0 plane.
		if ((transform.position.z != 0))
		{
			transform.position = new UnityEngine.Vector3(transform.position.x, transform.position.y, 0);
		}
	}
	
	public void  OnCollisionEnter ( UnityEngine.Collision collisionInfo )
	{
		// Any collision counts as landing, including side contacts.
		grounded = true;
		crouching = false;
		maxMovementSpeed = 20;
        ((PlayerAnimation)GetComponent(typeof(PlayerAnimation))).StopFlying();
	}
	
	public void  OnCollisionStay ( UnityEngine.Collision collisionInfo )
	{
		grounded = true;
	}
	
	public void  OnCollisionExit ( UnityEngine.Collision collisionInfo )
	{
		// Leaving one of several contacts clears grounded, and OnCollisionStay from the remaining
		// contacts sets it again.
		grounded = false;
        ((PlayerAnimation)GetComponent(typeof(PlayerAnimation))).StartFlying();
		jumpingDone = false;
	}
	
	/// <summary>
	/// The distance is ignored: any nearby explosion marks the player airborne.
	/// </summary>
	public void  ExplosionNear ( float distance )
	{
		grounded = false;
        ((PlayerAnimation)GetComponent(typeof(PlayerAnimation))).StartFlying();
	}
	
	public void  DisableControls ()
	{
		controlsEnabled = false;
	}
	
	public void  EnableControls ()
	{
		controlsEnabled = true;
	}
}
