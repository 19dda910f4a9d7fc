/*
 * Checks the player's running, jumping, aiming, animation, rockets, airblast and explosions on the
 * ground that the Player helper builds. The player's controls stay off until a test sends
 * EnableControls. Keys and the mouse go in through Host, and the checks read the rigidbody,
 * transforms, playing animations and tagged objects. Shooter prepares a player aiming right whose
 * rockets carry the "rocket" tag, so Rockets can count them.
 */
using System;
using UnityEngine;
using Xunit;

// Running and jumping, aiming, animation, rockets, the airblast and explosions.
public class PlayerTests : GameTest
{
	public PlayerTests()
	{
		// The GameTest constructor runs first, so this scale is set after Host.Reset and holds for
		// each test in the class.
		Time.timeScale = 3;
	}

	[Fact]
	public void ADPushTheRunnerUpToTheCapAndReleasingStopsIt()
	{
		GameObject player = Player();
		Rigidbody body = player.rigidbody;
		// With controls off, 0.2 s of d leaves the player still. Once they are on, 1 s of d
		// reaches the cap of about 20 to 22.
		Host.Press("d");
		Host.Run(0.2f);
		Assert.Equal(0, body.velocity.x);
		player.SendMessage("EnableControls");
		Host.Run(1);
		Assert.InRange(body.velocity.x, 20, 22);
		Host.Release("d");
		Host.Step();
		Assert.Equal(0, body.velocity.x);
		Host.Press("a");
		// Placed at z 5, the player is back at z 0 within 0.05 s while a moves it left.
		player.transform.position = new Vector3(10, 0, 5);
		Host.Run(0.05f);
		Assert.True(body.velocity.x < 0);
		Assert.Equal(0, player.transform.position.z);
	}

	[Fact]
	public void OneJumpPerGroundContactWeakSteeringInTheAirAndCrouching()
	{
		GameObject player = Player();
		PlayerController controller = player.GetComponent<PlayerController>();
		player.SendMessage("EnableControls");
		// Holding s crouches the player, and d then gives no speed. After both keys are released,
		// a tap of left ctrl leaves crouching off.
		Host.Press("s");
		Host.Step();
		Host.Press("d");
		Host.Run(0.2f);
		Assert.True(controller.crouching);
		Assert.True(player.animation.IsPlaying("crouch"));
		Assert.Equal(0, player.rigidbody.velocity.x);
		Host.Release("s");
		Host.Release("d");
		Host.Step();
		Tap("left ctrl");
		Assert.False(controller.crouching);
		Tap("w");
		Host.Run(0.2f);
		Assert.False(controller.grounded);
		float rising = player.rigidbody.velocity.y;
		Assert.True(rising > 0);
		// A second w in the air must leave the rising speed unchanged: one jump per ground
		// contact.
		Tap("w");
		Assert.Equal(rising, player.rigidbody.velocity.y);
		Host.Press("d");
		// In the air, 1 s of d reaches only 6 to 8, against 20 to 22 on the ground.
		Host.Run(1);
		Assert.InRange(player.rigidbody.velocity.x, 6, 8);
		controller.grounded = true;
		player.SendMessage("ExplosionNear", 5f);
		Assert.False(controller.grounded);
	}

	[Fact]
	public void TheCrosshairSitsWhereTheMouseRayMeetsZeroAndThePlayerFacesIt()
	{
		GameObject player = Player();
		Host.MoveMouse(Screen.width / 2, Screen.height / 2);
		Host.Step();
		Assert.Empty(Host.Errors);
		Host.MoveMouse(Screen.width * 0.9f, Screen.height * 0.75f);
		Host.Step();
		// The expected point assumes the camera at z -30 with a 60-degree vertical view and a 4:3
		// aspect. The mouse at 0.9 width and 0.75 height lies 0.8 and 0.5 of the half-screen from
		// the centre. That gives x = 0.8 × tan 30° × 30 × 4/3 ≈ 18.48 and y = 0.5 × tan 30° × 30 ≈
		// 8.66, on z 0.
		float tan = (float)Math.Tan(Math.PI / 6);
		Vector3 crosshair = Find("crosshair").transform.position;
		Assert.Equal(0.8f * tan * 30 * 4 / 3, crosshair.x, 3);
		Assert.Equal(0.5f * tan * 30, crosshair.y, 3);
		Assert.Equal(0, crosshair.z, 3);
		// Aiming right turns the player to a yaw of 90, and aiming left to 270. The spine2 bone
		// also turns with the aim.
		Assert.Equal(90, player.transform.eulerAngles.y, 1);
		Quaternion spine = Find("spine2").transform.rotation;
		Host.MoveMouse(0, Screen.height * 0.75f);
		Host.Step();
		Assert.Equal(270, player.transform.eulerAngles.y, 1);
		Assert.NotEqual(spine, Find("spine2").transform.rotation);
	}

	[Fact]
	public void TheAnimationFollowsTheRunnersState()
	{
		GameObject player = Player();
		Animation animation = player.animation;
		Host.MoveMouse(Screen.width, Screen.height / 2);
		Host.Step();
		Assert.True(animation.IsPlaying("stance"));
		player.SendMessage("EnableControls");
		Host.Press("d");
		Host.Run(0.3f);
		Assert.True(animation.IsPlaying("run"));
		// The run clip plays at velocity.x / 20, so 20 units per second plays it at 1. Aiming
		// behind the running direction makes its speed negative.
		Assert.Equal(player.rigidbody.velocity.x / 20, animation["run"].speed, 3);
		Host.MoveMouse(0, Screen.height / 2);
		Host.Run(0.05f);
		Assert.True(animation["run"].speed < 0);
		player.SendMessage("ExplosionNear", 1f);
		Host.Step();
		Assert.True(animation.IsPlaying("fly_backwards"));
		player.SendMessage("Finish");
		Host.Step();
		Assert.True(animation.IsPlaying("coolpose"));
		player.SendMessage("Death");
		Assert.True(animation.IsPlaying("kuolema"));
	}

	static GameObject[] Rockets() => GameObject.FindGameObjectsWithTag("rocket");

	// A player aiming right, controls on, its rockets tagged.
	static GameObject Shooter()
	{
		GameObject player = Player();
		player.GetComponent<Shooter>().bulletMould.tag = "rocket";
		Host.MoveMouse(Screen.width, Screen.height / 2);
		player.SendMessage("EnableControls");
		Host.Run(0.2f);
		return player;
	}

	[Fact]
	public void Fire1ShootsARocketAtTheCrosshairThatExplodesOnWhatItHits()
	{
		GameObject player = Shooter();
		GameObject field = Scenes.Make("field", 40);
		field.AddComponent<Animation>();
		field.AddComponent<ForceField>().isActive = true;
		GameObject button = Scenes.Make("button", 15, 0.5f);
		Scenes.Box(button, 4, 4);
		button.AddComponent<ForceFieldButton>().buttonTarget = field;
		Host.Press("Fire1");
		Host.Step();
		Host.Step();
		GameObject rocket = Assert.Single(Rockets());
		Assert.True(player.animation.IsPlaying("shoot"));
		// After two steps with Fire1 held, one rocket flies at 50, within 1 degree of the line
		// from bulletSpawnPoint to the crosshair.
		Assert.Equal(50, rocket.rigidbody.velocity.magnitude, 2);
		Vector3 aim = Find("crosshair").transform.position - Find("bulletSpawnPoint").transform.position;
		Assert.InRange(Vector3.Angle(rocket.rigidbody.velocity, aim), 0, 1);
		// Within 0.2 s the rocket meets the button box at x 15, explodes and switches the field
		// off.
		Host.Run(0.2f);
		Assert.Empty(Rockets());
		Assert.NotNull(Find("explosion(Clone)"));
		Assert.False(field.active);
		// Fire1 is still held: no new rocket appears 0.3 s later, but one appears 0.2 s after
		// that.
		Host.Run(0.3f);
		Assert.Empty(Rockets());
		Host.Run(0.2f);
		Assert.Single(Rockets());
	}

	[Fact]
	public void Layer12ReflectsTheRocketAndThePlayerLetsItPass()
	{
		Shooter();
		GameObject wall = Scenes.Make("mirror", 10, 0.5f);
		wall.layer = 12;
		Scenes.Box(wall, 4, 4);
		Tap("Fire1");
		Host.Run(0.2f);
		GameObject rocket = Assert.Single(Rockets());
		// The layer 12 box at x 10 sends the rocket back past the player at x 0 without exploding.
		Assert.True(rocket.rigidbody.velocity.x < 0);
		Assert.True(rocket.transform.position.x < -1);
		Assert.Null(Find("explosion(Clone)"));
	}

	[Fact]
	public void Fire2BlastsNearbyBodiesAwayWithRecoilUnlessCrouching()
	{
		GameObject player = Shooter();
		GameObject crate = Body("crate", 5, 0), far = Body("far crate", 20, 0);
		// Only the crate 5 units ahead is pushed, not the one at 20, and the player recoils the
		// other way while an airblast sample plays.
		Tap("Fire2");
		Assert.True(crate.rigidbody.velocity.x > 0);
		Assert.Equal(Vector3.zero, far.rigidbody.velocity);
		Assert.True(player.rigidbody.velocity.x < 0);
		Assert.StartsWith("airblast", player.GetComponent<AudioSource>().clip.name);
		player.rigidbody.velocity = Vector3.zero;
		Host.Press("s");
		Host.Run(0.7f);
		crate.transform.position = new Vector3(5, 0, 0);
		crate.rigidbody.velocity = Vector3.zero;
		// While crouched, c also blasts: the crate is pushed but the player gets no recoil.
		Tap("c");
		Assert.Equal(0, player.rigidbody.velocity.x);
		Assert.True(crate.rigidbody.velocity.x > 0);
		// Facing left, the muzzle and the blast point turn to the player's left side.
		Host.Release("s");
		Host.MoveMouse(0, Screen.height / 2);
		Host.Run(0.7f);
		Assert.True(Find("bulletSpawnPoint").transform.position.x < player.transform.position.x);
		// The crate sits 3 left and 3 up from the blast point and is pushed along that offset, so
		// the push points away from Airblast Position.
		crate.transform.position = Find("Airblast Position").transform.position + new Vector3(-3, 3, 0);
		crate.rigidbody.velocity = Vector3.zero;
		Tap("Fire2");
		Assert.True(crate.rigidbody.velocity.x < 0 && crate.rigidbody.velocity.y > 0);
		Assert.True(player.rigidbody.velocity.x > 0);
	}

	[Fact]
	public void ExplosionsGrowPushBodiesAndSetOffBarrels()
	{
		GameObject bang = Host.Prefab("bang", typeof(AudioSource), typeof(SamplePlayer));
		bang.GetComponent<SamplePlayer>().samples = Scenes.Sounds("bang", 1);
		GameObject mesh = Host.Prefab("mesh", typeof(ExplosionMesh));
		mesh.tag = "mesh";
		// Both barrels have blast radius 3 and destroy themselves when set off; one is at x 5 and
		// the other at x 25.
		foreach ((string name, float x) in new[] { ("barrel", 5f), ("far barrel", 25f) })
		{
			Explosive explosive = Body(name, x, 0).AddComponent<Explosive>();
			explosive.explosionMesh = mesh;
			explosive.blastRadius = 3;
			explosive.blastDestroysObject = true;
		}
		GameObject crate = Body("crate", -8, 0);
		GameObject prefab = Host.Prefab("explosion", typeof(Explosion));
		prefab.GetComponent<Explosion>().soundPrefab = bang;
		prefab.GetComponent<Explosion>().radius = 30;
		UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		// After one step, the barrel at x 5 is gone and has left a mesh. The barrel at x 25 is
		// still there, the crate at -8 is pushed left, and the explosion is scaled above 0.4.
		Host.Step();
		Assert.Null(Find("barrel"));
		Assert.NotNull(Find("mesh(Clone)"));
		Assert.NotNull(Find("far barrel"));
		Assert.True(crate.rigidbody.velocity.x < 0);
		Assert.True(Find("explosion(Clone)").transform.localScale.x > 0.4f);
		Host.Run(0.4f);
		Assert.Null(Find("explosion(Clone)"));
		int meshes = GameObject.FindGameObjectsWithTag("mesh").Length;
		// The rocket hit spawns the far barrel's mesh at once, while the barrel itself is expected
		// gone only after the next step. The meshes are gone by 0.8 s.
		Find("far barrel").SendMessage("HitWithRocket");
		Assert.Equal(meshes + 1, GameObject.FindGameObjectsWithTag("mesh").Length);
		Host.Step();
		Assert.Null(Find("far barrel"));
		Host.Run(0.8f);
		Assert.Null(Find("mesh(Clone)"));
	}
}
