using UnityEngine;

[System.Serializable]
public class FlyZone : MonoBehaviour {

// lisätään fysiikkakappaleeseen oma voima

	public float xvoima;
	public float yvoima;
	
	public void OnTriggerStay (Collider other) {
		// Pushes every body that is not on layer 10, constantly while it stays.
		if (other.gameObject.layer != 10) { // PlayerObject, ei toimi :S
			
			print("Applying force!");
			other.rigidbody.AddForce(1*xvoima, 1*yvoima, 0);
			
		}
	}
}
