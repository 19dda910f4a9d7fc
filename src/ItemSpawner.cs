/*
 * Spawns objectToSpawn here, rotated by the spawnRotation Euler angles, when Activate runs as a
 * coroutine. Half a second later it pushes the copy with spawnVelocity and parents it under
 * "Dynamic Objects".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ItemSpawner : MonoBehaviour {
	public GameObject objectToSpawn;	
	public Vector3 spawnVelocity;
	public Vector3 spawnRotation;
	
	public ItemSpawner()
	{
	}
	
	public void Update () {
		
	}
	
	public IEnumerator Activate()
	{
		GameObject spawnedItem = (Instantiate(objectToSpawn,transform.position,Quaternion.Euler(spawnRotation)) as GameObject);
		
	
		yield return new WaitForSeconds(0.5f);

		spawnedItem.rigidbody.AddForce(spawnVelocity);
		spawnedItem.transform.parent = GameObject.Find("Dynamic Objects").transform;
		yield return null;
		
	}
	
	public void Main () {}
}
