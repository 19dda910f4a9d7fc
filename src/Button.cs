/*
 * Turns a rocket hit, or an explosion closer than 14 units, into an "Activate" message for the
 * target object, then blocks further activations for one second. Update counts that cooldown down
 * by frame time.
 */
using UnityEngine;

[System.Serializable]
public class Button : MonoBehaviour {

	public GameObject buttonTarget;
	
	private float cooldownTimer = 0;
	
	private float distanceForActivation = 14.0f;
	

	public void Update () {
	
		if (cooldownTimer > 0) cooldownTimer -= Time.deltaTime;
	}
	
	public void HitWithRocket() {
		if (cooldownTimer > 0) return;
		
		if (object.Equals(buttonTarget, typeof(ZoneTrigger))) gameObject.GetComponent<AudioSource>().Play();
		
		print ("Hit!");
		
		buttonTarget.SendMessage("Activate", null, SendMessageOptions.DontRequireReceiver);

		cooldownTimer = 1;
	}

	public void ExplosionNear(float distance) {
			
		if (distance <distanceForActivation) {
			print ("Hit!");
			
			// The print above runs for every near explosion; only the activation waits for the
			// cooldown.
			if (cooldownTimer > 0) return;
				gameObject.GetComponent<AudioSource>().Play();
				
				buttonTarget.SendMessage("Activate", null, SendMessageOptions.DontRequireReceiver);
				cooldownTimer = 1;
			
		}
	}
}
