/*
 * Loops the legacy Leijunta animation at a fifth of normal speed, starting in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class UfoAnimation : MonoBehaviour
{

    public void Start()
    {
        
		// Legacy ANIMATION
		animation["Leijunta"].wrapMode = WrapMode.Loop;
		animation["Leijunta"].speed = 0.2f;
		animation.Play("Leijunta");
			
    }

    public void Update()
    {
	}
}
