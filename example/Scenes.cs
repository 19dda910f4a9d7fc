// Unity's part: the game's scenes, built in code from its own scripts with the objects that they
// look up by name, and blank art. Used by the example and by the tests.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// A blank 1 by 1 texture whose only content is its name, which is what Host.Drawn records when
	/// a script draws it.
	/// </summary>
	public static Texture2D Art(string name) => new Texture2D(1, 1) { name = name };
	/// <summary>
	/// Numbered from 1: Arts("slide", 3) gives slide1, slide2 and slide3.
	/// </summary>
	public static Texture2D[] Arts(string name, int count) => Enumerable.Range(1, count).Select(i => Art(name + i)).ToArray();
	/// <summary>
	/// A mono clip at 100 samples a second, so its length in samples is seconds times 100,
	/// truncated: 400 seconds gives 40000 samples.
	/// </summary>
	public static AudioClip Sound(string name, float seconds = 2) => AudioClip.Create(name, (int)(seconds * 100), 1, 100, false);
	public static AudioClip[] Sounds(string name, int count) => Enumerable.Range(1, count).Select(i => Sound(name + i)).ToArray();

	/// <summary>
	/// A live scene object at (x, y, 0); z is always 0 here, so CameraAt sets its own position
	/// afterwards.
	/// </summary>
	public static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		o.transform.parent = parent;
		return o;
	}

	// An axis-aligned box collider of the given size.
	public static Collider Box(GameObject o, float width, float height, bool trigger = false)
	{
		Collider box = o.AddComponent<Collider>();
		box.size = new Vector3(width, height, 4);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Every camera also carries an AudioSource.
	/// </summary>
	public static GameObject CameraAt(string name, float x, float y, float z)
	{
		GameObject camera = Make(name);
		camera.transform.position = new Vector3(x, y, z);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	/// <summary>
	/// Registration order fixes the scene indices that Host.SceneName and OnLevelWasLoaded use:
	/// start 0, intro 1, menu 2, level1 3. The start builder captures the leaderboard address, so a
	/// later load of start keeps it.
	/// </summary>
	public static void Register(string leaderboardUrl)
	{
		Host.AddScene("start", () => FirstScene(leaderboardUrl));
		Host.AddScene("intro", Intro);
		Host.AddScene("menu", Menu);
		Host.AddScene("level1", Level1);
	}

	// The first scene: the ScoreKeeper and the jukebox, which outlive it, and the Loader.
	public static void FirstScene(string leaderboardUrl)
	{
		CameraAt("Main Camera", 0, 0, -10);
		// The guard keeps a reload of start from making a second ScoreKeeper and jukebox while the
		// first ones are still alive; the Loader below is made on every load.
		if (!GameObject.Find("ScoreKeeper"))
		{
			ScoreKeeper keeper = Make("ScoreKeeper").AddComponent<ScoreKeeper>();
			keeper.addScoreUrl = keeper.highscoreUrl = leaderboardUrl;
			keeper.kuvanTummennin = Art("kuvanTummennin");
			GameObject jukebox = Make("jukebox");
			jukebox.AddComponent<AudioSource>().clip = Sound("lontoobiisi", 400);
			Jukebox songs = jukebox.AddComponent<Jukebox>();
			// The jukebox's own AudioSource clip and its lontoobiisi field are the same 400-second
			// clip.
			songs.lontoobiisi = jukebox.GetComponent<AudioSource>().clip;
			songs.ufobiisi = Sound("ufobiisi", 400);
			// A prefab outside the scene, with its sound lists filled below, for the scripts to
			// copy.
			songs.deathSounder = Host.Prefab("deathSounder", typeof(AudioSource), typeof(DeathSound));
			DeathSound sounds = songs.deathSounder.GetComponent<DeathSound>();
			sounds.samples = Sounds("death", 2);
			sounds.finishSamples = Sounds("finish", 2);
			sounds.finishHighscoreSamples = Sounds("record", 2);
		}
		Make("Loader").AddComponent<Loader>();
	}

	public static void Intro()
	{
		CameraAt("Main Camera", 0, 0, -10);
		GameObject intro = Make("intro");
		intro.AddComponent<AudioSource>();
		IntroSoundPlayer voices = intro.AddComponent<IntroSoundPlayer>();
		voices.samples = Sounds("intro", 10);
		// Ten voice samples, starting at 0, 0.2 and so on up to 1.8 seconds.
		voices.timings = Enumerable.Range(0, 10).Select(i => i * 0.2f).ToArray();
		MenuShower slides = intro.AddComponent<MenuShower>();
		slides.blackness = Art("blackness");
		slides.menuGraphics = Arts("slide", 15);
		// Fifteen slides, at 0, 0.1 and so on up to 1.4 seconds, all within the two-second
		// menuTime.
		slides.ajoitukset = Enumerable.Range(0, 15).Select(i => i * 0.1f).ToArray();
		slides.menuTime = 2;
	}

	public static void Menu()
	{
		Make("menuCollider").AddComponent<MenuClicker>();
		// Eight credit points at x 10, 20 and so on up to 80, all at y 5.
		CameraAt("Main Camera", 0, 0, -10).AddComponent<CreditRoller>().points =
			Enumerable.Range(1, 8).Select(i => Make("credits point " + i, i * 10, 5).transform).ToArray();
		GameObject level1 = Make("level1 button");
		level1.layer = 20;
		// A 4 by 2 box at the origin, straight ahead of the main camera at (0, 0, -10); the
		// example clicks the screen centre to hit it.
		Box(level1, 4, 2);
		level1.AddComponent<MenuNappi>().toiminto = "level1";
	}

	// A race: the player on the ground at x 0, a checkpoint at x 30 and the finish at x 60.
	public static void Level1()
	{
		// Centred at x 100 and 300 wide, the ground spans x -50 to 250; centred at y -1.5 and 1
		// high, its top is at y -1, where the bottom of the player's 2-high box at y 0 rests.
		Box(Make("ground", 100, -1.5f), 300, 1);
		CameraAt("CrosshairCamera", 0, 0, -30);
		Make("crosshair");
		GameObject camera = CameraAt("Main Camera", 0, 3, -30);
		camera.AddComponent<CameraMover>().offsetVector = new Vector3(0, 3, -30);
		Player();

		TimeHandler time = Make("Time Handler").AddComponent<TimeHandler>();
		time.seuraavaLevel = "level2";
		time.levelName = "Level 1";
		// Each name must match a public field of TimeHandler, since GetField gives null for any
		// other and SetValue would then throw.
		foreach (string art in new[] { "Three", "Two", "One", "StartArt", "DeathArt", "GoalArt", "MegaDeathArt", "newHighScoreArt" })
			typeof(TimeHandler).GetField(art).SetValue(time, Art(art));

		GameObject checkpoint = Make("checkpoint 1", 30);
		checkpoint.tag = "checkpoint";
		Box(checkpoint, 2, 6, true);
		checkpoint.AddComponent<AudioSource>();
		checkpoint.AddComponent<CheckpointSample>().samples = Sounds("checkpoint", 2);
		// The name object floats above the checkpoint at (30, 4); the example takes its
		// disappearance as the checkpoint being cleared.
		checkpoint.AddComponent<CheckPoint>().ToruksenNimi = Make("checkpoint 1 name", 30, 4);

		GameObject finish = Make("finish", 60);
		Box(finish, 2, 6, true);
		finish.AddComponent<CheckPointHandler>();
		finish.AddComponent<Finish>();
	}

	// The player with all its scripts, standing on the ground; "crosshair" and "CrosshairCamera" come first.
	public static GameObject Player(float x = 0, float y = 0)
	{
		GameObject player = Make("player", x, y);
		player.layer = 11;
		// Facing right, as PelvisMover turns it, so the parts below keep their places.
		player.transform.eulerAngles = new Vector3(0, 90, 0);
		player.AddComponent<Rigidbody>();
		Box(player, 1, 2);
		// Marker children at the player's own position, for the player's scripts to find by name.
		foreach (string part in new[] { "pivotPoint", "spine2", "Player Center", "CameraLookTarget" }) Make(part, x, y, player.transform);
		// The bullet spawn point sits 1.5 to the right and 0.5 up, and the airblast position 2 to
		// the right, on the side the player faces.
		Make("bulletSpawnPoint", x + 1.5f, y + 0.5f, player.transform);
		Make("Airblast Position", x + 2, y, player.transform);
		player.AddComponent<Animation>();
		player.AddComponent<AudioSource>();
		player.AddComponent<PlayerAnimation>();
		player.AddComponent<PlayerController>();
		player.AddComponent<PelvisMover>().cameraForRaycasting = GameObject.Find("CrosshairCamera").camera;
		player.AddComponent<AirblastSound>().samples = Sounds("airblast", 2);
		Shooter shooter = player.AddComponent<Shooter>();
		// One bang prefab serves as the bullet's sound, the bullet's explosion sound and the
		// explosion's sound.
		GameObject bang = Host.Prefab("bang", typeof(AudioSource), typeof(SamplePlayer));
		bang.GetComponent<SamplePlayer>().samples = Sounds("bang", 2);
		shooter.bulletMould = Host.Prefab("bullet", typeof(Rigidbody), typeof(Collider), typeof(Bullet));
		shooter.bulletMould.GetComponent<Collider>().isTrigger = true;
		shooter.bulletMould.GetComponent<Bullet>().soundPrefab = shooter.bulletMould.GetComponent<Bullet>().explosionSoundPrefab = bang;
		shooter.explosionPrefab = Host.Prefab("explosion", typeof(Explosion));
		Explosion explosion = shooter.explosionPrefab.GetComponent<Explosion>();
		explosion.soundPrefab = bang;
		explosion.radius = 10;
		explosion.power = 2000;
		return player;
	}
}
