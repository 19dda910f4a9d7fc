/*
 * A barrier that kills the player on contact by sending "Death" to the time handler, the player
 * and both cameras. An "Activate" message, such as the one Button sends, switches it off by
 * disabling the whole object. Holding R, or a Reset broadcast from ForcefieldHandler, turns it
 * back on.
 */
using UnityEngine;

[System.Serializable]
public class ForceField : MonoBehaviour {

	public bool isActive;
	public bool originalState;
	
	public GameObject[] lapset;

	public void Start () {
		
		originalState = isActive;
		
	}


	public void Update () {
		
		if (gameObject.active){
		
			animation["Action"].wrapMode = WrapMode.Loop;
        	animation["Action"].layer = 1;
        	animation["Action"].speed = 5;
        	
        }
		// Update stops running once the object is disabled, so this only affects a field that is
		// still active. Disabled fields come back through Reset.
		if (Input.GetKey("r")) {
			gameObject.SetActiveRecursively(true);
			isActive = true;
		}
	}
	
	public void OnTriggerEnter(Collider other){
		
		if (other.gameObject.layer == 11) { // PlayerObject
			
			print("Zap!");

				GameObject.Find("Time Handler").SendMessage("Death", null, SendMessageOptions.DontRequireReceiver);
				GameObject.Find("player").SendMessage("Death", null, SendMessageOptions.DontRequireReceiver);
				GameObject.Find("Main Camera").SendMessage("Death", null, SendMessageOptions.DontRequireReceiver);
				GameObject.Find("CrosshairCamera").SendMessage("Death", null, SendMessageOptions.DontRequireReceiver);
				
			
		}
	}
	
	public void Activate(){
		
		print("Sain aktivointikskyn!");
		
		if (isActive) {
			
			print("Deactivating " + gameObject.name + ", yo!");
			isActive = false;
			gameObject.SetActiveRecursively(false);
			
		}
	}
	
	
	public void Reset() {
		
		gameObject.SetActiveRecursively(true);
		
		
	}
} 
