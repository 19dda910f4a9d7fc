/*
 * Plays the race in level1 through Enter and checks the clock, the countdown, checkpoints, the
 * finish, deaths, the score files and the online leaderboard. Timer and Keeper reach the Time
 * Handler and ScoreKeeper that the level builds. Data reads back this test's copies of
 * highscore.txt and progression.txt. Scores are written with Finnish decimal commas, so expected
 * strings use that form or format with fi-FI. KeeperIn puts a lone ScoreKeeper in a named scene
 * aimed at a chosen leaderboard address.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The race clock, checkpoints and finish, death, saved scores and the leaderboard.
public class RaceTests : GameTest
{
	static TimeHandler Timer => Find("Time Handler").GetComponent<TimeHandler>();

	[Fact]
	public void ControlsWaitThreeRealSecondsThenTheCountdownThenTheClockRuns()
	{
		Enter("level1");
		// With d held from the start, nothing moves and no countdown shows for 2.9 s, and "Three"
		// shows at 3.1 s. Three seconds later the clock reads 0 to 0.2, Highscore 999 shows, and
		// the player moves.
		Host.Press("d");
		Host.Run(2.9f);
		Assert.Equal(0, Find("player").transform.position.x, 3);
		Assert.False(Host.Shows("Three"));
		Host.Run(0.2f);
		Assert.True(Host.Shows("Three"));
		Assert.False(Host.Shows("Two"));
		Host.Run(3);
		Assert.InRange(Timer.GiveTime(), 0, 0.2f);
		Assert.True(Host.Shows("Race time:"));
		Assert.True(Host.Shows("Highscore: 999"));
		Assert.True(Find("player").transform.position.x > 0);
	}

	[Fact]
	public void RRestartsTheCountdownMLoadsTheNextLevelEscapeTheMenu()
	{
		Enter("level1");
		Host.Run(6.1f);
		Tap("r");
		Assert.True(Host.Shows("Three"));
		Keeper.UnlockLevel("level3");
		Tap("escape");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Contains("level3:1", Data("progression.txt"));
		Host.LoadLevel("level1");
		// Death lowers the time scale, as TheDeathZoneKillsAndTheFinishIgnoresTheDead shows, and m
		// must restore it to 3 when it loads level2.
		Find("Time Handler").SendMessage("Death");
		Host.Run(0.5f);
		Tap("m");
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal(3, Time.timeScale);
	}

	[Fact]
	public void TheFinishAfterTheCheckpointEndsTheRaceWithANewRecord()
	{
		Enter("level1");
		Host.Run(6.1f);
		Host.Press("d");
		// Running for 0.7 s passes checkpoint 1, which removes its name object and plays a
		// checkpoint sample. Another 1.8 s reaches the finish.
		Host.Run(0.7f);
		Assert.Null(Find("checkpoint 1 name"));
		Assert.StartsWith("checkpoint", Find("checkpoint 1").GetComponent<AudioSource>().clip.name);
		Host.Run(1.8f);
		Assert.True(Host.Shows("Race over, time: "));
		// Against the stored 999, the run is a record. It shows newHighScoreArt, unlocks level2,
		// plays a record sample, opens the list and slows time.
		Assert.True(Host.Shows("newHighScoreArt"));
		Assert.Equal(true, Keeper.AmICleared("level2"));
		Assert.StartsWith("record", Find("deathSounder(Clone)").GetComponent<AudioSource>().clip.name);
		Assert.True(Keeper.showHighScores);
		Assert.Contains("Dr Funkenstein", Keeper.formattedHighScoreNames);
		Assert.True(Time.timeScale < 3);
		Tap("e");
		Assert.Equal("level2", Application.loadedLevelName);
		float record = (float)Keeper.GetScore("level1");
		Assert.InRange(record, 0.5f, 2);
		// The record is written with a fi-FI comma and ends with a newline.
		Assert.Contains("level1:" + record.ToString(new CultureInfo("fi-FI")) + "\n", Data("highscore.txt"));
	}

	[Fact]
	public void ASlowerFinishKeepsTheRecord()
	{
		// A stored 0,5 s is faster than this run, so the finish shows no record art, plays a
		// finish sample and leaves the line unchanged.
		File.WriteAllText(Path.Combine(Host.DataPath, "highscore.txt"), "level1:0,5\nlevel2:999\nlevel3:999\nhighJumpLab:0\nlongJumpLab:0\n");
		Enter("level1");
		Host.Run(6.1f);
		Host.Press("d");
		Host.Run(1.5f);
		Assert.True(Host.Shows("Race over"));
		Assert.False(Host.Shows("newHighScoreArt"));
		Assert.StartsWith("finish", Find("deathSounder(Clone)").GetComponent<AudioSource>().clip.name);
		Tap("escape");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.StartsWith("level1:0,5\n", Data("highscore.txt"));
	}

	[Fact]
	public void AMissedCheckpointKeepsTheFinishShutAndRReArmsTheCheckpoints()
	{
		Enter("level1");
		Host.Run(6.1f);
		// Jumping to x 60 without passing checkpoint 1 brings the missed-checkpoint message
		// instead of ending the race. At x 30 the checkpoint takes, and r restores its name
		// object.
		Find("player").transform.position = new Vector3(60, 0, 0);
		Host.Step();
		Assert.True(Host.Shows("You missed some checkpoints, chief."));
		Assert.False(Host.Shows("Race over"));
		Find("player").transform.position = new Vector3(30, 0, 0);
		Host.Step();
		Assert.Null(Find("checkpoint 1 name"));
		Tap("r");
		Assert.NotNull(Find("checkpoint 1 name"));
	}

	static void LevelWithDeathZone()
	{
		Scenes.Level1();
		Scenes.Box(Scenes.Make("pit", 20), 2, 6, true).gameObject.AddComponent<DeathZone>();
	}

	[Fact]
	public void TheDeathZoneKillsAndTheFinishIgnoresTheDead()
	{
		Enter("level1", LevelWithDeathZone);
		Host.Run(6.1f);
		Host.Press("d");
		// Running for 0.6 s reaches the pit at x 20, which brings the death, DeathArt, kuolema and
		// a death sample.
		Host.Run(0.6f);
		Assert.True(Timer.AreYouDead());
		Assert.True(Host.Shows("DeathArt"));
		Assert.True(Find("player").animation.IsPlaying("kuolema"));
		Assert.StartsWith("death", Find("deathSounder(Clone)").GetComponent<AudioSource>().clip.name);
		// A dead player ignores the release of d. A later move to x 60 does not finish the race,
		// and time stays slowed.
		Host.Release("d");
		Host.Step();
		Assert.True(Find("player").rigidbody.velocity.x > 0);
		Find("player").transform.position = new Vector3(60, 0, 0);
		Host.Run(0.5f);
		Assert.False(Host.Shows("Race over"));
		Assert.True(Time.timeScale < 3);
	}

	[Fact]
	public void TheFifthDeathShowsTheMegaDeathAndEGoesOn()
	{
		Enter("level1", LevelWithDeathZone);
		Host.Run(6.1f);
		// The player goes into the pit and out again five times; MegaDeathArt must be absent
		// before each entry and shown only after the fifth.
		for (int death = 1; death <= 5; death++)
		{
			Assert.False(Host.Shows("MegaDeathArt"));
			Find("player").transform.position = new Vector3(20, 0, 0);
			Host.Step();
			Find("player").transform.position = Vector3.zero;
			Host.Step();
		}
		Assert.True(Host.Shows("MegaDeathArt"));
		// e then moves on to level2 and marks it cleared, as a finish would.
		Tap("e");
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal(true, Keeper.AmICleared("level2"));
	}

	[Fact]
	public void ScoresAndProgressionAreReadAndRewrittenInFinnishFormat()
	{
		File.WriteAllText(Path.Combine(Host.DataPath, "highscore.txt"), "level1:12,5\nlevel2:999\n");
		File.WriteAllText(Path.Combine(Host.DataPath, "progression.txt"), "level1:1\nlevel2:0\n");
		Scenes.Make("ScoreKeeper").AddComponent<ScoreKeeper>();
		Host.Step();
		// "12,5" reads as 12.5, and level2:0 reads as not cleared.
		Assert.Equal(12.5f, (float)Keeper.GetScore("level1"));
		Assert.Equal(false, Keeper.AmICleared("level2"));
		// SetScore rewrites highscore.txt at once in the same comma format.
		Keeper.SetScore("level2", 3.25f);
		Assert.Equal("level1:12,5\nlevel2:3,25\n", Data("highscore.txt"));
		Keeper.UnlockLevel("level2");
		Keeper.WriteProgression();
		Assert.Equal("level1:1\nlevel2:1\n", Data("progression.txt"));
		// With the file deleted, ShutItDown must both quit and write the progression again.
		File.Delete(Path.Combine(Host.DataPath, "progression.txt"));
		Keeper.ShutItDown();
		Assert.True(Host.Quit);
		Assert.Equal("level1:1\nlevel2:1\n", Data("progression.txt"));
	}

	[Fact]
	public void TheFirstMenuVisitAsksTheNameAndEnterStoresIt()
	{
		Scenes.Register(Leaderboard);
		PlayerPrefs.SetInt("ekaKaynnistys", 1);
		Host.LoadLevel("start");
		Host.Run(1.1f);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.True(Host.Shows("Enter your name."));
		// The default name "Dr Funkenstein" has 14 characters, so fourteen backspaces empty the
		// field before "Ada" is typed.
		Host.TypeText("\b\b\b\b\b\b\b\b\b\b\b\b\b\bAda");
		Host.Press("return");
		Host.Step();
		Assert.Equal("Ada", PlayerPrefs.GetString("Player Name"));
		Host.Step();
		Assert.False(Host.Shows("Enter your name."));
	}

	static ScoreKeeper KeeperIn(string level, string leaderboard)
	{
		Host.AddScene(level, () => Scenes.Make("ScoreKeeper").AddComponent<ScoreKeeper>().addScoreUrl = leaderboard);
		Host.LoadLevel(level);
		// The upload address is set as the scene is built. The fetch address is set after the load
		// but before the first Step.
		Keeper.highscoreUrl = leaderboard;
		Host.Step();
		return Keeper;
	}

	[Fact]
	public void AnUploadedScoreComesBackInTheList()
	{
		PlayerPrefs.SetString("Player Name", "Ada Lovelace");
		ScoreKeeper keeper = KeeperIn("uploadLevel", Leaderboard);
		keeper.StartCoroutine(keeper.UploadScore("uploadLevel", 75.5f));
		Host.Step();
		keeper.ShowHighScores();
		Host.Step();
		// The 75.5 s score comes back at rank 1 as "1 min 15,5 sec", that is 60 + 15,5.
		Assert.Equal("1\t \tAda Lovelace\n", keeper.formattedHighScoreNames);
		Assert.Equal("1 min 15,5 sec\n", keeper.formattedHighScoreScores);
		Assert.True(Host.Shows("Biggest bad-asses on the Internet"));
		// Checks Md5Sum against the well-known MD5 digest of "abc".
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5.Md5Sum("abc"));
		Host.Run(5.1f);
		Assert.Contains("Re-fetching scores.", Host.Log);
	}

	[Fact]
	public void JumpLabsListMetersAndRacesSecondsAlone()
	{
		ScoreKeeper keeper = KeeperIn("longJumpLab", Leaderboard);
		// Scores arrive in hundredths: 1234 shows as 12,34, in meters on a jump lab and in seconds
		// on level1. Only the first entry is expected in each list here.
		keeper.ParseHighScores("Ada\t1234\nBo\t99\n");
		Assert.Equal("1\t \tAda\n", keeper.formattedHighScoreNames);
		Assert.Equal("12,34 meters\n", keeper.formattedHighScoreScores);
		Host.AddScene("level1", () => { });
		Host.LoadLevel("level1");
		keeper.ParseHighScores("Ada\t1234\n");
		Assert.Equal("12,34 sec\n", keeper.formattedHighScoreScores);
	}

	[Fact]
	public void WithoutTheServerTheGameSaysTheInternetIsBusted()
	{
		// NoServer names a free port with no server started on it. The screen shows the
		// busted-Internet message, the names hold the matching text, and the list stays hidden.
		ScoreKeeper keeper = KeeperIn("level1", NoServer);
		keeper.StartCoroutine(keeper.UploadScore("level1", 12f));
		keeper.ShowHighScores();
		Host.Step();
		Assert.True(Host.Shows("Fix your busted-ass Internet, son!"));
		Assert.Equal("Your Internet is busted, son.", keeper.formattedHighScoreNames);
		Assert.False(keeper.showHighScores);
	}
}
