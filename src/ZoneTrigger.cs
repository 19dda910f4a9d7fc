/*
 * When a collider on layer 11 enters this trigger, sends Trigger to the targetType component on
 * the objects named by deactivateTarget and activateTarget.
 */
using System;
using UnityEngine;

[Serializable]
public class ZoneTrigger : MonoBehaviour
{
	public string activateTarget;
	public string deactivateTarget;
	public string targetType;
		
	public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 11)
		{
			print ("Zone triggered");
			
			if(deactivateTarget != String.Empty)GameObject.Find(deactivateTarget).GetComponent(targetType).SendMessage("Trigger", null, SendMessageOptions.DontRequireReceiver);
			if(!String.IsNullOrEmpty(activateTarget))GameObject.Find(activateTarget).GetComponent(targetType).SendMessage("Trigger", null, SendMessageOptions.DontRequireReceiver);
		}
	}
	
}
