/*
 * Prints a fixed greeting to the console when pm is called.
 */
using System;
using UnityEngine;

[Serializable]
public class YoTest : MonoBehaviour
{
	public void pm ()
	{
		print ("Oh hey yo son!");
	}
}
