/*
 * While the player (layer 11) stands in the trigger, shows a prompt. Pressing E opens the first
 * help image, and each later press advances one image, closing the help after the last. Leaving
 * the zone hides both the prompt and the help.
 */
using UnityEngine;

[System.Serializable]
public class HelpShower : MonoBehaviour {

	public Texture2D[] helpsToBeShown;
	
	private bool showHelp; //Has help been triggered
	private string nimi;
	private bool zonessa;
	
	public Texture2D helpArt; //holder for help screen texture
	public Texture2D helpPrompter; // "Press 'E' for help"
	
	private int laskuri = 0;
	
	public void Start () {
		
		showHelp = false;
		zonessa = false;
		laskuri = 0;
		// Start needs at least one image; an empty array throws here.
		helpArt = helpsToBeShown[laskuri];
	}
	
	public void OnGUI() {
	
		if (showHelp == true){
			
			GUI.Label(new Rect(Screen.width/2-512, Screen.height/2-384, 1024, 768), helpsToBeShown[laskuri]);
			
		}
		
		if (showHelp == false && zonessa == true){
			
			GUI.Label(new Rect(Screen.width/2-125, Screen.height-100, 250, 50), helpPrompter);
			
		}

	}
	
	public void OnTriggerEnter(Collider other){

	
		if (other.gameObject.layer == 11) { //is Player Object
			
			zonessa = true;
			
			}
	
	}
	
	public void OnTriggerExit(Collider other) {
		
		if (other.gameObject.layer == 11) { //is Player Object
		
		zonessa = false;
		
		if (showHelp == true) showHelp = false;
		

	}
	}
	public void Update () {
		
		if (Input.GetKeyDown("e") && zonessa == true && !showHelp) {
		
		laskuri = 0;
		print("Showing help number "+laskuri);
		showHelp = true;
		}
		else if (Input.GetKeyDown("e") && zonessa == true && showHelp == true) {
			
			if (laskuri == helpsToBeShown.Length) {
				
				showHelp = false;
				laskuri = 0;
				
			}
			
			else if (laskuri < helpsToBeShown.Length) {
				
				// With three images, presses step the index 0 to 1 to 2, and the next press wraps
				// it to 0 and closes the help. This keeps helpsToBeShown[laskuri] in OnGUI inside
				// the array.
				laskuri += 1;
				
				if (laskuri == helpsToBeShown.Length) {
					laskuri = 0;
					print("Nollasin laskurin!");
					showHelp = false;
				}
				
			}
			
		}
	
	}
}
