/*
 * Every frame, sets the Liekitys animation state to loop at normal speed on layer 1.
 */
using UnityEngine;

[System.Serializable]
public class Liekinheitin : MonoBehaviour {

	public Liekinheitin()
	{
	}
	
	public void Update () {
		
		animation["Liekitys"].wrapMode = WrapMode.Loop;
		animation["Liekitys"].speed = 1;
		animation["Liekitys"].layer = 1;
	}
	
	public void Main () {}
}
