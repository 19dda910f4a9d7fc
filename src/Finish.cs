/*
 * Reacts when the player layer (11) enters this trigger and the time handler reports no death. If
 * CheckPointHandler says the checkpoints are done, it sends "Finish" to the time handler, the
 * player and both cameras. Otherwise it shows a missed-checkpoints message.
 */
using UnityEngine;

[System.Serializable]
public class Finish : MonoBehaviour {
	
	public void Update () {
	
	}
	
	public void OnTriggerEnter (Collider other) {
		
		// A dead player who reaches the goal gets neither outcome.
		if (!GameObject.Find("Time Handler").GetComponent<TimeHandler>().AreYouDead()){

		if (other.gameObject.layer == 11 && gameObject.GetComponent<CheckPointHandler>().AreWeReady()) {
		
			GameObject.Find("Time Handler").SendMessage("Finish", null, SendMessageOptions.DontRequireReceiver);
			GameObject.Find("player").SendMessage("Finish", null, SendMessageOptions.DontRequireReceiver);
			GameObject.Find("Main Camera").SendMessage("Finish", null, SendMessageOptions.DontRequireReceiver);
			GameObject.Find("CrosshairCamera").SendMessage("Finish", null, SendMessageOptions.DontRequireReceiver);


		}
		
		if (other.gameObject.layer == 11 && !gameObject.GetComponent<CheckPointHandler>().AreWeReady()) {
		
			GameObject.Find("Time Handler").SendMessage("GeneralMessage", "You missed some checkpoints, chief.", SendMessageOptions.DontRequireReceiver);

		}
		
		}
		
	}
	
}
