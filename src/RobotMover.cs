/*
 * Pushes a robot along x every frame and reverses it when it enters a trigger on layer 28. A
 * collision with layer 11 sends Death to the Time Handler object. The Time Handler's GiveTime is
 * polled to re-enable turning.
 */
using System;

[Serializable]
public class RobotMover : UnityEngine.MonoBehaviour
{
	private float speed = 700f;
	private float tempSpeed;
	private float maxMovementSpeed = 20;
	private UnityEngine.Vector3 originalPosition;
	private UnityEngine.Vector3 originalDirection;
	private UnityEngine.Vector3 force;
	private UnityEngine.Vector3 movementForce;
	private UnityEngine.Vector3 direction;
	private float oldFacing;
	private float targetFacing;
	private float lastTurnTime = 0f;
	private float currentTime = 0f;
	private UnityEngine.GameObject AjanOtin;
	private bool robotTurning = false;
	private bool turnable = true;
	private float realSpeed;
	private object lastColliderHit;
	public void  Start ()
	{
		originalPosition = gameObject.transform.position;
		movementForce = UnityEngine.Vector3.zero;
		turnable = true;
		animation["RoboRally"].wrapMode = UnityEngine.WrapMode.Loop;
		animation["RoboRally"].layer = 1;
		animation["RoboRally"].speed = 5;
		// Start expects an object named Time Handler; if Find returns null, the name lookup below
		// throws.
		AjanOtin = UnityEngine.GameObject.Find("Time Handler");
        print("Kohde: " + AjanOtin.name);
	}
	
	public void  Update ()
	{
		realSpeed = (speed * UnityEngine.Time.deltaTime);
		// Pressing r returns the robot to its start and zeroes the push for that one frame, but it
		// keeps its current velocity.
		if (UnityEngine.Input.GetKeyDown("r"))
		{
            gameObject.transform.position = originalPosition;
			direction = originalDirection;
			realSpeed = 0;
		}
		if ((transform.position.z != 0))
		{
            transform.position = new UnityEngine.Vector3(transform.position.x, transform.position.y, 0);
		}
		((UnityEngine.Rigidbody)GetComponent(typeof(UnityEngine.Rigidbody))).AddForce(new UnityEngine.Vector3(realSpeed, 0, 0));
		// Once turnable is false, it becomes true again when GiveTime reports more than 1.5 past
		// lastTurnTime.
		if(turnable == false)
		{
			currentTime = ((TimeHandler)AjanOtin.GetComponent("TimeHandler")).GiveTime();
            print("It's false, ese");
			if((currentTime - lastTurnTime) > 1.5)
			{
                print("Now it's true, ese!");
				turnable = true;
			}
		}
	}
	
	public void  OnTriggerEnter ( UnityEngine.Collider other )
	{
        print("Collision, yo!");
        // The same trigger entered twice in a row turns the robot only once.
        if(other.gameObject.layer == 28 && other != lastColliderHit){
            lastColliderHit = other;
            TurnRobot();
            print("Robot Turning!");
        }
	}
	public void  OnCollisionEnter ( UnityEngine.Collision other )
	{
        if(other.gameObject.layer == 11)
        {
            // DontRequireReceiver means no error is raised if nothing handles Death.
            UnityEngine.GameObject.Find("Time Handler").GetComponent("TimeHandler").SendMessage("Death", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
	}
	public void  TurnRobot ()
	{
		speed *= -1;
		// Negating the animation speed plays the walk loop backwards to match the reversed force.
		animation["RoboRally"].speed = animation["RoboRally"].speed * (-1);
	}
}
