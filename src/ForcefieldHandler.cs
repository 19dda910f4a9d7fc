/*
 * Holding R re-enables this object and its children, then broadcasts "Reset" down the hierarchy to
 * bring force fields back.
 */
using UnityEngine;

[System.Serializable]
public class ForcefieldHandler : MonoBehaviour {

	public void Update () {
	
	
	
		if (Input.GetKey("r")){
			gameObject.SetActiveRecursively(true);
			gameObject.BroadcastMessage("Reset", null, SendMessageOptions.DontRequireReceiver);
		}
	}
	

}
