/*
 * Every frame, sets the Walkcycle animation state to loop on layer 1 at half speed.
 */
using UnityEngine;

[System.Serializable]
public class KaappiMover : MonoBehaviour {

	public KaappiMover()
	{
	}
	
	public void Update () {
		
		animation["Walkcycle"].wrapMode = WrapMode.Loop;
		animation["Walkcycle"].layer = 1;
		animation["Walkcycle"].speed = 0.5f;
	}
	
	public void Main () {}
}
