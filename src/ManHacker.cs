/*
 * Every frame, sets the Pure animation state to loop at normal speed on layer 1.
 */
using UnityEngine;

[System.Serializable]
public class ManHacker : MonoBehaviour {

	public ManHacker()
	{
	}
	
	public void Update () {
		animation["Pure"].wrapMode = WrapMode.Loop;
		animation["Pure"].layer = 1;
		animation["Pure"].speed = 1.0f;
	}
	
	public void Main () {}
}
