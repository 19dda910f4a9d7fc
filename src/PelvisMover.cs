/*
 * Aims the character at the mouse. Each LateUpdate casts a ray from the cursor onto the z = 0
 * plane, moves the crosshair to the hit point and stores it in targetPoint, which PlayerAnimation
 * also reads. While controls are enabled, it turns the body to face left or right of the target
 * and points the "spine2" bone at it, remembering that rotation. DisableControls and
 * EnableControls switch only the aiming, not the crosshair.
 */
using System;
using UnityEngine;

[Serializable]
public class PelvisMover : MonoBehaviour
{
	Vector3 mousePos;
	Transform crosshair;
	public Camera cameraForRaycasting;
	public object targetPoint;
	private bool controlsEnabled = true;
	
	private int facingDirection = 0;
	private object memoryAngle;

	public void Awake()
	{
		crosshair = GameObject.Find("crosshair").transform;
	}
	
	public void LateUpdate()
	{
		mousePos = new Vector3(Input.mousePosition.x,
			Input.mousePosition.y, 0);
		Plane plane = new Plane(new Vector3(0, 0, -1),
			new Vector3(0, 0, 0));
		Ray ray = cameraForRaycasting.ScreenPointToRay(mousePos);
		float  rayDistance;
		plane.Raycast(ray, out rayDistance);
		targetPoint = ray.GetPoint(rayDistance);
		crosshair.position = (Vector3)targetPoint;
		
		if (controlsEnabled)
		{
			float angle = Vector3.Angle(GameObject.Find("pivotPoint").transform.position, (Vector3)targetPoint);
			
			if (((Vector3)targetPoint).y < transform.position.y)
			{
				angle *= -1;
			}
			
			GameObject go = GameObject.Find("spine2");

			// Within 6 units of the player horizontally, the spine holds the last aimed rotation.
			// Until the aiming below has run once, it keeps its own rotation.
			if (Mathf.Abs(crosshair.position.x - GameObject.Find("player").transform.position.x) < 6)
			{
				if (facingDirection == 1)
				{
					go.transform.rotation = (Quaternion)(memoryAngle ?? go.transform.rotation);
				}
				if (facingDirection == 0)
				{
					go.transform.rotation = (Quaternion)(memoryAngle ?? go.transform.rotation);
				}
				
			}
			else
			{
			
			// The 0.5 unit margin on each side of the body keeps the facing from toggling back and
			// forth while the target sits near the body's x position.
			if (facingDirection == 0)
			{
				if (((Vector3)targetPoint).x < transform.position.x - 0.5f)
				{
					facingDirection = 1;
				}
			}
			else if (facingDirection == 1)
			{
				if (((Vector3)targetPoint).x > transform.position.x + 0.5f)
				{
					facingDirection = 0;
				}				
			}
			
			if (facingDirection == 1)
			{
				Vector3 angles = gameObject.transform.eulerAngles;
				angles.y = 270;
				gameObject.transform.eulerAngles = angles;
				// The look point is the target mirrored through spine2, since target + (spine2 -
				// target) * 2 equals 2 * spine2 - target, so the bone's forward axis points away
				// from the target. For example, with spine2 at x 0 and the target at x -4, the
				// look point is at x 4.
				go.transform.LookAt((Vector3)targetPoint + ((-(Vector3)targetPoint + GameObject.Find("spine2").transform.position) * 2), new Vector3(0, 0, -1));
				go.transform.rotation = Quaternion.Euler(new Vector3(go.transform.eulerAngles.x - 18, go.transform.eulerAngles.y, go.transform.eulerAngles.z));
			}
			else
			{
				Vector3 angles = gameObject.transform.eulerAngles;
				angles.y = 90;
				gameObject.transform.eulerAngles = angles;
				go.transform.LookAt((Vector3)targetPoint - (((Vector3)targetPoint - go.transform.position) * 2), new Vector3(0, 0, 1));
				go.transform.rotation = Quaternion.Euler(new Vector3(go.transform.eulerAngles.x - 18, go.transform.eulerAngles.y, go.transform.eulerAngles.z));
			}
			memoryAngle = go.transform.rotation;
			}
		}
	}
	
	public void DisableControls()
	{
		controlsEnabled = false;
	}
	
	public void EnableControls()
	{
		controlsEnabled = true;
	}
}
