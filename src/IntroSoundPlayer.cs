/*
 * Restarts the jukebox at half volume, then plays the intro samples in order, each one once time
 * passes its entry in timings.
 */
using UnityEngine;

[System.Serializable]
public class IntroSoundPlayer : MonoBehaviour {

	public AudioClip[] samples;
	
	public float[] timings;
	
	private float currentTime = 0;
	
	private int laskuri = 0;

	public void Start () {
		GameObject.Find("jukebox").GetComponent<Jukebox>().StartCoroutine(GameObject.Find("jukebox").GetComponent<Jukebox>().SoitaAlusta(0, 0));

		GameObject.Find("jukebox").GetComponent<AudioSource>().volume = 0.5f;
	}

	public void Update () {
		
		// Dividing by timeScale turns scaled level time back into real seconds while timeScale
		// stays constant.
		currentTime = Time.timeSinceLevelLoad/Time.timeScale;
		

		// At most ten cues play, so samples and timings need at least ten entries.
		if (laskuri < 10) {
			
			if (currentTime > timings[laskuri]) {
				PlaySound(laskuri);
				laskuri++;
			}
		}
	}
	
	public void PlaySound (object numero) {
		
		gameObject.GetComponent<AudioSource>().clip = samples[(int)numero];
		gameObject.GetComponent<AudioSource>().Play();
	}


}
