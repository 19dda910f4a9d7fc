/*
 * Checks the level objects by building them with the Scenes helpers and sending them the messages
 * a rocket or blast would send: HitWithRocket, ExplosionNear with a distance, and Trigger. Time
 * then advances through Host.Step and Host.Run, and the checks read positions, velocities, active
 * flags and drawn text. Tests that need a live race pass a static builder, such as
 * LevelWithForceField, to Enter. Enter runs that builder as the level's scene after the start
 * scene. The other tests build straight into the empty world GameTest prepares, and several use a
 * tap of r to restore objects.
 */
using UnityEngine;
using Xunit;

// Buttons and force fields, zones and movers, the level objects and the jump labs.
public class LevelTests : GameTest
{
	[Fact]
	public void AButtonHitSpawnsAnItemThatIsPushedAndFiledUnderDynamicObjects()
	{
		// This is the time scale Enter leaves behind, so the push timing below is the same as in a
		// level reached from the menu.
		Time.timeScale = 3;
		Scenes.Make("Dynamic Objects");
		GameObject spawner = Scenes.Make("spawner", 10, 5);
		ItemSpawner items = spawner.AddComponent<ItemSpawner>();
		items.objectToSpawn = Host.Prefab("crate", typeof(Rigidbody));
		items.objectToSpawn.tag = "item";
		items.spawnVelocity = new Vector3(0, 100, 0);
		GameObject button = Scenes.Make("button");
		button.AddComponent<AudioSource>().clip = Scenes.Sound("click");
		button.AddComponent<Button>().buttonTarget = spawner;
		Host.Step();
		// A second hit straight after the first must not spawn another item: exactly one exists
		// afterwards.
		button.SendMessage("HitWithRocket");
		button.SendMessage("HitWithRocket");
		GameObject crate = Assert.Single(GameObject.FindGameObjectsWithTag("item"));
		Assert.Equal(new Vector3(10, 5, 0), crate.transform.position);
		// The spawn velocity is not applied at once: the crate is still at rest after 0.1 s and
		// rising by 0.3 s.
		Host.Run(0.1f);
		Assert.Equal(0, crate.rigidbody.velocity.y);
		Host.Run(0.2f);
		Assert.True(crate.rigidbody.velocity.y > 0);
		Assert.Equal(Find("Dynamic Objects").transform, crate.transform.parent);
		Host.Run(0.1f);
		// A blast 20 units away does not press the button, while one 5 units away spawns a second
		// crate, so the button's reach lies between 5 and 20.
		button.SendMessage("ExplosionNear", 20f);
		Assert.Single(GameObject.FindGameObjectsWithTag("item"));
		button.SendMessage("ExplosionNear", 5f);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("item").Length);
		Assert.True(button.GetComponent<AudioSource>().isPlaying);
	}

	/// <summary>
	/// Builds level1 with one active 2-by-6 field trigger at x 10, under a "force fields" handler,
	/// and a button at (5, 10) aimed at it.
	/// </summary>
	static void LevelWithForceField()
	{
		Scenes.Level1();
		GameObject handler = Scenes.Make("force fields");
		handler.AddComponent<ForcefieldHandler>();
		GameObject field = Scenes.Make("field", 10, 0, handler.transform);
		Scenes.Box(field, 2, 6, true);
		field.AddComponent<Animation>();
		field.AddComponent<ForceField>().isActive = true;
		Scenes.Make("field button", 5, 10).AddComponent<ForceFieldButton>().buttonTarget = field;
	}

	[Fact]
	public void AForceFieldKillsUntilItsButtonSwitchesItOffAndRBringsItBack()
	{
		// Running for 6.1 s gets past the 3-second control lock and the 3-second countdown timed
		// in RaceTests, so the race is live when the player is moved.
		Enter("level1", LevelWithForceField);
		Host.Run(6.1f);
		TimeHandler timer = Find("Time Handler").GetComponent<TimeHandler>();
		Find("player").transform.position = new Vector3(10, 0, 0);
		Host.Step();
		Assert.True(timer.AreYouDead());
		// The player is moved off the field before r, so the restart does not leave it standing
		// inside the field.
		Find("player").transform.position = Vector3.zero;
		Tap("r");
		Find("field button").SendMessage("ExplosionNear", 20f);
		Assert.True(Find("field").active);
		Find("field button").SendMessage("HitWithRocket");
		// GameObject.Find returns only active objects, so null here means the hit deactivated the
		// field object itself.
		Assert.Null(Find("field"));
		Find("player").transform.position = new Vector3(10, 0, 0);
		Host.Step();
		Assert.False(timer.AreYouDead());
		Find("player").transform.position = Vector3.zero;
		Tap("r");
		Assert.True(Find("field").GetComponent<ForceField>().isActive);
	}

	[Fact]
	public void AZoneStartsAFloorThatPingPongsAndCarriesThePlayerUntilR()
	{
		// The end offset (10, 0, 5) puts the end point at x 10. The z part is dropped, as the
		// check on z shows.
		GameObject floor = Scenes.Make("floor", 0, -3);
		Scenes.Box(floor, 4, 1);
		FloorMover mover = floor.AddComponent<FloorMover>();
		mover.posEndDistance = new Vector3(10, 0, 5);
		GameObject zone = Scenes.Make("zone", 50);
		Scenes.Box(zone, 2, 2, true);
		ZoneTrigger trigger = zone.AddComponent<ZoneTrigger>();
		trigger.activateTarget = "floor";
		trigger.targetType = "FloorMover";
		GameObject player = Body("player", 50, 0, 11);
		Body("crate", 0, -2);
		Host.Run(0.5f);
		// The zone starts the floor without moving the player. At 0.5 s the floor is near x 5, so
		// one 10-unit leg takes about 1 s.
		Assert.Equal(50, player.transform.position.x);
		Assert.InRange(floor.transform.position.x, 4.5f, 5.5f);
		Assert.Equal(0, floor.transform.position.z);
		// With the player 1 unit above the floor, the next half second checks that it is carried:
		// it ends within 0.3 units behind the floor.
		player.transform.position = floor.transform.position + new Vector3(0, 1, 0);
		Host.Run(0.5f);
		Assert.InRange(floor.transform.position.x, 9.5f, 10);
		Assert.InRange(floor.transform.position.x - player.transform.position.x, 0, 0.3f);
		Host.Run(0.5f);
		Assert.InRange(floor.transform.position.x, 4.5f, 5.5f);
		// The two Trigger messages are 0.3 s apart. At about 10 units per second the floor would
		// travel some 3 units in that time, so staying within 0.3 of where it stood shows that the
		// first Trigger halted it.
		floor.SendMessage("Trigger");
		float stopped = floor.transform.position.x;
		Host.Run(0.3f);
		floor.SendMessage("Trigger");
		Host.Step();
		Assert.InRange(floor.transform.position.x, stopped - 0.3f, stopped);
		Tap("r");
		Assert.Equal(new Vector3(0, -3, 0), floor.transform.position);
	}

	[Fact]
	public void ATriggeredWallIsPushedTowardItsEndPoint()
	{
		// The wall stays at x 0 until Trigger. After that it is pushed toward its -5 offset on x
		// while its height stays at 10.
		GameObject wall = Body("wall", 0, 10);
		WallMover mover = wall.AddComponent<WallMover>();
		mover.distance = new Vector3(-5, 0, 0);
		mover.toTheLeft = true;
		mover.speed = 100;
		Host.Run(0.2f);
		Assert.Equal(0, wall.transform.position.x);
		wall.SendMessage("Trigger");
		Host.Run(0.5f);
		Assert.True(wall.rigidbody.velocity.x < 0);
		Assert.Equal(10, wall.transform.position.y);
	}

	[Fact]
	public void DrawbridgesMinesFlyZonesAndFlamers()
	{
		GameObject bridge = Body("bridge", 0, 20);
		bridge.AddComponent<Drawbridge>().dropDirection = -1;
		GameObject mine = Body("mine", 0, 50);
		MineFloater floater = mine.AddComponent<MineFloater>();
		GameObject windy = Scenes.Make("fly zone", 30);
		Scenes.Box(windy, 4, 4, true);
		windy.AddComponent<FlyZone>().yvoima = 100;
		// The leaf on layer 0 is lifted by the fly zone, while the ghost at nearly the same spot
		// on layer 10 is not pushed.
		GameObject leaf = Body("leaf", 30, 0), ghost = Body("ghost", 30, 1, 10);
		GameObject flames = Scenes.Make("flame zone"), emitter = Scenes.Make("emitter");
		emitter.AddComponent<ParticleEmitter>();
		FlamerTurnerOffer flamer = Scenes.Make("flamer").AddComponent<FlamerTurnerOffer>();
		flamer.deathzone = flames;
		flamer.emitter = emitter;
		bridge.SendMessage("HitWithRocket");
		Host.Run(0.1f);
		Assert.True(bridge.rigidbody.velocity.x < 0);
		Assert.True(leaf.rigidbody.velocity.y > 0);
		Assert.Equal(0, ghost.rigidbody.velocity.y);
		// After 12 s the flamer has the flames and the emitter off. The mine has stayed between
		// kaanneKohtaYlos below and kaanneKohta above its start height of 50, with 0.2 of slack.
		Host.Run(12);
		Assert.False(flames.active);
		Assert.False(emitter.GetComponent<ParticleEmitter>().emit);
		Assert.InRange(mine.transform.position.y, 50 - floater.kaanneKohtaYlos - 0.2f, 50 + floater.kaanneKohta + 0.2f);
		// The velocity is cleared so that the next check proves a blast 3 units away drops the
		// bridge again, rather than leftover motion.
		bridge.rigidbody.velocity = Vector3.zero;
		bridge.SendMessage("ExplosionNear", 3f);
		Host.Step();
		Assert.True(bridge.rigidbody.velocity.x < 0);
		Time.timeScale = 3;
		Host.Run(2);
		Assert.False(flames.active);
		// The flames, still off at 2 s, are back on by 4.1 s.
		Host.Run(2.1f);
		Assert.True(flames.active);
	}

	/// <summary>
	/// Builds level1 with a killer robot at x -10, a turning robot on a layer 28 marker at x 40,
	/// and a rally robot at (100, 20) with a layer 13 wall 3 units to its right.
	/// </summary>
	static void LevelWithRobots()
	{
		Scenes.Level1();
		foreach ((string name, float x) in new[] { ("killer robot", -10f), ("turning robot", 40f) })
			Body(name, x, 0).AddComponent<Animation>();
		Find("killer robot").AddComponent<RobotMover>();
		Find("turning robot").AddComponent<RobotMover>();
		GameObject marker = Scenes.Make("marker", 40);
		marker.layer = 28;
		Scenes.Box(marker, 1, 1, true);
		GameObject rally = Body("rally robot", 100, 20);
		rally.AddComponent<Animation>();
		rally.AddComponent<RoboRally>().speed = 1000;
		GameObject wall = Scenes.Make("rally wall", 103, 20);
		wall.layer = 13;
		Scenes.Box(wall, 1, 4);
	}

	[Fact]
	public void RobotsWalkTurnAndKill()
	{
		Enter("level1", LevelWithRobots);
		// Within 0.4 s the killer robot has reached the player at x 0, and the race reports a
		// death.
		Host.Run(0.4f);
		Assert.True(Find("Time Handler").GetComponent<TimeHandler>().AreYouDead());
		Assert.Equal(-5, Find("turning robot").animation["RoboRally"].speed);
		GameObject rally = Find("rally robot");
		Assert.True(rally.animation.IsPlaying("StandnShake"));
		Assert.Equal(Vector3.zero, rally.rigidbody.velocity);
		// A blast 25 units away leaves the rally robot shaking in place, while one 5 units away
		// starts its walk. At speed 1000 it meets the wall within 0.3 s and turns to a negative
		// speed.
		rally.SendMessage("ExplosionNear", 25f);
		Assert.True(rally.animation.IsPlaying("StandnShake"));
		rally.SendMessage("ExplosionNear", 5f);
		Assert.True(rally.animation.IsPlaying("Walkcycle"));
		Host.Run(0.3f);
		Assert.True(rally.GetComponent<RoboRally>().speed < 0);
		// Stepping it back and then into the wall again must leave the speed negative, so a second
		// touch of the wall does not turn it round a second time.
		rally.transform.position = new Vector3(100, 20, 0);
		Host.Step();
		rally.transform.position = new Vector3(102.5f, 20, 0);
		Host.Step();
		Assert.True(rally.GetComponent<RoboRally>().speed < 0);
		Host.Press("r");
		Host.Step();
		Assert.Equal(new Vector3(100, 20, 0), rally.transform.position);
	}

	[Fact]
	public void TeleportsTextsReturnsAndSpawns()
	{
		Time.timeScale = 3;
		GameObject exit = Scenes.Make("exit", 100, 20);
		exit.AddComponent<TeleportExit>();
		GameObject entry = Scenes.Make("entry", 10);
		Scenes.Box(entry, 1, 1, true);
		entry.AddComponent<TeleportEntry>().teleportTarget = exit;
		GameObject tube = Scenes.Make("tube", 20);
		Scenes.Box(tube, 1, 1, true);
		tube.AddComponent<TeleportTorratra>().teleportTarget = Scenes.Make("tube end", -30, 5);
		GameObject traveller = Body("traveller", 10, 0);
		Scenes.Make("Text Light").AddComponent<Light>();
		TextProjector projector = Scenes.Make("projector", 0, 30).AddComponent<TextProjector>();
		projector.textPrefabs = new[] { Host.Prefab("text", typeof(Rigidbody)) };
		GameObject set = Scenes.Make("Dynamic Objects");
		GameObject crate = Scenes.Make("crate", 3, 3, set.transform);
		crate.AddComponent<MeshRenderer>();
		set.AddComponent<DynamicObjectReturner>();
		// The player starts at (50, 50) moving at 200, so the first Step shows the spawner both
		// placing it at (5, 5) and stopping it.
		GameObject player = Body("player", 50, 50);
		Scenes.Make("spawner", 5, 5).AddComponent<PlayerSpawner>();
		player.rigidbody.velocity = new Vector3(200, 0, 0);
		Host.Step();
		Assert.Equal(new Vector3(5, 5, 0), player.transform.position);
		Assert.Equal(Vector3.zero, player.rigidbody.velocity);
		Host.Step();
		// The traveller starts inside the entry trigger and is sent to the exit. At x 20 it is
		// inside the tube and lands at (-30, 5, 0).
		Assert.Equal(new Vector3(100, 20, 0), traveller.transform.position);
		traveller.transform.position = new Vector3(20, 0, 0);
		Host.Step();
		Assert.Equal(new Vector3(-30, 5, 0), traveller.transform.position);
		player.rigidbody.velocity = new Vector3(200, 0, 0);
		Host.Step();
		Assert.NotNull(Find("text(Clone)"));
		Assert.Equal(5, Find("Text Light").light.intensity);
		// The crate under Dynamic Objects is displaced so that r shows it restored to (3, 3, 0)
		// while the player returns to the spawner.
		crate.transform.position = new Vector3(9, 9, 0);
		Tap("r");
		Assert.Equal(new Vector3(3, 3, 0), Find("crate").transform.position);
		Assert.Equal(new Vector3(5, 5, 0), player.transform.position);
	}

	static void LongJumpLab()
	{
		Player();
		Scenes.CameraAt("Main Camera", 0, 0, -10);
		Scenes.Make("NollaPiste");
		Scenes.Make("LongJumper").AddComponent<LongJumper>();
		GameObject landing = Scenes.Make("landing", 50);
		Scenes.Box(landing, 2, 6, true);
		landing.AddComponent<LandingChecker>();
	}

	[Fact]
	public void TheLongJumpCountsDistanceUntilTheLandingKills()
	{
		Enter("longJumpLab", LongJumpLab);
		// While d is held, "Distance: 2" shows at 0.5 s, and the landing trigger at x 50 has
		// killed the player by 1 s. The dead player keeps its speed after d is released.
		Host.Press("d");
		Host.Run(0.5f);
		Assert.True(Host.Shows("Distance: 2"));
		Host.Run(0.5f);
		Assert.True(Find("player").animation.IsPlaying("kuolema"));
		Host.Release("d");
		Host.Step();
		Assert.NotEqual(0, Find("player").rigidbody.velocity.x);
		Find("player").rigidbody.velocity = Vector3.zero;
		Find("player").transform.position = Vector3.zero;
		// From rest at the origin, 0.6 s brings up the list in meters and a best of 4 written with
		// a Finnish comma. Escape later stores that best in highscore.txt.
		Host.Run(0.6f);
		Assert.True(Keeper.showHighScores);
		Assert.Contains("Dr Funkenstein", Keeper.formattedHighScoreNames);
		Assert.Contains(" meters\n", Keeper.formattedHighScoreScores);
		Assert.True(Host.Shows("High score: 4,"));
		Tap("r");
		Assert.False(Keeper.showHighScores);
		Tap("d");
		Assert.Equal(0, Find("player").rigidbody.velocity.x);
		Tap("escape");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Contains("longJumpLab:4,", Data("highscore.txt"));
	}

	static void HighJumpLab()
	{
		Player();
		Scenes.CameraAt("Main Camera", 0, 0, -10);
		Scenes.Make("NollaPiste");
		Scenes.Make("HighJumper").AddComponent<HighJumper>();
	}

	[Fact]
	public void TheHighJumpKeepsTheBestHeightAndEscapeSavesAndUploadsIt()
	{
		Enter("highJumpLab", HighJumpLab);
		GameObject player = Find("player");
		// The player rises at 10 for 0.5 s and then falls at 10 for 0.2 s. The current height
		// shows as 0,9 and the session best as 1,5.
		player.rigidbody.velocity = new Vector3(0, 10, 0);
		Host.Run(0.5f);
		player.rigidbody.velocity = new Vector3(0, -10, 0);
		Host.Run(0.2f);
		Assert.True(Host.Shows("Current height: 0,9"));
		Assert.True(Host.Shows("This session high score: 1,5"));
		// Escape from this lab loads start rather than the menu. It saves 1,5 locally, and the
		// leaderboard lists the same score as 15.
		Tap("escape");
		Assert.Equal("start", Application.loadedLevelName);
		Assert.Contains("highJumpLab:1,5", Data("highscore.txt"));
		Assert.Contains("Dr Funkenstein\t15", new WWW(Leaderboard + "map=highJumpLab").data);
	}
}
