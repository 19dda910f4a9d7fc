/*
 * Moves anything entering this object's trigger to teleportTarget's current position, which is
 * read fresh on each entry and not cached.
 */
using UnityEngine;

[System.Serializable]
public class TeleportTorratra : MonoBehaviour {
	public GameObject teleportTarget;
	private Vector3 targetLocation;
	
	public TeleportTorratra() {
	}
	
	public void Update()
     {
	}
	
	public void Start()
     {
	}
	
	public void OnTriggerEnter(Collider other)
    {
		targetLocation = teleportTarget.transform.position;
		other.transform.position = targetLocation;
	}
	
	public void Main() {
	}
}
