/*
 * Only prints a debug line to the console every frame.
 */
using UnityEngine;

[System.Serializable]
public class KeepCentered : MonoBehaviour {

	public KeepCentered () {
	}
	
	public void Start () {
		
	}
	
	public void Update () {
		
		print ("rofl");
	}
}
