/*
 * Keeps each level's best score and cleared flag in two colon-separated text files under
 * Application.dataPath, and sends and fetches scores from an online leaderboard. Start reads each
 * file line by line into the shared tempTable buffer and parses it into a Hashtable before the
 * next file is read, so every Read call must come right before its Parse. Upload and download run
 * as WWW coroutines; downloaded text becomes two display strings that OnGUI draws along with a
 * one-time name prompt in the menu scene. The object survives scene loads, and ShutItDown writes
 * both files back before quitting.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Globalization;
 
[System.Serializable]
public class ScoreKeeper : MonoBehaviour
{
	
	private string fileName = "highscore.txt";
	private string progressionFileName = "progression.txt";
	/// <summary>
	/// Full paths built in Awake by joining Application.dataPath with the file names above.
	/// </summary>
	private string fileTarget;
	private string progressionFileTarget;
	
	private string playerName = "DrFunkenstein";
	/// <summary>
	/// Mirrors the "Name Entered" PlayerPrefs key: 0 until a name is confirmed, then 1.
	/// </summary>
	private int nameEntered = 0;
	
	public Texture2D nameEntryBG;
	public Texture2D kuvanTummennin;
	
	public string highScoreList;
	public bool showHighScores = false;
	public bool namePoll = false;
	public bool namePolledOnce = false;
	
	/// <summary>
	/// Level name to best score, filled from the score file and replaced entry by entry through
	/// SetScore.
	/// </summary>
	private System.Collections.Hashtable highScoreTable = new System.Collections.Hashtable();
 	/// <summary>
 	/// Level name to a bool cleared flag, filled from the progression file and set through
 	/// UnlockLevel.
 	/// </summary>
 	private System.Collections.Hashtable levelProgression = new System.Collections.Hashtable();
	
	public string formattedHighScoreNames;
	public string formattedHighScoreScores;
	
	public GUIStyle highScoreStyle = new GUIStyle();
	
	/// <summary>
	/// Set when an upload fails and shows the error banner in OnGUI; cleared on every level load
	/// and on R or Escape.
	/// </summary>
	private bool fixYourNets = false;
	
	/*
	 * Open file for writing
	 */
	private object writeStream;
 
	/*
	 * Open file for reading
	 */
	private object readStream;
 
	/*
	 * Splitted lines
	 */
	private UnityScript.Lang.Array tempTable =  new UnityScript.Lang.Array();
 
	/*
	 * Paralle arrays
	 */
	private UnityScript.Lang.Array levelList = new UnityScript.Lang.Array();
 
	/*
	 * Secret key
	 */
	private string secretKey = "YOUR_SECRET_KEY";
 
	/*
	 * Add score url
	 */
	public string addScoreUrl = "http://leaderboard.example/api/leaderboard.php?";
	/*
	 * Highscore url
	 */
	public string highscoreUrl = "http://leaderboard.example/api/leaderboard.php?";  
	
	/*
	 * A timer for highscore refreshing when idling.
	 */
	private float scoreRefreshTimer = 0;
	
	public void Awake()
	{
		
		// Hae pelaajan nimi aina kun peli avataan
		nameEntered = PlayerPrefs.GetInt("Name Entered", 0);
		playerName = PlayerPrefs.GetString("Player Name", "Dr Funkenstein");
		
		// Sen verran erilaiset polut että pakko jakaa vielä enemmän, bah!
		fileTarget = (Application.dataPath + "/" + fileName);
		progressionFileTarget = (Application.dataPath + "/" + progressionFileName);
		
		// Float parsing and float-to-text use the current culture, so under fi-FI the files and
		// the score display use a decimal comma, for example 12.5 is written as "12,5". This runs
		// in Awake, before Start parses anything.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("FI-fi");	
		// Keeps this one object, with its tables and name, across scene changes.
		DontDestroyOnLoad(this);
	}
	
	public void OnLevelWasLoaded()
	{	
		fixYourNets = false;
		
		// namePolledOnce is not saved, so the prompt opens on the first menu load of each run
		// whatever nameEntered holds.
		if(Application.loadedLevelName == "menu" && !namePolledOnce){
			
			namePoll = true;
		}
	}
	
	public void Update()
	{
		// Re-enables menu clicks every frame while no prompt is open. It needs a GameObject named
		// menuCollider with a MenuClicker component in the menu scene.
		if(namePoll == false && Application.loadedLevelName == "menu")	
			((MenuClicker)GameObject.Find("menuCollider").GetComponent("MenuClicker")).EnableClick();
			
		if(Input.GetKeyDown(KeyCode.R) || Input.GetKeyDown(KeyCode.Escape)){
			showHighScores = false;
			fixYourNets = false;
		}
	
		if(showHighScores){
			// Counts scaled time, so the refresh stops while timeScale is 0. Every 5 seconds the
			// list for the current scene is fetched again.
			scoreRefreshTimer += Time.deltaTime * Time.timeScale;
				
			if(scoreRefreshTimer > 5){
				StartCoroutine(DownloadScores(Application.loadedLevelName));
				scoreRefreshTimer = 0;
				print("Re-fetching scores.");
			}			
		}
	}
	
	public void ShowHighScores()
	{
		StartCoroutine(DownloadScores(Application.loadedLevelName));
	}
	
	public void OnGUI()
	{
		
		// Dims the screen, then draws a name field limited to 25 characters. The OK button or a
		// held Enter key commits the name to PlayerPrefs and closes the prompt.
		if(namePoll){
			
			// Pimennä tausta hieman.
			float alpha = 0.75f;
			Color newColor = GUI.color;
			newColor.a = alpha;
			GUI.color = newColor;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), kuvanTummennin);
			
			// Taustakuva
			GUI.Label(new Rect(Screen.width/2-320, Screen.height/2-80, 240, 240), kuvanTummennin);
			
			// Nimikentän teksti
			
			alpha = 1;
			Color opaqueColor = GUI.color;
			opaqueColor.a = alpha;
			GUI.color = opaqueColor;
			
			DrawOutline(new Rect(Screen.width/2-300, Screen.height/2-70, 200, 40), "Enter your name.",
			highScoreStyle, Color.black, Color.white);
			
			// Nimikenttä
			playerName = GUI.TextField(new Rect(Screen.width/2-300, Screen.height/2-40, 200, 20), playerName, 25);
			
			
			if(GUI.Button(new Rect(Screen.width/2-300, Screen.height/2, 200, 50), "OK")
			|| Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter)
			){
				nameEntered = 1;
				namePoll = false;
				namePolledOnce = true;
				
				PlayerPrefs.SetString("Player Name", playerName);
				PlayerPrefs.SetInt("Name Entered", 1);
			}
			
		}
		
		// Your Internets is busted.
		
		if(fixYourNets == true)
			DrawOutline(new Rect(Screen.width/2-160, Screen.height/2-100, 400, 30), "Fix your busted-ass Internet, son!",
			highScoreStyle, Color.black, Color.red);
		
		// Tulokset

		if(showHighScores == true){
			
			// Pimennä tausta hieman.
			float alpha = 0.75f;
			Color newColor = GUI.color;
			newColor.a = alpha;
			GUI.color = newColor;
			GUI.DrawTexture(new Rect(Screen.width/2-200, Screen.height/2-100, 400, 400), kuvanTummennin);
			
			// NAMES
			
			alpha = 1;
			Color opaqueColor = GUI.color;
			opaqueColor.a = alpha;
			GUI.color = opaqueColor;
			DrawOutline(new Rect(Screen.width/2-160, Screen.height/2-100, 400, 30), "Biggest bad-asses on the Internet",
			highScoreStyle, Color.black, Color.yellow);
			
			DrawOutline(new Rect(Screen.width/2-160, Screen.height/2-75, 200, 40), "Name",
			highScoreStyle, Color.black, Color.green);
			
			// Distance labs show a "Distance" header. Every other level shows "Score", which
			// matches the two formats built in ParseHighScores.
			if(Application.loadedLevelName == "highJumpLab" || Application.loadedLevelName == "longJumpLab")
				DrawOutline(new Rect(Screen.width/2+10, Screen.height/2-75, 200, 40), "Distance",
				highScoreStyle, Color.black, Color.green);
			else
				DrawOutline(new Rect(Screen.width/2+10, Screen.height/2-75, 200, 40), "Score",
				highScoreStyle, Color.black, Color.green);
			
			DrawOutline(new Rect(Screen.width/2-190, Screen.height/2-50, 200, 480), formattedHighScoreNames,
			highScoreStyle, Color.black, Color.white);

			DrawOutline(new Rect(Screen.width/2+10, Screen.height/2-50, 200, 480), formattedHighScoreScores,
			highScoreStyle, Color.black, Color.white);
		}

	}

	public void Start()
	{
		print("Setting up levels and such.");
		// Reading and parsing alternate because both files pass through tempTable. A missing file
		// makes the StreamReader constructor throw.
		if(highScoreTable.Count == 0){
			ReadScores();	
			ParseScores();
			ReadProgression();
			ParseProgression();
		}
	}
	
	public void ReadScores()
	{
		print("Reading scores");
		// Replaces the buffer with every line of the score file, in file order.
		readStream = new StreamReader(fileTarget);		
		tempTable.Clear();
		while(((StreamReader)readStream).EndOfStream == false)
			tempTable.Add(((StreamReader)readStream).ReadLine());
		
		((StreamReader)readStream).Close();
	}
	
	public IEnumerator UploadScore(object level, object score)
	{
		print("Starting hash.");
		// The score becomes whole hundredths with the fraction cut off, for example 12.345 gives
		// 1234. This number goes into the hash.
		int points = (int)(Convert.ToSingle(score) * 100f);
		print("Hashiin lhtee score " + points);
		
		// md5 hash hashinati joka lähetetään serverille. Name pitää korvata "+":lla koska muuten
		// serveri tuo suoraan stringinä name-kohtaan %20 aina space-kohdalle!
		
		string hash = Md5.Md5Sum(playerName + points + level + secretKey);
		
		string wwwURL = null;
		object scaledScore = null;
		if(!object.Equals(level, "highJumpLab") || name != "longJumpLab"){
			print("Level is a normal map.");
			print("Score ennen kerrontaa: " + score);
			scaledScore = Convert.ToSingle(score) * 100f;
			print("Score kerronnan jlkeen: " + scaledScore);
			scaledScore = (int)(float)scaledScore;
			print("Score intin: " + scaledScore);
			// The hash above was built from the name with spaces, while the URL carries the
			// plus-joined form.
			string nimi = playerName.Replace(" ", "+");
			wwwURL =  addScoreUrl + "map=" + level + "&time=" + scaledScore + "&name=" + nimi + "&hash=" + hash;
		}else if(object.Equals(level, "highJumpLab") || name == "longJumpLab"){
			// Distance map
			print("Level is a distance map.");
			wwwURL =  addScoreUrl + "map=" + level + "&time=" + score + "&name=" + playerName + "&hash=" + hash;
		}
	
		print("Uploading score: " + wwwURL);
		WWW www = new WWW(wwwURL);
		yield return www;
			
		// A failed request only raises the error banner. "Upload complete" is printed either way.
		if(www.error != null){
			print("There was an error posting the high score: " + www.error);
			fixYourNets = true;	
		}
				
		print("Upload complete.");
	}
	
	public IEnumerator DownloadScores(object level)
	{
		string url = highscoreUrl + "map=" + level;
		print("Haen osoitteesta " + url);
		WWW www = new WWW(url);
		yield return www;

		// On error only the names column text changes and showHighScores keeps its value. On
		// success the parsed list is shown and the refresh timer in Update keeps it current.
		if(www.error != null){
			formattedHighScoreNames = "Your Internet is busted, son.";
		}else{
			highScoreList = www.data;
			print("Starting parse");
			ParseHighScores(highScoreList);
			print("Finished parse.");
			showHighScores = true;	
		}	
		
	}
	
	public void ReadProgression()
	{
		print("Reading level progression");
		readStream = new StreamReader(progressionFileTarget);		
		tempTable.Clear();
		while(((StreamReader)readStream).EndOfStream == false)
			tempTable.Add(((StreamReader)readStream).ReadLine());
		
		((StreamReader)readStream).Close();	
	}
	
	public void ParseProgression()
	{
		print("Parsing level progression");
		object line = null;
		int flag = 0;
		bool cleared = false;
		
		for(int i = 0; i < tempTable.length; i++){
			line = tempTable[i];
			// Each line is "level:flag". ":"[0] is the char ':', and a line without a colon throws
			// when index 1 is read.
			string[] subSplit = ((string)line).Split(":"[0]);
			flag = int.Parse(subSplit[1]);
			
			// A flag other than 0 or 1 keeps the cleared value from the previous line.
			// Hashtable.Add throws on a repeated level name.
			if(flag == 0)
				cleared = false;
			else if(flag == 1)
				cleared = true;
				
			levelProgression.Add(subSplit[0], cleared);
		}
			
		print("Parsed.");
	}
	
	public object AmICleared(String levelinNimi)
	{
		// The Hashtable indexer gives null for a level that is not in the progression file.
		return levelProgression[levelinNimi];	
	}
	
	public void ParseScores()
	{
	
		print("Parsing scores");
		
		object line = null;
		float time = 0f;
		
		for(int i = 0; i < tempTable.length; i++){
			line = tempTable[i];
			string[] subSplit = ((string)line).Split(":"[0]);
			// levelList keeps the file order of levels and later decides which lines both writers
			// produce. A line such as "level1:12,5" is stored as 12.5 under the fi-FI culture.
			levelList.Add(subSplit[0]);
			time = float.Parse(subSplit[1]);
			highScoreTable.Add(subSplit[0], time);
		}
		
		print("Parsed.");
			
	}
		
	public void WriteScores()
	{
		string line = null;
		string scoreText = null;
		
		// Rewrites the whole file, one "level:score" line per level in levelList. A level that is
		// only in highScoreTable is not written. Appending to the null line works as if it were
		// empty.
		writeStream = new StreamWriter(fileTarget);		
		for(int i = 0; i < levelList.length; i++){
			line += levelList[i].ToString();
			line += ":";
			
			scoreText = (highScoreTable[levelList[i]]).ToString();
			line += scoreText;
			
			print("Writing line " + line);
			((StreamWriter)writeStream).WriteLine(line);
			line = String.Empty;
		}
		
		((StreamWriter)writeStream).Close();
		print("Finished writing to file");
	}
	
	public void HideScores()
	{
		showHighScores = false;	
	}
	
	public void WriteProgression()
	{
		string line = null;
		int flag;
		
		writeStream = new StreamWriter(progressionFileTarget);		
		// Progression lines follow levelList from the score file. A level with no true entry is
		// written as 0.
		for(int i = 0; i < levelList.length; i++){
			line += levelList[i].ToString();
			line += ":";
			
			if(object.Equals(levelProgression[levelList[i]], true))
				flag = 1;
			else
				flag = 0;
				
			line += flag;
			
			print("Writing line " + line);
			((StreamWriter)writeStream).WriteLine(line);
			line = String.Empty;
		}
		
		((StreamWriter)writeStream).Close();
		print("Finished writing progression to file.");	
	}
	
	public void ShutItDown()
	{
		// Both files are saved before quitting, so scores and unlocks set during the run are kept.
		WriteScores();
		WriteProgression();
		Application.Quit();
	}
	
	public void SetScore(object name, object score)
	{
		print("Call received");
		print(highScoreTable.Count);
		// Remove then Add replaces any old entry with no comparison, and removing a missing key
		// does nothing. The score file is rewritten at once.
		highScoreTable.Remove(name);
		print("Score removed.");
		print(highScoreTable.Count);
		highScoreTable.Add(name, score);
		print("Score updated");
		print(highScoreTable.Count);
		WriteScores();
		print("Highscores written to file.");
	}
	
	public object GetScore(object name)
	{
		return highScoreTable[name];	
	}
	
	public void UnlockLevel(object name)
	{
		// Same replacement pattern as SetScore. The flag reaches disk only through
		// WriteProgression.
		levelProgression.Remove(name);
		levelProgression.Add(name, true);
		print("Next level unlocked");
	}
	
	public void ParseHighScores(object scores)
	{
		formattedHighScoreNames = "";
		formattedHighScoreScores = "";
		// Rows are split on LF and fields on tab: name, then value.
		string[] arr = ((string)scores).Split('\n'); // LF, eli rakkula
		print(arr.Length);
		
		for(int i = 0; i < arr.Length; i ++){
			print("Rivi nyt" + i);
			print("Rivilt " + i  + " luettiin " + arr[i] + ".");
			string[] subArr = arr[i].Split('\t');
			print(subArr.Length);
			print("Line 0: " + subArr[0]);
			// Rows whose name has two characters or fewer are skipped, including a trailing empty
			// row. The rank shown is still the row index plus one.
			if(subArr[0].Length > 2){
				if(Application.loadedLevelName == "highJumpLab" || Application.loadedLevelName == "longJumpLab"){
					print("Line 1: " + subArr[1]);
					formattedHighScoreNames += (i+1) + "\t \t" + subArr[0] + "\n";
					// Distances arrive in hundredths, for example 253 is shown as 2.53 meters,
					// printed with a comma under fi-FI.
					formattedHighScoreScores += (float.Parse(subArr[1])/100) + " meters\n";
				}else{
					print("Line 1: " + subArr[1]);
					formattedHighScoreNames += (i+1) + "\t \t" + subArr[0] + "\n";
					
					// Times arrive in hundredths of a second. 12345 gives 12345/6000 = 2 minutes
					// by integer division, and 345/100 = 3.45 seconds. The minutes part is left
					// out when it is zero.
					var min = Math.Floor((double)(int.Parse(subArr[1])/6000));
					var sec = ((int.Parse(subArr[1])%6000))/100f;
					if(min > 0)
						formattedHighScoreScores += (min + " min ");
					formattedHighScoreScores += (sec + " sec\n");
				}
			}
		}	
	}
	
	/// <summary>
	/// Draws the text four times in outColor, shifted one pixel left, right, up and down, then once
	/// in inColor at the original position to make an outline.
	/// </summary>
	public void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor) {
	    var backupStyle = style;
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
	    style.normal.textColor = inColor;
	    GUI.Label(position, text, style);
	    style = backupStyle;
	}
} 
