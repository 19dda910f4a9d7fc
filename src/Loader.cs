/*
 * When the scene starts, the Lataa coroutine waits one second and then loads the menu scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Loader : MonoBehaviour {

	public Loader()
	{
	}
	
	public void Start () {
		StartCoroutine(Lataa());
	}
	
	public void Update () {
		
	}
	
	public IEnumerator Lataa()
	{
		yield return new WaitForSeconds(1);
		Application.LoadLevel("menu");
		
		yield return null;
	}
	
	public void OnGUI()
	{
	}
	
	public void Main () {}
	
}
