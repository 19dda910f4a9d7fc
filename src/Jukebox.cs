/*
 * Plays background music that lasts across scene loads, choosing one of two clips by level and
 * starting it at a randomly chosen preset offset. Start either sends a first-time player to the
 * intro scene, using a PlayerPrefs flag, or starts the first clip. Update keeps the object at the
 * main camera and runs the fade flags: near the clip's end it fades out, rewinds to zero and fades
 * back in. OnLevelWasLoaded picks the clip for the new level, and StartSong makes the switch after
 * a delay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Jukebox : MonoBehaviour {
	
	public AudioClip lontoobiisi;
	public AudioClip ufobiisi;
	private UnityScript.Lang.Array startPointsLondon;
	private UnityScript.Lang.Array startPointsUfo;
	private Random sattumoittaja;
	private float aika;
	private bool fadingIn;
	private bool fadingOut;
	public GameObject deathSounder;
	private int currentSong;
	
	public Jukebox()
	{
		fadingIn = false;
		fadingOut  = false;
		currentSong =0;
	}
    
	
	public void Awake()
	{
		// Keeping this object alive across Application.LoadLevel means the fade flags and
		// currentSong carry over between scenes.
		DontDestroyOnLoad(this);
	}
	
	public void Start () {
		
		sattumoittaja = new Random();
		
		startPointsLondon = new UnityScript.Lang.Array();
		startPointsUfo = new UnityScript.Lang.Array();
		
		// Offsets are seconds into the clip; StartSong picks one with Random.Range over the list
		// length, so each entry is equally likely.
		startPointsLondon.Push(0f); //start
		startPointsLondon.Push(310f); //secret
		startPointsLondon.Push(173f); //Longjump
		startPointsUfo.Push(0f); //start
		startPointsUfo.Push(203f); //level 2 
		
		// The key reads as 0 when absent, so only the first launch loads the intro; it is set to 1
		// first so later launches start the music.
		int ekaKaynnistys = PlayerPrefs.GetInt("ekaKaynnistys",0);

		if (ekaKaynnistys == 0) {
			// alkaa intro
			PlayerPrefs.SetInt("ekaKaynnistys",1);
			Application.LoadLevel ("intro");
		}
		else 
			StartCoroutine(StartSong(0, 0));

	}
	
	public void Update () {
		
		gameObject.transform.position = GameObject.Find("Main Camera").transform.position;
		
		// Fade-out begins once playback passes clip length minus 10 seconds; for a 180-second clip
		// that is at 170 seconds.
		if (gameObject.GetComponent<AudioSource>().time > gameObject.GetComponent<AudioSource>().clip.length-10)
			fadingOut = true;
			
		if (fadingOut)
		{
			// Losing deltaTime/15 per frame takes about 15 seconds from volume 1 to 0, while
			// fade-in at deltaTime/10 takes about 10 seconds.
			gameObject.GetComponent<AudioSource>().volume -= (Time.deltaTime/15);
			
			if (gameObject.GetComponent<AudioSource>().volume <= 0)
			{
				fadingOut = false;
				fadingIn = true;
				// Rewinding to 0 restarts the same clip from its beginning under the fade-in, not
				// from a random offset.
				gameObject.GetComponent<AudioSource>().time = 0;
			}
		}
		
		if (fadingIn)
		{
			gameObject.GetComponent<AudioSource>().volume += (Time.deltaTime/10);
			
			if (gameObject.GetComponent<AudioSource>().volume >= 1)
			{
				fadingIn = false;
			}
		}
		
		
	}
	
	public void OnLevelWasLoaded()
	{
		// Scene names shorter than six characters are skipped because Substring(0,6) would throw
		// on them.
		if (Application.loadedLevelName.Length >= 6)
		{
			if (Application.loadedLevelName.Substring(0,6) == "level3")
			{
				// currentSong stops a reload of level3 from restarting clip 1; the 15-second delay
				// lets the roughly 15-second fade-out finish first.
				if (currentSong == 0)
				{
					currentSong = 1;
					fadingOut = true;
					StartCoroutine(StartSong(1,15));
				}
			}
			else  if (Application.loadedLevelName.Substring(0,6) == "level2" || Application.loadedLevelName.Substring(0,6) == "level1")
			{
				if (currentSong == 1)
				{
					fadingOut = true;
					currentSong = 0;
					StartCoroutine(StartSong(0,15));
					
				}
			}
		}
		
		// Runs after every scene load whatever its name, muting the AudioSource on the Main
		// Camera.
		GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = 0;
	}
	
	public IEnumerator StartSong(int maailma, float delay) {
		
		if (delay > 0)
			yield return new WaitForSeconds(delay);
		UnityScript.Lang.Array startPoints;
		
		if (maailma == 0)
		{
			gameObject.GetComponent<AudioSource>().clip = lontoobiisi;
			startPoints = startPointsLondon;
		
		}
		else
		{
			gameObject.GetComponent<AudioSource>().clip = ufobiisi;
			startPoints = startPointsUfo;
			
		}
		
		int startIndex = Random.Range(0,startPoints.length);
		// Volume is zeroed before Play and fadingIn is set afterwards, so every new clip rises
		// from silence.
		gameObject.GetComponent<AudioSource>().volume = 0;
		gameObject.GetComponent<AudioSource>().Play();
	
		if (maailma==0)
			gameObject.GetComponent<AudioSource>().time = (float)startPoints[startIndex];
		else
		
			gameObject.GetComponent<AudioSource>().time = (float)startPoints[startIndex];
		
		fadingOut = false;
		fadingIn = true;
		
		yield return null;
		
	}
	
	/// <summary>
	/// Each call creates a fresh deathSounder at the jukebox position and plays through its
	/// DeathSound component.
	/// </summary>
	public void PlayDeathSound()
	{
		GameObject kuolemaAani = (GameObject)Instantiate(deathSounder,gameObject.transform.position,Quaternion.identity);
		kuolemaAani.GetComponent<DeathSound>().PlaySound();
		
	}
	
	public void PlayFinishSound(bool highscore)
	{
		GameObject kuolemaAani = (GameObject)Instantiate(deathSounder,gameObject.transform.position,Quaternion.identity);
		kuolemaAani.GetComponent<DeathSound>().PlayFinishSound(highscore);
	}
	
	/// <summary>
	/// Restarts the chosen clip from zero at the current volume, leaving the fade flags untouched.
	/// </summary>
	public IEnumerator SoitaAlusta(int maailma, float delay) {
	
		if (delay > 0)
			yield return new WaitForSeconds(delay);
		if (maailma == 0)
			gameObject.GetComponent<AudioSource>().clip = lontoobiisi;
		else
			gameObject.GetComponent<AudioSource>().clip = ufobiisi;
			
		gameObject.GetComponent<AudioSource>().Play();
		gameObject.GetComponent<AudioSource>().time = 0;
	
		
		yield return null;
		
	}
	public void Main () {}
}
