/*
 * Marks a teleport destination. At Start it stores its own world position in teleportLocation,
 * replacing any serialized value, and logs its name and coordinates.
 */
using UnityEngine;

[System.Serializable]
public class TeleportExit : MonoBehaviour {
	public string teleportName;
	public Vector3 teleportLocation;

	public TeleportExit() {
	}
	
	public void Update()
     {
	}
	
	public void Start()
     {
		print(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Teleport ", teleportName), " online."));
		// Until this runs, GiveLocation returns the serialized teleportLocation instead.
		teleportLocation = gameObject.transform.position;
		print(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Own location is ", teleportLocation.x), " , "), teleportLocation.y), " , "), teleportLocation.z), "."));
	}
	
	public Vector3 GiveLocation()
     {
		return teleportLocation;
	}
	
	public void Main() {
	}
}
