/*
 * Sends an Activate message to the ForceField component on buttonTarget when hit by a rocket or
 * when an explosion lands close enough. A cooldown that Update counts down each frame can block
 * either trigger.
 */
using UnityEngine;

[System.Serializable]
public class ForceFieldButton : MonoBehaviour {

	public GameObject buttonTarget;
	float distanceForActivation = 14.0f;	
	float cooldownTimer = 0.0f;
	public ForceFieldButton()
	{
		distanceForActivation= 14;
		  cooldownTimer = 0;
	}

	public void Update()
	{
		if (cooldownTimer > 0) cooldownTimer -= Time.deltaTime;
	}
	
	public void HitWithRocket()
	{	
		if (cooldownTimer <= 0)
		{
			print("Hit!");
			buttonTarget.GetComponent("ForceField").SendMessage("Activate",null,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void ExplosionNear(float distance)
	{
		Debug.Log ("Lhell!");
		// Only explosions strictly closer than 14 units count, so a distance of exactly 14 does
		// nothing.
		if (distance < distanceForActivation) // distance for pressable
		{
			print ("Hit!");
			if (cooldownTimer <= 0)
				buttonTarget.GetComponent("ForceField").SendMessage("Activate",null,SendMessageOptions.DontRequireReceiver);
		}
		
		
	}
	public void Main(){}
}
