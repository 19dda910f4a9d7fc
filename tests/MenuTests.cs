/*
 * Drives the start flow, the menu and the presentation scripts through Host input: named keys,
 * mouse moves, clicks and typed text. The checks read the loaded level name, the drawn art and
 * text, the audio clips and the saved files. ToMenu and ClickTheButton form the shared path. A
 * later launch, with ekaKaynnistys set, reaches the menu, OK closes the name prompt, and a Fire1
 * click at the screen centre presses the level1 button. Some tests retarget that button by
 * changing its toiminto.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The menu, start-up and intro, music, cameras, help and the small scripts.
public class MenuTests : GameTest
{
	// A later launch to the menu, with the name entered.
	static void ToMenu()
	{
		Scenes.Register(Leaderboard);
		PlayerPrefs.SetInt("ekaKaynnistys", 1);
		Host.LoadLevel("start");
		// On a later launch, start hands over to the menu between 0.9 and 1.1 s, as the intro test
		// times. OK then keeps the default name.
		Host.Run(1.1f);
		Host.Click("OK");
		Host.Step();
	}

	static void ClickTheButton()
	{
		// The level1 button is expected at the screen centre.
		Host.MoveMouse(Screen.width / 2, Screen.height / 2);
		Tap("Fire1");
	}

	[Fact]
	public void AClickOnAnUnlockedLevelsButtonStartsIt()
	{
		ToMenu();
		Assert.Equal("Dr Funkenstein", PlayerPrefs.GetString("Player Name"));
		ClickTheButton();
		Assert.Equal("level1", Application.loadedLevelName);
	}

	[Fact]
	public void ALockedLevelsButtonDoesNothingAndQuitSavesAndQuits()
	{
		ToMenu();
		MenuNappi button = Find("level1 button").GetComponent<MenuNappi>();
		// level2 is still locked here, so the click must leave the menu loaded.
		button.toiminto = "level2";
		ClickTheButton();
		Assert.Equal("menu", Application.loadedLevelName);
		// level3 is unlocked only in memory; the quit button must set Host.Quit and also write it
		// to progression.txt.
		Keeper.UnlockLevel("level3");
		button.toiminto = "quit";
		ClickTheButton();
		Assert.True(Host.Quit);
		Assert.Contains("level3:1", Data("progression.txt"));
	}

	[Fact]
	public void TheFirstLaunchPlaysTheIntroThenTheMenuLaterLaunchesGoStraightThere()
	{
		// Unlike the other tests, this one sets no ekaKaynnistys, so start is expected to go to
		// the intro.
		Scenes.Register(Leaderboard);
		Host.LoadLevel("start");
		Host.Step();
		Assert.Equal("intro", Application.loadedLevelName);
		// At 0.45 s the intro shows slide5 with clip intro3, and the jukebox is about 0.5 s into
		// its track at half volume. By 1.6 s later it plays at full volume over the menu.
		Host.Run(0.45f);
		Assert.True(Host.Shows("slide5"));
		Assert.Equal("intro3", Find("intro").GetComponent<AudioSource>().clip.name);
		AudioSource music = Find("jukebox").GetComponent<AudioSource>();
		Assert.InRange(music.time, 0.4f, 0.6f);
		Assert.Equal(0.5f, music.volume);
		Host.Run(1.6f);
		Assert.Equal(1, music.volume);
		Assert.Equal("menu", Application.loadedLevelName);
		Scenes.Make("splash").AddComponent<SplashImage>().ShowableArt = Scenes.Art("splash art");
		Host.Step();
		Assert.True(Host.Shows("splash art"));

		// A second launch in the same test stays on start through 0.9 s and reaches the menu by
		// 1.1 s, without the intro.
		Host.Reset();
		Scenes.Register(Leaderboard);
		Host.LoadLevel("start");
		Host.Run(0.9f);
		Assert.Equal("start", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void TheJukeboxFadesFollowsTheCameraAndSwitchesWorlds()
	{
		Scenes.Register(Leaderboard);
		Host.AddScene("level3", () => Scenes.CameraAt("Main Camera", 7, 8, -10));
		Host.AddScene("level2", () => Scenes.CameraAt("Main Camera", 0, 0, -10));
		PlayerPrefs.SetInt("ekaKaynnistys", 1);
		Host.LoadLevel("start");
		Host.Run(1);
		AudioSource music = Find("jukebox").GetComponent<AudioSource>();
		Assert.Equal("lontoobiisi", music.clip.name);
		// One second in, the track position minus 1 rounds to 0, 310 or 173, and the volume is
		// near 0.1.
		Assert.Contains(Math.Round(music.time - 1), new double[] { 0, 310, 173 });
		Assert.InRange(music.volume, 0.09f, 0.11f);
		music.volume = 1;
		// The track is placed near its end. Within 5.1 s it has wrapped to the start with the
		// volume back near 0, and one second later the volume is above 0.25.
		music.time = 395;
		Host.Run(5.1f);
		Assert.InRange(music.time, 0, 0.2f);
		Assert.InRange(music.volume, 0, 0.05f);
		Host.Run(1);
		Assert.True(music.volume > 0.25f);
		Host.LoadLevel("level3");
		Host.Step();
		// The jukebox sits on level3's camera. The clip is still lontoobiisi at 4.9 s and ufobiisi
		// by 5.1 s, starting at 0 or 203 s. Going back to level2 switches it back within 5.1 s.
		Assert.Equal(new Vector3(7, 8, -10), Find("jukebox").transform.position);
		Host.Run(4.9f);
		Assert.Equal("lontoobiisi", music.clip.name);
		Host.Run(0.2f);
		Assert.Equal("ufobiisi", music.clip.name);
		Assert.Contains(Math.Round(music.time), new double[] { 0, 203 });
		Host.LoadLevel("level2");
		Host.Run(5.1f);
		Assert.Equal("lontoobiisi", music.clip.name);
	}

	[Fact]
	public void TheCameraFollowsThePlayerAndLooksAtTheGroundTarget()
	{
		Time.timeScale = 3;
		GameObject player = Player(20);
		GameObject camera = Scenes.CameraAt("Main Camera", 0, 3, -30);
		camera.AddComponent<CameraMover>().offsetVector = new Vector3(0, 5, -30);
		// The camera holds still over the first 0.9 s. After 10 s more it has closed over three
		// quarters of its gap to (20, 3, -18) and points within 5 degrees of CameraLookTarget.
		Host.Run(0.9f);
		Assert.Equal(new Vector3(0, 3, -30), camera.transform.position);
		Vector3 goal = new Vector3(20, 3, -18);
		float start = Vector3.Distance(camera.transform.position, goal);
		Host.Run(10);
		Assert.True(Vector3.Distance(camera.transform.position, goal) < start / 4);
		Vector3 look = Find("CameraLookTarget").transform.position - camera.transform.position;
		Assert.InRange(Vector3.Angle(camera.transform.rotation * Vector3.forward, look), 0, 5);
	}

	[Fact]
	public void TheCreditsTourEightPointsAndReturn()
	{
		ToMenu();
		Find("level1 button").GetComponent<MenuNappi>().toiminto = "credits";
		ClickTheButton();
		GameObject camera = Find("Main Camera");
		Assert.True(camera.GetComponent<CreditRoller>().creditsRolling);
		// The camera reaches the first point (10, 5, 0) at 2.7 s, then takes 3.34 s per leg for 7
		// legs to (80, 5, 0), so the eight points lie 10 apart in x. It is home at (0, 0, -10) 3.4
		// s later, and rolling stops.
		Host.Run(2.7f);
		Assert.Equal(new Vector3(10, 5, 0), camera.transform.position);
		Host.Run(3.34f * 7);
		Assert.Equal(new Vector3(80, 5, 0), camera.transform.position);
		Host.Run(3.4f);
		Assert.Equal(new Vector3(0, 0, -10), camera.transform.position);
		Assert.False(camera.GetComponent<CreditRoller>().creditsRolling);
	}

	[Fact]
	public void InAHelpZoneEPagesThroughTheHelpThenCloses()
	{
		GameObject zone = Scenes.Make("help zone");
		Scenes.Box(zone, 4, 4, true);
		HelpShower help = zone.AddComponent<HelpShower>();
		help.helpsToBeShown = Scenes.Arts("help", 2);
		help.helpPrompter = Scenes.Art("prompter");
		// The player is on layer 11 and starts outside the zone at x 10, where e draws nothing.
		GameObject player = Body("player", 10, 0, 11);
		Tap("e");
		Assert.Empty(Host.Drawn);
		player.transform.position = Vector3.zero;
		Host.Step();
		Assert.True(Host.Shows("prompter"));
		// Inside the zone, each e moves on one page: help1, help2, then back to the prompter.
		Tap("e");
		Assert.Equal(new[] { "help1" }, Host.Drawn);
		Tap("e");
		Assert.Equal(new[] { "help2" }, Host.Drawn);
		Tap("e");
		Assert.Equal(new[] { "prompter" }, Host.Drawn);
	}

	[Fact]
	public void EverySampleOfASoundCanPlay()
	{
		GameObject o = Scenes.Make("sounds");
		o.AddComponent<AudioSource>();
		AirblastSound airblast = o.AddComponent<AirblastSound>();
		airblast.samples = Scenes.Sounds("airblast", 2);
		CheckpointSample checkpoint = o.AddComponent<CheckpointSample>();
		checkpoint.samples = Scenes.Sounds("checkpoint", 2);
		DeathSound death = o.AddComponent<DeathSound>();
		death.samples = Scenes.Sounds("death", 2);
		death.finishSamples = Scenes.Sounds("finish", 2);
		death.finishHighscoreSamples = Scenes.Sounds("record", 2);
		foreach (Action play in new Action[] { airblast.PlaySound, checkpoint.PlaySound, death.PlaySound, () => death.PlayFinishSound(true), () => death.PlayFinishSound(false) })
		{
			HashSet<string> heard = new HashSet<string>();
			// There are two samples and 60 plays. If each pick were uniform, the chance of never
			// hearing one of the two would be 2 × 0.5^60, about 1.7e-18.
			for (int i = 0; i < 60; i++)
			{
				play();
				heard.Add(o.GetComponent<AudioSource>().clip.name);
			}
			Assert.Equal(2, heard.Count);
		}
	}

	[Fact]
	public void SmallScriptsLoopTheirAnimationsAndPrint()
	{
		(Type script, string clip, bool plays)[] looping =
		{
			(typeof(CrosshairSpinner), "spin", true), (typeof(FinishAnimation), "Spin", true), (typeof(UfoAnimation), "Leijunta", true),
			(typeof(MenuPlayerAnimation), "chillin", true), (typeof(KaappiMover), "Walkcycle", false), (typeof(Liekinheitin), "Liekitys", false),
			(typeof(ManHacker), "Pure", false),
		};
		// Each script gets an Animation. After one step, each script's clip must be set to loop,
		// and only the first four scripts are playing theirs.
		foreach ((Type script, string clip, bool plays) in looping)
		{
			GameObject o = Scenes.Make(script.Name);
			o.AddComponent<Animation>();
			o.AddComponent(script);
		}
		GameObject odds = Scenes.Make("odds");
		odds.AddComponent<KeepCentered>();
		odds.AddComponent<YoTest>();
		odds.AddComponent<AudioStopper>();
		Host.Step();
		foreach ((Type script, string clip, bool plays) in looping)
		{
			Animation animation = Find(script.Name).animation;
			Assert.Equal(WrapMode.Loop, animation[clip].wrapMode);
			Assert.Equal(plays, animation.IsPlaying(clip));
		}
		// Together with the odds scripts' start-up, these messages must log "rofl" and "Oh hey yo
		// son!" and produce no errors.
		odds.SendMessage("pm");
		odds.SendMessage("StopSound");
		Assert.Contains("rofl", Host.Log);
		Assert.Contains("Oh hey yo son!", Host.Log);
		Assert.Empty(Host.Errors);
	}
}
