/*
 * Exercises enemy and hazard behaviour in scenes built on lvl2. Each test clears the shared
 * GameController state with ClearVal and builds its actors inside the Level callback. It then
 * steps with Frames, Hold, Approach and Until while reading positions, hit points and the engine's
 * error list. Body and Child assemble a GameObject from component types plus a child model.
 * Walker, Enemy, Fairy and Bomb choose the component set for each kind. ShotPrefab, BombPrefab and
 * Block supply the prefabs that spawners and breakable blocks hold. Every test ends by asserting
 * that Engine.errors is empty.
 */
using System;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
	/// <summary>
	/// The tests assert 2 for an untouched player, so Hp &lt; 2 is their test for "the player was
	/// hit".
	/// </summary>
	static int Hp => GameController.hpis;
	static Transform Player => GameController.player;

	/// <summary>An enemy body on layer 8 (the layer the probes skip), with its scripts and its child model.</summary>
	static GameObject Body(string name, float x, float y, string model, params Type[] parts)
	{
		var go = new GameObject(name) { layer = 8 };
		go.transform.position = new Vector3(x, y, 0);
		// Parts are added in array order, so Walker's CharacterController is on the body before
		// the motor or AI script that follows it.
		foreach (var p in parts) go.AddComponent(p);
		// A null model gives no child at all; otherwise the Animation goes on the child model, not
		// on the body.
		if (model != null) Child(go, model).AddComponent<Animation>();
		return go;
	}

	/// <summary>
	/// Sets localPosition after parenting, so the child sits exactly on the parent. Set renderer to
	/// add a Renderer that tests can check or toggle, as with Glow, Flame and Cylinder01.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool renderer = false)
	{
		var c = new GameObject(name);
		if (renderer) c.AddComponent<Renderer>();
		c.transform.parent = parent.transform;
		c.transform.localPosition = Vector3.zero;
		return c;
	}

	/// <summary>
	/// Set fast for Blob1Fast on a bare CharacterController; otherwise Blob1AI also gets a
	/// CharacterMotor. Both variants use the blob1 model and the name Blob1.
	/// </summary>
	static GameObject Walker(float x, float y, bool fast) => fast
		? Body("Blob1", x, y, "blob1", typeof(CharacterController), typeof(Blob1Fast))
		: Body("Blob1", x, y, "blob1", typeof(CharacterController), typeof(CharacterMotor), typeof(Blob1AI));

	/// <summary>
	/// Maps a kind name to its build: the two walkers at height 3 and the fairy at height 4. Any
	/// other name becomes a blob2-model body at 2.6, with Blob3 for "Blob3" and Blob2AI for
	/// everything else, so an unknown kind still builds a Blob2AI.
	/// </summary>
	static GameObject Enemy(string kind, float x)
	{
		if (kind == "Blob1AI" || kind == "Blob1Fast") return Walker(x, 3, kind == "Blob1Fast");
		if (kind == "SmallFairy") return Fairy(x, 4);
		return Body(kind, x, 2.6f, "blob2", kind == "Blob3" ? typeof(Blob3) : typeof(Blob2AI));
	}

	static GameObject Fairy(float x, float y)
	{
		var f = Body("SmallFairy", x, y, "smallfairy", typeof(SmallFairy));
		Child(f, "Glow", true);
		// The fairy's shot1 is a shot prefab, so the shots it fires are found under the name
		// "Shot(Clone)" that Shots counts.
		f.GetComponent<SmallFairy>().shot1 = ShotPrefab();
		return f;
	}

	static Transform ShotPrefab()
	{
		// The prefab carries a Renderer and Shoot, so every fired copy has both.
		var shot = Engine.Prefab("Shot");
		shot.AddComponent<Renderer>();
		shot.AddComponent<Shoot>();
		return shot.transform;
	}

	/// <summary>
	/// Builds on a prefab, so each thrown copy carries the full bomb set and the Bomb tag that the
	/// launcher test counts.
	/// </summary>
	static Transform BombPrefab() => Bomb(Engine.Prefab("Bomb")).transform;

	/// <summary>A carriable bomb: CharacterController, CharacterMotor, Picky, Bomb and its Flame, tagged Bomb.</summary>
	static GameObject Bomb(GameObject bomb)
	{
		// The launcher test finds bombs through this tag with FindGameObjectsWithTag.
		bomb.tag = "Bomb";
		bomb.layer = 8;
		bomb.AddComponent<CharacterController>();
		bomb.AddComponent<CharacterMotor>();
		bomb.AddComponent<Picky>();
		bomb.AddComponent<Bomb>();
		Child(bomb, "Flame", true);
		return bomb;
	}

	static GameObject Block(float x, float y)
	{
		var block = Box("Block", new Vector3(x, y, 0), Vector3.one);
		var b = block.AddComponent<Breakme1>();
		// Block sets justbomb to 1. In the blast test, blocks break just past the enemies' reach,
		// and a block at 3.9 units survives.
		b.justbomb = 1;
		b.debris = Engine.Prefab("Debris").transform;
		b.debris.gameObject.AddComponent<Debris>();
		return block;
	}

	/// <summary>Shots in the scene, counted by renaming each one found.</summary>
	static int Shots()
	{
		int n = 0;
		// GameObject.Find returns one match at a time, so each shot found is renamed to drop it
		// from the next search. With three shots, the loop runs three times and n ends at 3.
		for (GameObject s; (s = GameObject.Find("Shot(Clone)")) != null; n++) s.name = "Shot(Counted)";
		// Renames the counted shots back, so later Find("Shot(Clone)") calls and repeated counts
		// still see them.
		for (GameObject s; (s = GameObject.Find("Shot(Counted)")) != null;) s.name = "Shot(Clone)";
		return n;
	}

	static void Approach(Transform t, float within, int max = 300)
	{
		// Stops after max frames, once t is destroyed (the Unity object then converts to false),
		// or once the horizontal gap is within the limit.
		for (int i = 0; i < max && t && Math.Abs(t.position.x - Player.position.x) > within; i++)
		{
			// Presses right when the target lies right of the player, so the player walks toward
			// t.
			string b = t.position.x > Player.position.x ? "right" : "left";
			Input.buttons.Add(b);
			Frames(1);
			// Released after each frame, so the direction is re-chosen every frame and the player
			// cannot overshoot for long.
			Input.buttons.Remove(b);
		}
	}

	/// <summary>Jumps toward the right for run frames, then presses down: the ground pound.</summary>
	static void Pound(int run)
	{
		Input.buttons.Add("right");
		Hold("Jump", run);
		Input.buttons.Remove("right");
		Hold("down", 2);
	}

	/// <summary>
	/// Checks done before each frame and once more after the last one, so the predicate runs up to
	/// max+1 times. Several tests use a predicate that always returns false to track a running
	/// maximum over the whole wait.
	/// </summary>
	static bool Until(Func<bool> done, int max)
	{
		for (int i = 0; i < max; i++)
		{
			if (done()) return true;
			Frames(1);
		}
		return done();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void WalkingBlobsWanderTurnAtWallsAndLedgesAndHurtOnTouch(bool fast)
	{
		GameController.ClearVal();
		GameObject wanderer = null;
		Level("lvl2", () =>
		{
			// The ledge spans x 14 to 20 with its top at 4, and the wall fills x 20 to 21 above
			// it. The blob placed at (17,5) must turn at the ledge's left edge (lo 14.9 to 15.6)
			// and before the wall (hi 19 to 19.21), and never fall (low above 4.9).
			Box("Ledge", new Vector3(17, 3, 0), new Vector3(6, 2, 4));
			Box("Wall", new Vector3(20.5f, 6, 0), new Vector3(1, 4, 4));
			wanderer = Walker(17, 5, fast);
			// A second walker at x 4 is the one the player walks into while holding right.
			Walker(4, 3, fast);
		});
		float lo = 99, hi = -99, low = 99;
		Input.buttons.Add("right");
		for (int i = 0; i < 240; i++)
		{
			// Right is released once the player is hit, so the player stops walking through the
			// level.
			if (Hp < 2) Input.buttons.Remove("right");
			Frames(1);
			var at = wanderer.transform.position;
			lo = Math.Min(lo, at.x); hi = Math.Max(hi, at.x); low = Math.Min(low, at.y);
		}
		Assert.Empty(Engine.errors);
		Assert.True(Hp < 2);
		Assert.InRange(lo, 14.9f, 15.6f);
		Assert.InRange(hi, 19f, 19.21f);
		Assert.True(low > 4.9f);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void HoppingBlobsLeapAtANearPlayerAndHurt(bool three)
	{
		GameController.ClearVal();
		GameObject blob = null;
		Level("lvl2", () => blob = Enemy(three ? "Blob3" : "Blob2AI", 6));
		float top = 0;
		// Records the blob's highest y until the hit. It must have leapt above 3.5 and travelled
		// from x 6 to below 2, toward the player.
		Assert.True(Until(() => { top = Math.Max(top, blob.transform.position.y); return Hp < 2; }, 120));
		Assert.Empty(Engine.errors);
		Assert.True(top > 3.5f);
		Assert.True(blob.transform.position.x < 2);
	}

	[Fact]
	public void AHoppingBlobRidesAMovingLiftAndFallsStraightDownWhenItDropsAway()
	{
		GameController.ClearVal();
		GameObject blob = null, lift = null;
		Level("lvl2", () =>
		{
			lift = Box("Lift", new Vector3(20, 6, 0), new Vector3(4, 1, 4));
			blob = Enemy("Blob2AI", 20);
			// The lift's top is at 6.5, so the blob starts just above it and settles onto it.
			blob.transform.position = new Vector3(20, 7.1f, 0);
		});
		for (int i = 0; i < 40; i++)
		{
			// 40 steps of 0.1 carry the lift 4 units, so a riding blob ends near x 24.
			lift.transform.position += new Vector3(0.1f, 0, 0);
			Frames(1);
		}
		Assert.InRange(blob.transform.position.x, 23.5f, 24.5f);
		lift.transform.position += new Vector3(0, -100, 0);
		float x = blob.transform.position.x;
		Assert.True(Until(() => blob.transform.position.y < 3, 120));
		// With the lift dropped 100 units away, the blob must fall below y 3 while staying within
		// half a unit of its last x.
		Assert.InRange(blob.transform.position.x, x - 0.5f, x + 0.5f);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheSmallFairyChasesGlowsAndFiresAtThePlayerEveryTwoSeconds()
	{
		GameController.ClearVal();
		GameObject fairy = null;
		Level("lvl2", () => fairy = Fairy(10, 5));
		var glow = fairy.transform.FindChild("Glow").renderer;
		Frames(90);
		// From (10,5), after 90 frames the fairy must have moved left and down toward the player.
		Assert.True(fairy.transform.position.x < 8.5f && fairy.transform.position.y < 4.5f);
		// Glow is off at frame 90 and on by frame 110, the wind-up before the shot.
		Assert.False(glow.enabled);
		Frames(20);
		Assert.True(glow.enabled);
		Assert.True(Until(() => Shots() == 1, 20));
		var shot = GameObject.Find("Shot(Clone)").transform;
		var from = shot.position;
		Frames(6);
		var way = shot.position - from;
		var aim = Player.position - from;
		// Over 6 frames the shot must move left along the line from its start toward the player,
		// with slopes equal within 0.01, and cover 0.65 to 0.75 units.
		Assert.True(way.x < 0 && Math.Abs(way.y / way.x - aim.y / aim.x) < 0.01f);
		Assert.InRange(way.magnitude, 0.65f, 0.75f);
		Assert.True(Until(() => Hp < 2, 90));
		// A later shot is a different transform, so this waits for the next volley after the first
		// shot is gone.
		Assert.True(Until(() => GameObject.Find("Shot(Clone)").transform != shot, 80));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ACannonTurnsToTheNearPlayerAndFiresFromHere()
	{
		GameController.ClearVal();
		GameObject cannon = null;
		Level("lvl2", () =>
		{
			cannon = Body("Canon", -8, 6, null, typeof(CanonBomber));
			// The muzzle child Here sits 1.5 units along the cannon's local x, so the shot's spawn
			// point turns with the cannon.
			Child(cannon, "Here").transform.localPosition = new Vector3(1.5f, 0, 0);
			var c = cannon.GetComponent<CanonBomber>();
			c.shot2 = ShotPrefab();
			c.tohero = 1;
		});
		Assert.True(Until(() => Shots() == 1, 150));
		var shot = GameObject.Find("Shot(Clone)");
		float z = cannon.transform.eulerAngles.z;
		// An angle of 330 to 345 degrees tilts the cannon down toward the player. The shot's
		// Shoot.angle must equal it exactly, and the shot must start at Here.
		Assert.InRange(z, 330f, 345f);
		Assert.Equal(z, shot.GetComponent<Shoot>().angle);
		Assert.True(Vector3.Distance(shot.transform.position, cannon.transform.FindChild("Here").position) < 0.01f);
		Assert.True(Until(() => Hp < 2, 90));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ABombLauncherThrowsFromItsTopAndBottomButNotWhileABombIsNear()
	{
		GameController.ClearVal();
		GameObject launcher = null;
		Level("lvl2", () =>
		{
			launcher = Body("Launcher", 10, 8, null, typeof(ShootBomb));
			// The 2-unit collider spans y 7 to 9 around the launcher at y 8. The two bombs
			// asserted at y 9 and 7 are thrown from its top and bottom faces.
			launcher.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			var l = launcher.GetComponent<ShootBomb>();
			l.create = BombPrefab();
			l.bottom = 1;
			l.nobombnear = 1;
		});
		Assert.True(Until(() => GameObject.FindGameObjectsWithTag("Bomb").Length > 0, 300));
		var bombs = GameObject.FindGameObjectsWithTag("Bomb");
		Assert.Equal(2, bombs.Length);
		Assert.Equal(9, bombs[0].transform.position.y, 0.01f);
		Assert.Equal(7, bombs[1].transform.position.y, 0.01f);
		// Both thrown bombs start lit, with explode at 1.
		Assert.All(bombs, b => Assert.Equal(1, b.GetComponent<Bomb>().explode));
		// The fuse runs 4.2 s: the next wind-ups start while the bottom bomb lies near, so they throw nothing.
		int most = 0;
		// Runs the full 540 frames while recording the most bombs alive at once.
		Until(() => { most = Math.Max(most, GameObject.FindGameObjectsWithTag("Bomb").Length); return false; }, 540);
		Assert.Equal(2, most);
		Assert.All(bombs, b => Assert.False(b));
		// The first pair has exploded, but two bombs exist again: a new pair is thrown once no
		// bomb is near.
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Bomb").Length);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AKickedBombExplodesAfterItsFuseHurtingThePlayerKillingEnemiesAndBreakingBlocks()
	{
		GameController.ClearVal();
		GameObject bomb = null, blob = null, block = null, far = null;
		Level("lvl2", () =>
		{
			bomb = Bomb(new GameObject("Bomb"));
			bomb.transform.position = new Vector3(-2, 3, 0);
			Box("Pillar", new Vector3(-4.5f, 3, 0), new Vector3(2, 2, 4));
			blob = Walker(-4.5f, 5, false);
			block = Block(-6, 2.5f);
			far = Block(-8, 2.5f);
		});
		Hold("Fire2", 1);
		Frames(1);
		float lit = Time.timeSinceLevelLoad;
		// Fire2 lights the bomb, so explode is about 1 on the next frame.
		Assert.Equal(1, bomb.GetComponent<Bomb>().explode, 0.5f);
		Frames(20);
		// The player closes to within 1.2 units, so the blast must reach the player.
		Approach(bomb.transform, 1.2f);
		Assert.True(Until(() => GameController.explode > 0, 300));
		Assert.InRange(Time.timeSinceLevelLoad - lit, 4.15f, 4.3f);
		// At detonation, explode reads 4 to 5, the blast radius edist is 3.5, and epos shares the
		// bomb's x.
		Assert.InRange(GameController.explode, 4, 5);
		Assert.Equal(3.5f, GameController.edist);
		Assert.Equal(bomb.transform.position.x, GameController.epos.x);
		Frames(30);
		Assert.False(bomb);
		Assert.Equal(1, Hp);
		Assert.False(blob);
		Assert.False(block);
		// The block at -6 breaks while the one at -8 stands, so the blast reach ends between them.
		Assert.True(far);
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData("taunt")]
	[InlineData("fly")]
	[InlineData("shoot")]
	public void ACallZoneSummonsTheMookWithItsAction(string action)
	{
		GameController.ClearVal();
		GameObject mook = null;
		Level("lvl2", () =>
		{
			// The zone covers the player's start area around (0,3), while the mook waits far off
			// at x -60.
			var zone = Box("MookCall", new Vector3(0, 3, 0), new Vector3(6, 4, 4));
			zone.AddComponent<Renderer>();
			zone.AddComponent<MookCall>().mookwhat = action;
			mook = Body("Mook", -60, 3, null, typeof(Mook));
			Child(Child(mook, "mook"), "Cylinder01", true);
			mook.transform.FindChild("mook").gameObject.AddComponent<Animation>();
			Child(mook, "Glow", true);
			mook.GetComponent<Mook>().shot1 = ShotPrefab();
		});
		Frames(70);
		// After 70 frames the mook has taken the zone's mookwhat as its action and come within 10
		// units of the player.
		Assert.Equal(action, mook.GetComponent<Mook>().action);
		Assert.True(Vector3.Distance(mook.transform.position, Player.position) < 10);
		// Each action has its own sign: taunt prints a "The Mook:" label, fly hurts the player,
		// and shoot puts four shots in the scene.
		if (action == "taunt") Assert.True(Until(() => Engine.labels.Exists(t => t.StartsWith("The Mook:")), 120));
		if (action == "fly") Assert.True(Until(() => Hp < 2, 180));
		if (action == "shoot") Assert.True(Until(() => Shots() == 4, 120));
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData("JumpBlob")]
	[InlineData("Roller")]
	[InlineData("MBlobb")]
	[InlineData("Blobber")]
	[InlineData("LavaUp")]
	[InlineData("Swim")]
	public void OtherHazardsDoTheirJobs(string kind)
	{
		GameController.ClearVal();
		GameObject it = null, other = null;
		Level("lvl2", () =>
		{
			switch (kind)
			{
				case "JumpBlob": it = Body(kind, 4, 2.6f, null, typeof(Animation), typeof(JumpBlob)); break;
				case "Roller":
					var slope = Box("Slope", new Vector3(22, 4, 0), new Vector3(10, 1, 4));
					// The slope tilts -15 degrees, and the wall at x 34 spans 33.5 to 34.5, the
					// end of the Roller's run.
					slope.transform.rotation = Quaternion.Euler(0, 0, -15);
					Box("Wall", new Vector3(34, 5, 0), new Vector3(1, 6, 4));
					it = Body(kind, 19, 8, null, typeof(Roller));
					break;
				case "MBlobb": it = Body(kind, 30, 3, null, typeof(MBlobb)); break;
				case "Blobber": it = Body(kind, 5, 3, "blobber", typeof(Blobber)); break;
				case "LavaUp": it = Body("Lava", 0, 14, null, typeof(LavaUp)); break;
				case "Swim":
					it = Body("Swimmer", 2, 6, null, typeof(Swim));
					other = Body("Diver", -12, 2.6f, null, typeof(Swim));
					// The water box spans x -15 to -9 and y 2 to 8, so the diver starts inside it
					// and the swimmer at x 2 starts outside.
					var water = Box("Water", new Vector3(-12, 5, 0), new Vector3(6, 6, 4));
					water.tag = "Water";
					water.layer = 8;
					break;
			}
		});
		var at = it.transform.position;
		switch (kind)
		{
			case "JumpBlob":
				float top = 0;
				Until(() => { top = Math.Max(top, it.transform.position.y); return false; }, 100);
				// The JumpBlob leaps above y 7 without leaving x 4, and hurts once the player
				// comes within 1 unit.
				Assert.True(top > 7);
				Assert.Equal(4, it.transform.position.x, 0.01f);
				Approach(it.transform, 1);
				Assert.True(Until(() => Hp < 2, 120));
				break;
			case "Roller":
				Frames(60);
				Assert.Equal(19, it.transform.position.x, 0.01f);
				// The Roller waits at x 19 until the player is within 11.5 units. It then rolls
				// down past x 30, and its mspeed turns negative.
				Approach(it.transform, 11.5f);
				Assert.True(Until(() => it.GetComponent<Roller>().mspeed < 0, 300));
				Assert.True(it.transform.position.x > 30);
				break;
			case "MBlobb":
				Frames(60);
				// The MBlobb moves from x 30 to about 37 in 60 frames, then destroys itself within
				// 60 more.
				Assert.Equal(37, it.transform.position.x, 0.1f);
				Assert.True(Until(() => !it, 60));
				break;
			case "Blobber":
				var model = it.transform.FindChild("blobber");
				Frames(60);
				// The Blobber's model tilts 20 degrees and plays "stopped", then switches to
				// "grow" after 150 more frames.
				Assert.Equal(20, model.eulerAngles.z, 0.5f);
				Assert.Equal("stopped", model.animation.playing);
				Frames(150);
				Assert.Equal("grow", model.animation.playing);
				break;
			case "LavaUp":
				Frames(85);
				// The lava holds at y 14 for 85 frames, reaches about 16 by frame 150, and about
				// 17.5 by frame 270.
				Assert.Equal(14, it.transform.position.y, 0.01f);
				Frames(65);
				Assert.Equal(16, it.transform.position.y, 0.1f);
				Frames(120);
				Assert.InRange(it.transform.position.y, 17.5f, 17.54f);
				break;
			case "Swim":
				Frames(60);
				// Outside water the swimmer drops to about 2.6, the diver inside the water rises
				// to 4 to 6.5, and a Fire2 press pushes the swimmer past x 3.
				Assert.Equal(2.595f, it.transform.position.y, 0.01f);
				Assert.InRange(other.transform.position.y, 4, 6.5f);
				Hold("Fire2", 1);
				Frames(30);
				Assert.True(it.transform.position.x > 3);
				break;
		}
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData("Blob1AI", false)]
	[InlineData("Blob1AI", true)]
	[InlineData("Blob1Fast", false)]
	[InlineData("Blob1Fast", true)]
	[InlineData("Blob2AI", false)]
	[InlineData("Blob2AI", true)]
	[InlineData("Blob3", false)]
	[InlineData("Blob3", true)]
	[InlineData("SmallFairy", false)]
	[InlineData("SmallFairy", true)]
	public void TwoSpinsOrOnePoundDefeatAnEnemyAndThePoundBouncesThePlayer(string kind, bool pound)
	{
		GameController.ClearVal();
		// abash is set before the level loads, so the player starts with it.
		GameController.abash = 1;
		GameObject enemy = null;
		Level("lvl2", () => enemy = Enemy(kind, 3));
		float top = 0;
		if (pound)
		{
			Pound(12);
			Assert.True(Until(() => { top = Math.Max(top, Player.position.y); return !enemy; }, 80));
			// A ground pound must destroy the enemy and bounce the player above y 9.
			Assert.True(top > 9, "bounced " + top);
		}
		else
		{
			for (int i = 0; i < 2; i++)
			{
				Approach(enemy.transform, kind == "SmallFairy" ? 1.8f : 2.3f);
				Hold("Fire2", 1);
				Frames(40);
				// After the first spin the enemy still exists; after the second it is destroyed.
				// The fairy needs a closer 1.8-unit approach than the 2.3 used for the others.
				Assert.Equal(i == 0, (bool)enemy);
			}
		}
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData("Blob2AI", 1.5f)]
	[InlineData("Blob3", 3.5f)]
	public void LandingOnAHoppingBlobBouncesThePlayer(string kind, float x)
	{
		GameController.ClearVal();
		GameObject blob = null;
		Level("lvl2", () => blob = Enemy(kind, x));
		Hold("Jump", 15);
		float top = 0;
		Until(() => { top = Math.Max(top, Player.position.y); return false; }, 60);
		// Jumping onto either hopping blob bounces the player above y 12, costs no hit point and
		// leaves the blob alive.
		Assert.True(top > 12, "bounced " + top);
		Assert.Equal(2, Hp);
		Assert.True(blob);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ABlastReachesItsRangeAndBlocksATenthFurther()
	{
		GameController.ClearVal();
		GameObject inside = null, outside = null, block = null, past = null;
		GameObject[] hoppers = null;
		Level("lvl2", () =>
		{
			var bomb = Bomb(new GameObject("Bomb")).GetComponent<Bomb>();
			bomb.transform.position = new Vector3(40, 3, 0);
			bomb.explode = 80;
			// The bomb at (40,3) is set to explode at 80. Enemies at 2 and 3.3 units must fall and
			// one at 3.7 must stand, against the 3.5 edist asserted in the kick test. Blocks break
			// at 3.8 but not at 3.9, a reach about a tenth past 3.5.
			hoppers = new[] { Enemy("Blob2AI", 38), Enemy("Blob3", 42) };
			inside = Body("JumpBlob", 36.7f, 2.6f, null, typeof(Animation), typeof(JumpBlob));
			outside = Body("JumpBlob", 43.7f, 2.6f, null, typeof(Animation), typeof(JumpBlob));
			block = Block(40, 6.8f);
			past = Block(43.9f, 3);
		});
		Frames(60);
		Assert.False(inside);
		Assert.All(hoppers, h => Assert.False(h));
		Assert.True(outside);
		Assert.False(block);
		Assert.True(past);
		Assert.Equal(2, Hp);
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(11.5f, true)]
	[InlineData(12.5f, false)]
	public void TheSmallFairyWakesWithinTwelveUnits(float x, bool wakes)
	{
		GameController.ClearVal();
		GameObject fairy = null;
		Level("lvl2", () => fairy = Fairy(x, 3));
		Frames(30);
		// ai1 above 0 means the fairy woke. It wakes at x 11.5 within 30 frames but stays asleep
		// at 12.5.
		Assert.Equal(wakes, fairy.GetComponent<SmallFairy>().ai1 > 0);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AWalkingBlobSqueezedBetweenWallsDies()
	{
		GameController.ClearVal();
		GameObject blob = null;
		Level("lvl2", () =>
		{
			// The walls' inner faces are at 9.4 and 10.6, leaving a 1.2-unit gap around the blob
			// at x 10.
			Box("Left", new Vector3(8.9f, 4, 0), new Vector3(1, 4, 4));
			Box("Right", new Vector3(11.1f, 4, 0), new Vector3(1, 4, 4));
			blob = Walker(10, 3, false);
		});
		Assert.True(Until(() => !blob, 60));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AShotBreaksOnAWallOrFarFromThePlayer()
	{
		GameController.ClearVal();
		Shoot toWall = null, away = null;
		Level("lvl2", () =>
		{
			Box("Wall", new Vector3(9, 5, 0), new Vector3(1, 4, 4));
			toWall = Body("Shot", 5, 5, null, typeof(Shoot)).GetComponent<Shoot>();
			away = Body("Shot", -25, 5, null, typeof(Shoot)).GetComponent<Shoot>();
			// toWall keeps its default angle and must break on the wall face 3.5 units away. away
			// flies at 180 degrees past x -28 and breaks within 20 more frames.
			toWall.spd = away.spd = 7;
			away.angle = 180;
		});
		Frames(30);
		Assert.False(toWall);
		Assert.True(away);
		Assert.True(away.transform.position.x < -28);
		Assert.True(Until(() => !away, 20));
		Assert.Equal(2, Hp);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ABombIsLitWhenPickedUpAndHurtsItsCarrier()
	{
		GameController.ClearVal();
		GameObject bomb = null;
		Level("lvl2", () => { bomb = Bomb(new GameObject("Bomb")); bomb.transform.position = new Vector3(0.5f, 3, 0); });
		Frames(30);
		// The bomb is unlit while it lies untouched; pressing up makes it GameController.carry and
		// lights it on the next frame.
		Assert.Equal(0, bomb.GetComponent<Bomb>().explode);
		Hold("up", 1);
		Assert.Equal(bomb.transform, GameController.carry);
		Frames(1);
		Assert.True(bomb.GetComponent<Bomb>().explode >= 1);
		Assert.True(Until(() => !bomb, 300));
		Frames(2);
		// The bomb explodes in the player's hands, costing one hit point and clearing carry.
		Assert.Equal(1, Hp);
		Assert.Null(GameController.carry);
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheMookHurtsOnTouchOnlyWhileVisible(bool visible)
	{
		GameController.ClearVal();
		Level("lvl2", () =>
		{
			var mook = Body("Mook", 1, 3, null, typeof(Mook));
			// Only the Cylinder01 renderer's enabled flag differs between the two cases, so the
			// hit depends on the mook being visible.
			Child(Child(mook, "mook"), "Cylinder01", true).renderer.enabled = visible;
			mook.transform.FindChild("mook").gameObject.AddComponent<Animation>();
			Child(mook, "Glow", true);
		});
		Frames(5);
		Assert.Equal(visible ? 1 : 2, Hp);
		Assert.Empty(Engine.errors);
	}
}
