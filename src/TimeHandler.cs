/*
 * Runs one level's race: a three-second countdown with the player's controls disabled, a race
 * clock in real seconds, finish and death handling, key shortcuts and the on-screen overlays.
 * Start waits, then calls SetCountdown; Update runs the countdown and, at zero, re-enables
 * controls and calls ResetClock to start timing. Finish and Death disable controls and set
 * slowingTime, which Update turns into a gradual slow motion, while ResetTimeScale restores scale
 * 3 before restarts and scene loads. OnGUI reads the shared flags countdownOn, raceFinished, dead,
 * megaDead and raceOn each frame to choose what to draw.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class TimeHandler : MonoBehaviour
{
	// Variables
	private float currentTime;
	/// <summary>
	/// Time.timeSinceLevelLoad at the moment the countdown ended; the race clock counts from here.
	/// </summary>
	private float startTime;
	/// <summary>
	/// Race time recorded by Finish and compared against highScore.
	/// </summary>
	private float finishTime;
	/// <summary>
	/// Race time when GeneralMessage was last called.
	/// </summary>
	private float messageTime;
	
	public Texture2D Three;
	public Texture2D Two;
	public Texture2D One;
	public Texture2D StartArt;
	public Texture2D DeathArt;
	public Texture2D GoalArt;
	public Color vihrea;
	public Texture2D MegaDeathArt;
	public Texture2D newHighScoreArt;
	
	/// <summary>
	/// Counts deaths since the scene loaded; SetCountdown does not reset it, so after the fifth
	/// death every later death sets megaDead again.
	/// </summary>
	private int deathCount;
	public string seuraavaLevel;
	public string levelName;
	
	private bool megaDead = false;
	
	
	/// <summary>
	/// Best (lowest) time for this level, read from ScoreKeeper in Start and lowered by CheckTime.
	/// </summary>
	private float highScore;
	private bool newHighScore = false;
	
	private bool raceFinished = false;
	private bool dead = false;
	/// <summary>
	/// Time.timeScale captured in Start, used as the divisor that turns scaled time back into real
	/// seconds.
	/// </summary>
	private float timeScale;
	
	private bool countdownOn = false;
	private float countdownTime = 0.0f;
	
	private bool raceOn = false;
	private bool slowingTime = false;
	
	// Button toiminnot
	private bool showMessage = false;
	private bool netWorking = true;
	private String receivedMessage = "Lol no mesitz";
			
	// Unity GUI kandit
	public GUIStyle guiStyle;
	public GUIStyle strokeStyle;
	public GUIStyle bigStyle;
	
    public IEnumerator Start()
	{	
		GameObject.Find("player").SendMessage("DisableControls");
		print("Levelin nimi " + Application.loadedLevelName);
		highScore = (float)GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().GetScore(Application.loadedLevelName);
		timeScale = Time.timeScale;
		// Waits three real seconds: timeScale is read just above, and WaitForSeconds counts scaled
		// time, so 3*timeScale scaled seconds pass in 3 real seconds (at scale 3, nine scaled
		// seconds).
		yield return new WaitForSeconds(3*timeScale);
			SetCountdown();
			deathCount = 0;
    }

	public float GiveTime()
	{
		return currentTime;
	}
	
    // Päivitetään levelin ajanotto
    public void Update()
    {
        // Example: with timeScale 3, 9 scaled seconds after startTime give a clock of 3.
        currentTime = (Time.timeSinceLevelLoad - startTime)/timeScale;
		
		// Seuraava Level
		if (Input.GetKeyDown(KeyCode.M))
		{
			ResetTimeScale();
			Application.LoadLevel(seuraavaLevel);
		}
        
		// Back to menu button
        if(Input.GetKey(KeyCode.Escape))
		{
			GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().HideScores();
			GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().WriteProgression();
			ResetTimeScale();
            Application.LoadLevel("menu");
		}
		
		
		// Reboottinappi
		if (Input.GetKeyDown(KeyCode.R))
		{
            SetCountdown();
		}
		
		// After five deaths, E skips ahead: the next level is unlocked and loaded without a
		// finish.
		if (megaDead == true && Input.GetKeyDown(KeyCode.E))
		{
			  ResetTimeScale();
			  GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().UnlockLevel(seuraavaLevel);
			  Application.LoadLevel(seuraavaLevel);
		}
		
		
		// Aikaskaalaaminen
		if (slowingTime == true && Time.timeScale > 0.05f)
			Time.timeScale = Time.timeScale - (Time.deltaTime * 0.5f);
		
		// Countdown logiikka
		if (countdownOn == true)
		{
			// deltaTime is scaled, so dividing by timeScale counts the three seconds in real time.
			countdownTime -= Time.deltaTime/timeScale;
			
			// At zero, controls return and ResetClock sets the clock's zero point, so race time
			// excludes the countdown.
			if (countdownTime < 0)
			{
				GameObject.Find("player").SendMessage("EnableControls");
				countdownOn = false;
				ResetClock();
				raceOn = true;
			}
		}
		
		
    }
    
    public void OnGUI()
    {
 		// The clock and highscore are shown only during play, not in the countdown or after the
 		// finish.
 		if ((countdownOn == false) && (raceFinished == false))
        {
            // Ajan printtaus
            DrawOutline(new Rect(Screen.width - 280, 20, 120, 40), "Race time:", strokeStyle, Color.black, vihrea);
            DrawOutline(new Rect(Screen.width - 182, 20, 120, 40), "" + currentTime, strokeStyle, Color.black, vihrea);
            
            // HighScore
            DrawOutline(new Rect(Screen.width - 280, 50, 300, 40), "Highscore: " + highScore, strokeStyle, Color.black, vihrea);
            
        }
        
        if(raceFinished)
        {
            
            GUI.Label(new Rect(Screen.width / 2 - 231, 0, 463, 261), GoalArt);
            
             DrawOutline(new Rect(Screen.width / 2 - 100, Screen.height - 30, 300, 40), "Race over, time: " + finishTime, strokeStyle, Color.black, vihrea);
			
			if(newHighScore) GUI.Label(new Rect(Screen.width / 2 - 250, 180, 500, 100), newHighScoreArt);

            DrawOutline(new Rect(Screen.width / 2 - 250, Screen.height - 60, 800, 40), "(ESC) Return to menu \t (R) Replay map \t (E) Play next map", strokeStyle, Color.black, Color.white);
			
			// Navigation buttons
			if (Input.GetKeyDown(KeyCode.E))
			{
			  ResetTimeScale();
			  GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().HideScores();
			  // highScore already holds this run's time if CheckTime lowered it.
			  GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().SetScore(Application.loadedLevelName, highScore);
			  GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().WriteProgression();
			  Application.LoadLevel(seuraavaLevel);
			}
			if(Input.GetKeyDown(KeyCode.Escape))
			{
			  ResetTimeScale();
			  GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().HideScores();
			  GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().SetScore(Application.loadedLevelName, highScore);
			  GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().WriteProgression();
			  Application.LoadLevel("menu");
			}
        }
        else if(dead == true && megaDead == false)
        {
            print("He dead yo");
            // Shown only while not megaDead, whose own art is drawn below instead.
            GUI.Label(new Rect(Screen.width / 2 - 230, Screen.height / 2 - 260, 460, 520), DeathArt);
        }
		
		// megaDead art takes precedence over the countdown and start overlays.
		if(megaDead == true)
        {
            print("He megadead yo");
            GUI.Label(new Rect(Screen.width / 2 - 230, Screen.height / 2 - 260, 460, 520), MegaDeathArt);
        }
		else if (countdownOn == true)
		{
			DrawOutline(new Rect(Screen.width / 2 - 200, Screen.height / 2 + 200, 600, 400), ""+levelName, bigStyle, Color.black, vihrea);
			// Images stack: Three appears as soon as the count drops below 3, Two and One join it
			// below 2 and 1, so all three show in the last second.
			if(countdownTime < 3.0f)
			{
				GUI.Label(new Rect(Screen.width / 2 - 120, Screen.height / 2 - 250, 120, 140), Three);
			}
			if(countdownTime < 2.0f)
			{
				GUI.Label(new Rect(Screen.width / 2 - 60, Screen.height / 2 - 200, 120, 140), Two);
			}
			if(countdownTime < 1.0f)
			{
				GUI.Label(new Rect(Screen.width / 2, Screen.height / 2 - 150, 120, 140), One);
			}
		}else if (raceOn == true && currentTime < 1)
		{
			 // StartArt shows for the first second of race time.
			 GUI.Label(new Rect(Screen.width / 2 - 296, Screen.height / 2 - 267, 592, 334), StartArt);
		}
		
		// Lolui
		if (showMessage == true)
		{
			DrawOutline(new Rect(Screen.width / 2 - 200, Screen.height / 2 - 100, 400, 100), "" + receivedMessage, strokeStyle, Color.black, vihrea);
			// Example: a message arriving at clock 10.0 disappears once the clock passes 13.0.
			if(currentTime - 3 > messageTime) showMessage = false;
		}
    }
	
	/// JUTUST
	public void SetCountdown()
	{
		// Restarts the run: countdown from 3, controls off, finish and death flags cleared, scale
		// restored; the clock restarts only when the countdown ends.
		countdownOn = true;
		countdownTime = 3.0f;
		GameObject.Find("player").SendMessage("DisableControls");
		
		raceFinished = false;
		dead = false;
		megaDead = false;
		
		ResetTimeScale();
	}
      
	// Resettaa kellon
    public void ResetClock()
    {
		countdownOn = false;
		startTime = Time.timeSinceLevelLoad;
		currentTime = 0;
    }
    
	// Maalialue
    public void Finish()
    {
		// Same formula as the Update clock, so the finish time matches the displayed race time.
		finishTime = (Time.timeSinceLevelLoad - startTime)/timeScale;
		// CheckTime must run before PlayFinishSound, which receives newHighScore.
		CheckTime();
		GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().UnlockLevel(seuraavaLevel);
		// The upload coroutine runs on the ScoreKeeper component, not on this one.
		GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().StartCoroutine(GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().UploadScore(Application.loadedLevelName, finishTime));
		GameObject.Find("jukebox").GetComponent<Jukebox>().PlayFinishSound(newHighScore);
		GameObject.Find("ScoreKeeper").GetComponent("ScoreKeeper").SendMessage("ShowHighScores", null, SendMessageOptions.DontRequireReceiver);
		print ("yo");
		GameObject.Find("player").SendMessage("DisableControls");
		raceFinished = true;
		SlowTime();
    }
	
	public void Death()
	{
		GameObject.Find("player").SendMessage("DisableControls");
		SlowTime();
		dead = true;
		deathCount++;
		if (deathCount >= 5) megaDead = true;
	}
	
	// Resettaa aikaskaalan
	public void ResetTimeScale()
	{
		// Time.timeScale is global and persists across scene loads, so every LoadLevel in this
		// class is preceded by this reset to scale 3.
		Time.timeScale = 3;
		slowingTime = false;
	}
	
	public void SlowTime()
	{
		slowingTime = true;
	}
    
	
	// Tagien päähän näkyvä finishää viesti
	public void GeneralMessage (string Mesitz)
	{
		messageTime = currentTime;
		receivedMessage = Mesitz;
		showMessage = true;
	}
	
	// Outline unity tekstille
	public void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
	    var backupStyle = style;
	
	    // Four copies offset one pixel left, right, up and down in outColor form the outline; the
	    // final inColor label is drawn on top at the original position.
	    style.normal.textColor = outColor;
	
	    position.x--;
	    GUI.Label(position, text, style);
	    position.x+=2;
	    GUI.Label(position, text, style);
	    position.x--;
	
	    position.y--;
	    GUI.Label(position, text, style);
	    position.y+=2;
	    GUI.Label(position, text, style);
	    position.y--;
	
	    style.normal.textColor = inColor;
	    GUI.Label(position, text, style);
	    
	    style = backupStyle;
	}  

	public bool AreYouDead()
	{
		return dead;
	}
	
	public void CheckTime()
	{
		// Lower is better. Example: highScore 40 and finishTime 35.2 give highScore 35.2 and
		// newHighScore true.
		if(finishTime < highScore)
		{
			highScore = finishTime;
			newHighScore = true;
		}else newHighScore = false;
	}
	
}
