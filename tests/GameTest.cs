using System;
using System.IO;
using UnityEngine;

// The engine is one world of static state.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts an empty world with its own copy of the game's data folder.
public abstract class GameTest : IDisposable
{
	protected static readonly string Leaderboard = new LeaderboardServer(LeaderboardServer.FreePort()).Url;
	protected static readonly string NoServer = "http://127.0.0.1:" + LeaderboardServer.FreePort() + "/api/leaderboard.php?";

	protected GameTest()
	{
		Host.Reset();
		Host.DataPath = Directory.CreateTempSubdirectory().FullName;
		foreach (string file in Directory.GetFiles(AppContext.BaseDirectory + "Data"))
			File.Copy(file, Path.Combine(Host.DataPath, Path.GetFileName(file)));
	}

	public void Dispose() => Directory.Delete(Host.DataPath, true);

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static ScoreKeeper Keeper => Find("ScoreKeeper").GetComponent<ScoreKeeper>();
	protected static string Data(string file) => File.ReadAllText(Path.Combine(Host.DataPath, file));

	protected static void Tap(string key)
	{
		Host.Press(key);
		Host.Step();
		Host.Release(key);
		Host.Step();
	}

	// The game as it reaches a level: the first scene on a later launch, then the level at the
	// menu's time scale.
	protected static void Enter(string level, Action build = null, string leaderboard = null)
	{
		Scenes.Register(leaderboard ?? Leaderboard);
		Host.AddScene("level2", () => Scenes.CameraAt("Main Camera", 0, 0, -10));
		if (build != null) Host.AddScene(level, build);
		PlayerPrefs.SetInt("ekaKaynnistys", 1);
		Host.LoadLevel("start");
		Host.Step();
		Time.timeScale = 3;
		Host.LoadLevel(level);
		Host.Step();
	}

	// A player on the ground at x 0, its controls off, with the camera that aims it.
	protected static GameObject Player(float x = 0)
	{
		Scenes.Box(Scenes.Make("ground", 100, -1.5f), 300, 1);
		Scenes.CameraAt("CrosshairCamera", 0, 0, -30);
		Scenes.Make("crosshair");
		return Scenes.Player(x);
	}

	// A body with a box, as the player's layer 11 when asked.
	protected static GameObject Body(string name, float x, float y, int layer = 0)
	{
		GameObject body = Scenes.Make(name, x, y);
		body.layer = layer;
		body.AddComponent<Rigidbody>();
		Scenes.Box(body, 1, 1);
		return body;
	}
}
