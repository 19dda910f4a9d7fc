/*
 * Tracks how high the player climbs above the "NollaPiste" marker and scores a tenth of that
 * height. It keeps a session best and compares it with the stored score for the current level.
 * OnGUI shows the current, session and all-time values as outlined text. Pressing Escape writes
 * the best score to ScoreKeeper, uploads it only if it beat the stored value, and loads level 0.
 */
using UnityEngine;

[System.Serializable]
public class HighJumper : MonoBehaviour {
	
	private Vector3 startLocation;
	private Vector3 currentLocation;
	private Vector3 highestPoint;
	
	private GameObject playerObject;
	
	private bool goingUp = false;
	
	private float muutosY;
	
	private float currentHeight;
	
	private Vector3 oldLocation;
	
	private float highScore = 0.0f;
	private float currentHighScore = 0.0f;
	
	private float recordedScore;
	
	
	private bool newHighScore = false;
	
	private bool grounded;

	
	public Color vihrea;

///// to draw text with a stroke	
	public GUIStyle guiStyle;
	public GUIStyle strokeStyle;
	public GUIStyle bigStyle;
	
	public void Start () {

		GameObject.Find("player").SendMessage("EnableControls");

		playerObject = GameObject.Find("player");
		startLocation = GameObject.Find("NollaPiste").transform.position;
		
		highScore = (float)GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().GetScore(Application.loadedLevelName);
		
		recordedScore = highScore;
		
		highestPoint = new Vector3(1, 1*highScore);
		
	}
	
	public void OnGUI() {
		
		DrawOutline(new Rect(Screen.width/2 -225, 50, 450, 50), "Press (E) to submit high score and return to menu.", strokeStyle, Color.black, Color.yellow);

		DrawOutline (new Rect (Screen.width - 320, 25, 300, 40), "Current height: " + (currentHeight/10), strokeStyle, Color.black, Color.white);
		
		DrawOutline (new Rect (Screen.width - 320, 50, 300, 40), "This session high score: " + currentHighScore, strokeStyle, Color.black, Color.white);
		
		DrawOutline (new Rect(Screen.width - 320, 75, 300, 40), "All time high score: " + highScore, strokeStyle, Color.black, Color.white);
		

		
	}

	public void Update () {
		
		currentLocation = playerObject.transform.position;
		
		// oldLocation starts at zero, so the first frame's change is the player's raw y.
		muutosY = currentLocation.y - oldLocation.y;
		

		
		// Only upward frames can set a record, using the tenth-scaled height; for example, 57
		// units above the marker scores 5.7.
		if (muutosY > 0) {
			
			if ((currentLocation.y-startLocation.y)/10 > currentHighScore) {
				highestPoint = currentLocation;
				currentHighScore = (highestPoint.y-startLocation.y)/10;
				CheckScore();
			}
			
		}
		
		oldLocation = currentLocation;
		
		// currentHeight stays in raw units and is clamped at 0 below the marker; the GUI divides
		// it by 10.
		currentHeight = (currentLocation.y - startLocation.y);
		
		if (currentHeight < 0) currentHeight = 0;
		
		if (Input.GetKey("h")) {
			
			print("Korkein korkeus: " + (highestPoint.y - startLocation.y));
			
		}
		
		if (Input.GetKey ("escape") ) {
			
			// recordedScore starts at the stored score and only rises, so saving never lowers it.
			GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().SetScore(Application.loadedLevelName, recordedScore);
			if (newHighScore) {
				
				GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().StartCoroutine(GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().UploadScore(Application.loadedLevelName, recordedScore));
			}
			Application.LoadLevel(0);
		}

	}
	
	
	public void CheckScore() {
		
		print ("Checking score!");
		
		// Called on each new session best; only a value above the stored score flags an upload.
		if (currentHighScore > recordedScore) {
			
		print ("New high score!");
		newHighScore = true;
		
		recordedScore = currentHighScore;
		}
		
	}
	
	/// <summary>
	/// Draws the text four times in outColor, each copy shifted one pixel left, right, up or down.
	/// It then draws it once in inColor at the original spot, which gives a one-pixel outline.
	/// </summary>
	public void DrawOutline (Rect position, string text, GUIStyle style, Color outColor, Color inColor){
	   GUIStyle backupStyle = style;
	   style.normal.textColor = outColor;
	   position.x = position.x - 1;
	   GUI.Label (position, text, style);
	   
	   position.x = position.x + 2;
	   GUI.Label (position, text, style);
	   
	   position.x = position.x - 1;
	   position.y = position.y - 1;
	   GUI.Label (position, text, style);
	   
	   position.y = position.y + 2;
	   GUI.Label (position, text, style);
	   
	   position.y = position.y - 1;
	   // The style passed in keeps inColor as its text colour after the call.
	   style.normal.textColor = inColor;
	   GUI.Label (position, text, style);
	   
	   style = backupStyle; 
	}
}
