/*
 * Loops the "Spin" animation at a tenth of its normal speed from the first frame.
 */
using UnityEngine;

[System.Serializable]
public class FinishAnimation : MonoBehaviour {
	 public void Start (){
	 	animation["Spin"].wrapMode = WrapMode.Loop;
     	animation["Spin"].speed = 0.1f;
        animation.Play("Spin");
    }

	public void Update () {
	
	}
}
