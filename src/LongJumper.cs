/*
 * Tracks a long-jump run along the x axis, measuring the player's distance from the NollaPiste
 * marker each frame. While the player is alive it keeps the farthest point reached and raises the
 * session best when that point beats it. Start loads the stored best for this scene from
 * ScoreKeeper. Death stops tracking, uploads the run's score and shows the score table. R resets
 * the run; Escape saves the best and returns to the menu.
 */
using UnityEngine;

[System.Serializable]
public class LongJumper : MonoBehaviour {

	private Vector3 startLocation;
	private Vector3 currentLocation;
	
	private Vector3 highestPoint;
	
	private GameObject playerObject;
	
	private bool goingUp = false;
	
	private float muutosX;
	
	private float currentHeight;
	
	private Vector3 oldLocation;
	
	private float highScore = 0;
	
	private Vector3 landingSpot;
	public Color vihrea;
	private bool dead = false;
	private float recordedScore;
	private bool newHighScore = false;
	private bool grounded = false;
	public GUIStyle guiStyle;
	public GUIStyle strokeStyle;
	public GUIStyle bigStyle;
	
	public void Start () {
		
		print (Application.loadedLevelName);
		GameObject.Find("player").SendMessage("EnableControls");
		
		playerObject = GameObject.Find ("player");
		
		startLocation = GameObject.Find("NollaPiste").transform.position;
		highScore = (float)GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().GetScore(Application.loadedLevelName);
		recordedScore = highScore;
	}
	
	public void OnGUI () {
		
		// currentHeight is in raw units, so dividing by 10 matches highScore's scale: 53 units
		// past the start shows 5.3.
		DrawOutline(new Rect(Screen.width - 300 ,25, 300,40) ,"Distance: "+currentHeight/10, strokeStyle, Color.black, Color.white);
		DrawOutline(new Rect(Screen.width - 300 ,50, 300,40) ,"High score: "+recordedScore, strokeStyle, Color.black, Color.white);
	}
	
	/// <summary>
	/// Draws the text in outColor four times, shifted one pixel left, right, up and down, then once
	/// in place in inColor on top, giving an outline.
	/// </summary>
	public void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor) {
 		GUIStyle backupStyle = style;
 		style.normal.textColor = outColor;
 		position.x--;
 		GUI.Label(position, text, style);
 		position.x += 2;
 		GUI.Label(position, text, style);
 		position.x--;
 		position.y--;
 		GUI.Label(position, text, style);
 		position.y += 2;
 		GUI.Label(position, text, style);
 		position.y--;
 		// GUIStyle is a reference type, so this colour change stays on the caller's style after
 		// the method returns.
 		style.normal.textColor = inColor;
 		GUI.Label(position, text, style);
 		style = backupStyle;
 	}
	
	public void Update () {
	
		currentLocation = playerObject.transform.position;
	
		
		// muutosX is the x change since the last live frame; the score moves only when the player
		// goes forward past the farthest point so far.
		muutosX = currentLocation.x - oldLocation.x;
		
		if (muutosX > 0 && dead == false && currentLocation.x > highestPoint.x)
		{
			highestPoint = currentLocation;
			// Example: with the start at x 100 and the player reaching x 153, highScore becomes
			// 5.3.
			highScore = (highestPoint.x - startLocation.x) /10;
			this.CheckScore();
			
		}

		// oldLocation and currentHeight stop updating on death, so the GUI keeps showing the
		// distance at the moment of death.
		if (!dead)
		{
			oldLocation = currentLocation;
			currentHeight = (currentLocation.x-startLocation.x);
		}
		
		// Moving behind the start shows 0 instead of a negative distance.
		if (currentHeight < 0) currentHeight = 0;
		
		// GetKey is true on every frame R is held. The reset leaves recordedScore alone, so the
		// session's best survives a restart.
		if (Input.GetKey(KeyCode.R))
		{
			dead = false;
			highestPoint = startLocation;
			highScore = 0;
			GameObject.Find("ScoreKeeper").GetComponent("ScoreKeeper").SendMessage("HideScores",null,SendMessageOptions.DontRequireReceiver);
			GameObject.Find("player").SendMessage("EnableControls",null,SendMessageOptions.DontRequireReceiver);
		}
		if (Input.GetKey(KeyCode.Escape))
		{
			// recordedScore, the larger of the stored best and this session's runs, is what gets
			// saved.
			GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().SetScore(Application.loadedLevelName, recordedScore);
			Application.LoadLevel("menu");
		}
		
	}
	
	
	public void Death()
	{
		dead = true;
		// Uploads this run's highScore, not the session best.
		GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().StartCoroutine(GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().UploadScore(Application.loadedLevelName,highScore));
		GameObject.Find("ScoreKeeper").GetComponent("ScoreKeeper").SendMessage("ShowHighScores",null,SendMessageOptions.DontRequireReceiver);
		GameObject.Find("player").SendMessage("DisableControls",null,SendMessageOptions.DontRequireReceiver);
		
	}

	public void CheckScore()
	{
		print ("Checking score!");
		// The comparison is strict, so equalling the best does not count as a new high score.
		if (highScore > recordedScore)
		{
			print ("New high score!");
			newHighScore = true;
			recordedScore = highScore;
			
			
		}
	}

}
