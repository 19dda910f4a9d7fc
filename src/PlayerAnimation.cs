/*
 * Chooses the character's animation each frame from its velocity, the PelvisMover aim point and
 * the "crouching" property of the PlayerController component. Start sets the wrap mode, layer and
 * speed of each clip. Update then picks a flying, crouching, running or standing clip, and the
 * public methods let other code force flying, crouching, shooting, the finish pose or death. Once
 * finished is set, Update starts no clip until the r key is pressed.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class PlayerAnimation : MonoBehaviour
{
	public bool running = false;
	public bool flying = false;
	public bool crouching = false;
	public bool finished = false;
	public bool runningBackwards = false;
	private float minSpeedToRun = 5;

	public void Start()
	{
		// set up animations
		animation["coolpose"].wrapMode = WrapMode.Loop;
		animation["coolpose"].layer = 1;
		animation["coolpose"].speed = 0.5f;
		animation["stance"].wrapMode = WrapMode.Loop;
		animation["stance"].layer = -1;
		animation["stance"].speed = 1;
		animation["crouch"].wrapMode = WrapMode.Loop;
		animation["crouch"].layer = -1;
		animation["crouch"].speed = 0.2f;
		animation["run"].wrapMode = WrapMode.Loop;
		animation["run"].layer = -1;
		animation["run"].speed = 1;
		animation["fly"].wrapMode = WrapMode.Loop;
		animation["fly"].layer = 0;
		animation["fly"].speed = 0.3f;
		animation["fly_backwards"].wrapMode = WrapMode.Loop;
		animation["fly_backwards"].layer = 0;
		animation["fly_backwards"].speed = 0.3f;
		animation["shoot"].wrapMode = WrapMode.Once;
		animation["shoot"].layer = 1;
		animation["shoot"].speed = 1;
		// Additive blending on layer 1 lets the shot play on top of whatever body clip is running
		// instead of replacing it.
		animation["shoot"].blendMode = AnimationBlendMode.Additive;
		animation["kuolema"].wrapMode = WrapMode.Once;
		animation["kuolema"].layer = 2;
		animation["kuolema"].speed = 1;
		
		
		animation.Stop();
		animation.Play("stance");
	}

	public void Update()
	{
		object playerController = GetComponent("PlayerController");
		PelvisMover pelvisMover = (PelvisMover)GetComponent("PelvisMover");
		crouching = (bool)RuntimeServices.GetProperty(playerController, "crouching");
		
		// Moving faster than minSpeedToRun while the target lies behind the direction of travel
		// counts as running backwards. For example, a velocity x of -6 with the target to the
		// right sets it to true. Between -5 and 5 it is always false.
		if (rigidbody.velocity.x < (minSpeedToRun * -1))
		{
			if (((Vector3)pelvisMover.targetPoint).x > transform.position.x)
			{
				runningBackwards = true;
			}
			else
			{
				runningBackwards = false;
			}
		}
		else if (rigidbody.velocity.x > minSpeedToRun)
		{
			if (((Vector3)pelvisMover.targetPoint).x < transform.position.x)
			{
				runningBackwards = true;
			}
			else
			{
				runningBackwards = false;
			}
		}		else		{			runningBackwards = false;		}
		
		// Run speed scales with horizontal velocity, so a velocity of 10 gives 0.5. It is negated
		// when running backwards so the clip plays in reverse.
		animation["run"].speed = Mathf.Abs(rigidbody.velocity.x / 20);
		if (runningBackwards)
			animation["run"].speed = animation["run"].speed * -1;
			
			
		// plays correct animation depending on state
		if (finished)
		{
		}
		
		else if (flying)  
		{
			if (runningBackwards)
				animation.CrossFade("fly_backwards", 0.5f);
			else
				animation.CrossFade("fly", 0.5f);
		}
		else if (RuntimeServices.ToBool(RuntimeServices.GetProperty(playerController, "crouching")))
		{
			animation.CrossFade("crouch", 0.5f);
		}
		else
		{	
			// Crossfades are issued only when running changes, so the run and stance clips are not
			// restarted every frame.
			if (!running)
				if (rigidbody.velocity.x > minSpeedToRun || rigidbody.velocity.x < minSpeedToRun * -1)
				{
					running = true;
					animation.CrossFade("run");
				}
			
			if (running)
				if (rigidbody.velocity.x < minSpeedToRun)
					if (rigidbody.velocity.x > minSpeedToRun * -1)
					{
						running = false;
						animation.CrossFade("stance");
					}

		}
		
		if (Input.GetKeyDown("r"))
			finished = false;
	}
	
	public void StartFlying()
	{
		if (!finished)
		{
			flying = true;
			animation.Stop();
			animation.CrossFade("fly");
		}
	}
	
	public void StopFlying()
	{
		if (!finished)
		{
			flying = false;
			running = false;
			animation.Stop();
			animation.CrossFade("stance");
		}
	}

	public void StartCrouching()
	{
		animation.CrossFade("crouch", 0.5f);
	}
	
	public void StopCrouching()
	{
		animation.CrossFade("stance", 0.5f);
	}
	
	public void Shoot()
	{
		animation.CrossFade("shoot");
	}
	
	public void Finish()
	{
		animation.CrossFade("coolpose");
		finished = true;
	}
	
	public void Death()
	{
		animation.Stop();
		animation.CrossFade("kuolema");
		finished = true;
	}
}
