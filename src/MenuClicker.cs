/*
 * After EnableClick, casts a ray from the Main Camera through the mouse each frame. On a Fire1
 * press over a layer-20 object, it sends Klikattu to that object's MenuNappi component.
 */
using UnityEngine;

[System.Serializable]
public class MenuClicker : MonoBehaviour {

	private bool clickable = false;
	
	public MenuClicker()
	{
		 clickable = false;
	}
	
	public void Start () {
		// Tripling timeScale speeds up everything that runs on scaled time, including deltaTime
		// steps and WaitForSeconds delays.
		Time.timeScale = 3; 
	}
	
	public void Update () {
		if (clickable)
		{
			Vector3 mousePosition = Input.mousePosition;
			
			Ray ray = GameObject.Find("Main Camera").camera.ScreenPointToRay(mousePosition);
			
			RaycastHit hit;
			
			if (Physics.Raycast(ray,out hit,Mathf.Infinity))
			{
				int layer = hit.collider.gameObject.layer;
				if (layer == 20) {
					if (Input.GetButtonDown("Fire1"))
					{
						hit.collider.gameObject.GetComponent<MenuNappi>().SendMessage("Klikattu",null,SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
	
	public void EnableClick()
	{
		clickable = true;
	}
	
	public void Main () {}
}
