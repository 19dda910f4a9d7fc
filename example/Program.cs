// Does Unity's part for one short run of the game on the engine stand-in. It starts the
// leaderboard stand-in, registers the scenes, drives the frames with scripted input and prints what
// the screen shows at each step: first scene, (intro on the very first launch), menu and name entry,
// the level1 button, the countdown, a race through the checkpoint into the finish, back to the menu.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	static void Show(string step)
	{
		Console.WriteLine("[" + Application.loadedLevelName + ", " + step + "] " + string.Join(" | ", Host.Drawn.Distinct()).Replace("\n", " ").Replace("\t", " "));
	}

	static void RunUntil(Func<bool> done, float maxSeconds)
	{
		for (float t = 0; t < maxSeconds && !done(); t += 1 / 60f) Host.Step();
	}

	public static int Main()
	{
		using LeaderboardServer leaderboard = new LeaderboardServer(LeaderboardServer.FreePort());
		Console.WriteLine("Leaderboard stand-in at " + leaderboard.Url + "; data folder " + Application.dataPath);
		Scenes.Register(leaderboard.Url);
		Host.LoadLevel("start");
		Host.Step();
		Show("first frame");
		RunUntil(() => Application.loadedLevelName == "menu", 5);
		Host.Step();
		Show("menu, name entry");

		Host.TypeText(new string('\b', 25) + "Example Racer");
		Host.Step();
		Host.Click("OK");
		Host.Step();
		Show("name stored: " + PlayerPrefs.GetString("Player Name", ""));

		Host.MoveMouse(Screen.width / 2, Screen.height / 2);
		Host.Press("Fire1");
		Host.Step();
		Host.Release("Fire1");
		Host.MoveMouse(Screen.width, Screen.height / 2);
		Host.Step();
		Host.Run(2.9f);
		Show("2.9 s in");
		Host.Run(0.2f);
		Show("3.1 s in");
		RunUntil(() => Host.Shows("Race time:"), 4);
		Show("countdown over");

		Host.Press("d");
		RunUntil(() => !GameObject.Find("checkpoint 1 name"), 3);
		Show("checkpoint cleared, player at x " + GameObject.Find("player").transform.position.x.ToString("F1"));
		RunUntil(() => Host.Shows("Race over"), 3);
		Host.Release("d");
		Host.Step();
		Show("finish");
		Host.Run(1);
		Show("leaderboard");

		Host.Press("escape");
		Host.Step();
		Host.Release("escape");
		Host.Step();
		Show("back");
		foreach (string error in Host.Errors.Distinct()) Console.WriteLine("error: " + error);
		return Host.Errors.Count == 0 && Application.loadedLevelName == "menu" ? 0 : 1;
	}
}
