/*
 * Pushes its rigidbody with 1000 units of force along x, signed by dropDirection, when a rocket
 * hits it or an explosion lands nearby.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Drawbridge : MonoBehaviour {

	public int dropDirection = 1;

	
	public void Update () {
	
	}
	public void HitWithRocket() {
		
		gameObject.rigidbody.AddForce(new Vector3(dropDirection*1000, 0, 0));
	}
	
	public void ExplosionNear() {
		
		gameObject.rigidbody.AddForce(new Vector3(dropDirection*1000, 0, 0));
	}
}
