/*
 * Plays a timed slideshow over a black full-screen backdrop, then loads the "menu" scene once
 * menuTime has passed. Update moves laskuri through menuGraphics as time passes each ajoitukset
 * entry, and OnGUI draws the latest image centred at 1024 by 768.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MenuShower : MonoBehaviour
{
	public Texture2D[] menuGraphics;
	public Texture2D blackness;
	int firstLaunch = 0;
	int laskuri = 0;
	bool introShowed = false;
	Texture2D showableArt;
	public float menuTime;
	public float[] ajoitukset;
	float finalCountdown;
	float kellotinTarkistus = 0;
	bool okGO = false;

	public void Awake()
	{
	}

	public void OnGUI()
	{
		if (introShowed == false)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.blackness);
			if (showableArt != null)
				GUI.DrawTexture(new Rect((Screen.width / 2) -512, (Screen.height / 2) -384, 1024, 768), this.showableArt);
		}
	}

	public void Update()
	{
		kellotinTarkistus = Time.timeSinceLevelLoad / Time.timeScale;
		if ((Time.timeSinceLevelLoad / Time.timeScale) > menuTime)
			Application.LoadLevel("menu");

		if ((introShowed == false) && (laskuri < 15))
		{
			// Only one image advances per frame, even if several timings have already passed.
			if (kellotinTarkistus > ajoitukset[laskuri] )
			{
				showableArt = menuGraphics[laskuri];
				laskuri += 1;
				if (laskuri == 14)
					RuntimeServices.SetProperty(GameObject.Find("jukebox").GetComponent(typeof(AudioSource)), "volume", 1);
			}
		}
	}
}
