/*
 * Moves whatever enters this object's trigger to the position given by the TeleportExit on
 * teleportTarget or its children, and logs the destination first.
 */
using UnityEngine;

[System.Serializable]
public class TeleportEntry : MonoBehaviour {
	public string teleportName;
	public GameObject teleportTarget;
	private Vector3 teleportLocation;
	private Vector3 targetLocation;
	
	public TeleportEntry() {
	}

	public void Update()
     {
	}
	
	public void Start()
     {
		// The position is cached once, so GiveLocation won't reflect later moves of this object.
		teleportLocation = gameObject.transform.position;
	}
	
	public Vector3 GiveLocation()
     {
		return teleportLocation;
	}
	
	public void OnTriggerEnter(Collider other)
     {
		print("Teleporting!");
		// The exit is looked up again on each entry, so retargeting teleportTarget takes effect at
		// once.
		targetLocation  = ((TeleportExit) teleportTarget.GetComponentInChildren(typeof(TeleportExit))).GiveLocation();
		print(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Target location is ", targetLocation.x), " , "), targetLocation.y), " , "), targetLocation.z), "."));
		other.transform.position = targetLocation;
	}
	
	public void Main() {
	}
}
