using UnityEngine;

[System.Serializable]
public class FloorMover : MonoBehaviour {

	public float duration = 1.0f;
	public Vector3 posEndDistance;
	private Vector3 posStart;
	private Vector3 posEnd;
	private float startTime;
	
	private float laskuri = 0.01f;
	
	private bool timeSet = false;
	private bool activated = false;
	
	public bool is2D = true; //Is the floormover 2D or not.
	
	private Vector3 prevPosition;
	private bool touchingPlayer = false;
	
	/// <summary>
	/// The end point is fixed here from the start position, so moving the floor in the editor while
	/// playing does not change it.
	/// </summary>
	public void Start () {
		posStart = transform.position;
		
		// is the floor 2D? Then linear movement is enough
		if(is2D) posEndDistance.z = 0; 
		
		posEnd.x = transform.position.x + posEndDistance.x;
		posEnd.y = transform.position.y + posEndDistance.y;
		posEnd.z = transform.position.z + posEndDistance.z;

	}
	
	public void Update () {
		
		// Stored before moving so LateUpdate can carry the player by this frame's movement.
		prevPosition = transform.position;
		
		// Resetting puts the floor at its start and waits for a new Trigger.
		if (Input.GetKey("r")){
			
			activated = false;
			gameObject.transform.position = posStart;
			timeSet = false;
		}
		

		if (activated){
			
			// The clock starts on the first active frame, so the movement always begins at
			// posStart.
			if (timeSet == false){
			
				startTime = Time.time;
				timeSet = true;
			
			}
			
			// PingPong goes 0 to duration and back; with duration 2 at 3 seconds lerp is 0.5.
			var lerp = Mathf.PingPong(Time.time-startTime, duration) / duration;
			
			print ("Lerp on "+lerp);
			
			transform.position = Vector3.Lerp(posStart, posEnd, lerp);
			
		}
		// While stopped the clock stands, so a new Trigger resumes from where the floor stopped.
		else if (timeSet) startTime += Time.deltaTime;
	}
	
	public void LateUpdate() {
		
		// Carries the player along with the floor, but only by the floor's own movement.
		if(touchingPlayer) {
			
			var player = GameObject.Find("player").rigidbody;
			
			var pos = player.position;
			var deltaPos = transform.position - prevPosition;
			
			player.MovePosition(pos + deltaPos);
		}
	}
	
	/// <summary>
	/// Each call flips between moving and stopped; stopping keeps the current position, and
	/// moving again resumes from it.
	/// </summary>
	public void Trigger() {
		
		print ("Danke meine hard-hatted friend!");
		if (activated == true) activated = false;
		else if (activated == false) activated = true;
		
		
	}
	
	/// <summary>
	/// Only the player (layer 11) sets this.
	/// </summary>
	public void OnCollisionStay(Collision collisionInfo) {
		if (collisionInfo.gameObject.layer == 11) touchingPlayer = true;
	}
	
	public void OnCollisionExit(Collision collisionInfo) {
		if (collisionInfo.gameObject.layer == 11) touchingPlayer = false;
	}
	
	
}
