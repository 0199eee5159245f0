// What the player does in a level scene built by the start: buttons in, Control.cs and the game's own
// objects in between, the result read back from the scene and GameController.
using System;
using UnityEngine;
using Xunit;
using M = GameController;

public class PlayerTests : Play
{
	/// <summary>
	/// These read GameController on every access, so they follow the player of whatever scene is
	/// current.
	/// </summary>
	static Transform P => M.player;
	static Transform Herb => M.HerbObject.transform;
	static Control Ctl => P.GetComponent<Control>();

	/// <summary>Holds a direction until the player passes x (at most 10 s).</summary>
	static void WalkTo(float x)
	{
		// The direction is chosen once from the starting x. The loop stops once the player passes
		// x, or after 600 frames, 10 s at 60 fps.
		string dir = x > P.position.x ? "right" : "left";
		Input.buttons.Add(dir);
		for (int i = 0; i < 600 && (dir == "right" ? P.position.x < x : P.position.x > x); i++) Frames(1);
		Input.buttons.Remove(dir);
	}

	/// <summary>Pages through a pickup's dialogue with Jump, as a player would.</summary>
	static void Talk()
	{
		for (int i = 0; i < 900 && M.diag > 0; i++)
			if (M.dtimer == 1) Hold("Jump", 1); else Frames(1);
		// Two extra frames let the closed dialogue settle before the test goes on.
		Frames(2);
	}

	/// <summary>The highest y the player reaches in n frames.</summary>
	static float Peak(int n)
	{
		float top = P.position.y;
		for (int i = 0; i < n; i++) { Frames(1); top = Math.Max(top, P.position.y); }
		return top;
	}

	/// <summary>Jumps from the ground, lets go, then presses Jump again in mid-air.</summary>
	static void AirJump(int frames)
	{
		Hold("Jump", 20);
		// The two frames with Jump released make the next press a new press, made in mid-air.
		Frames(2);
		Hold("Jump", frames);
	}

	static ABGet Orb(string abil, float x)
	{
		var orb = new GameObject("orb").AddComponent<ABGet>();
		orb.abil = abil;
		// y 3 is the ground-level height that the other pickups in these tests use too.
		orb.transform.position = new Vector3(x, 3, 0);
		return orb;
	}

	[Fact]
	public void ArrowsWalkAndTurnTheModelFire2RunsAndTheJumpLandsOnABox()
	{
		M.ClearVal();
		// The ledge's centre is at y 3.5 and its height is 1, so its top is at y 4.
		Level("lvl2", () => Box("Ledge", new Vector3(7, 3.5f, 0), new Vector3(2, 1, 4)));
		Hold("right", 30);
		Assert.True(P.position.x > 1);
		// Facing right turns the model to a yaw of 120 to 130 degrees; facing left turns it to 230
		// to 240.
		Assert.InRange(Herb.eulerAngles.y, 120, 130);
		Hold("left", 60);
		Assert.InRange(Herb.eulerAngles.y, 230, 240);
		float x = P.position.x;
		Hold("left", 30);
		// The ground covered in 30 frames of plain walking is the baseline for the running check.
		float walk = x - P.position.x;
		Input.buttons.Add("Fire2");
		// With Fire2 held, the first 45 frames let the run build up before the 30 frames that are
		// measured.
		Hold("left", 45);
		x = P.position.x;
		Hold("left", 30);
		Input.buttons.Remove("Fire2");
		Assert.True(x - P.position.x > walk * 1.3f, "running covers more ground than walking");
		WalkTo(4.5f);
		// Jump is held from x 4.5 to 6.8, which lifts the player onto the ledge at x 7.
		Input.buttons.Add("Jump");
		WalkTo(6.8f);
		Input.buttons.Remove("Jump");
		Frames(60);
		Assert.True(M.motor.grounded);
		// Standing on the ledge, whose top is at y 4, the player's y reads 5.
		Assert.Equal(5, P.position.y, 2);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void JumpLeavesOnlyTheGroundAndLettingGoEarlyCutsIt()
	{
		M.ClearVal();
		Level("lvl2");
		Frames(5);
		Input.buttons.Add("Jump");
		// Holding Jump through 60 frames gives the full jump height, which must exceed 9.
		float full = Peak(60);
		Input.buttons.Remove("Jump");
		Frames(5);
		Assert.False(M.motor.grounded);
		Hold("Jump", 3);
		// Five frames after release the player is still airborne, and a 3-frame press then does
		// not turn the vertical velocity upward.
		Assert.True(M.motor.isvel.y < 0, "a press in mid-air does not jump again");
		Frames(60);
		Assert.True(M.motor.grounded);
		Hold("Jump", 4);
		// A 4-frame tap must peak more than 2 units below the full jump.
		float tap = Peak(60);
		Assert.True(full > 9);
		Assert.True(tap < full - 2, "a short press jumps lower");
	}

	[Fact]
	public void Fire2SpinsThePlayerForAboutHalfASecond()
	{
		M.ClearVal();
		Level("lvl2");
		Frames(30);
		var before = P.rotation;
		Hold("Fire2", 1);
		Assert.Equal(1, M.cmov);
		Assert.Equal("spin", M.HerbObject.animation.playing);
		Frames(20);
		Assert.Equal(1, M.cmov);
		Assert.True(Quaternion.Angle(before, P.rotation) > 10);
		Frames(15);
		// cmov is still 1 after 21 frames and back to 0 after 36, about 0.6 s at 60 fps.
		Assert.Equal(0, M.cmov);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheAdjumpOrbGivesTheAirSpinItsLift()
	{
		M.ClearVal();
		Level("lvl2", () => Orb("adjump", 6));
		// Before the orb is picked up, an air spin sets cmov 1 but gives an upward speed of less
		// than 7.
		AirJump(3);
		Assert.Equal(1, M.cmov);
		Assert.True(M.motor.isvel.y < 7, "no lift without the ability");
		// Sixty frames let the player land before walking to the orb at x 6.
		Frames(60);
		WalkTo(6);
		Assert.Equal(1, M.adjump);
		Talk();
		AirJump(3);
		Assert.Equal(1, M.cmov);
		Assert.True(M.motor.isvel.y > 10, "the air spin lifts");
		Assert.Empty(Engine.errors);
	}

	/// <summary>The fastest fall in n frames.</summary>
	static float Fall(int n)
	{
		float v = 0;
		// v starts at 0 and only goes down; the loop ends early once the player lands.
		for (int i = 0; i < n && !M.motor.grounded; i++) { Frames(1); v = Math.Min(v, M.motor.isvel.y); }
		return v;
	}

	[Fact]
	public void TheAglideOrbCapsTheFallWhileJumpIsHeldInTheAirSpin()
	{
		M.ClearVal();
		Level("lvl2", () => Orb("aglide", 6));
		AirJump(1);
		Input.buttons.Add("Jump");
		// Without aglide, holding Jump in the air still lets the fall pass -10 within 90 frames.
		Assert.True(Fall(90) < -10, "no glide without the ability");
		Input.buttons.Remove("Jump");
		Frames(30);
		WalkTo(6);
		Assert.Equal(1, M.aglide);
		Talk();
		AirJump(1);
		Assert.Equal(1, M.cani);
		Input.buttons.Add("Jump");
		// With aglide the fastest fall is held between -6 and -5.
		Assert.InRange(Fall(90), -6, -5);
		Input.buttons.Remove("Jump");
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheAbashOrbGivesTheGroundPound()
	{
		M.ClearVal();
		Level("lvl2", () => Orb("abash", 6));
		Hold("Jump", 20);
		Hold("down", 2);
		// Without abash, pressing down in the air leaves cmov at 0.
		Assert.Equal(0, M.cmov);
		Frames(60);
		WalkTo(6);
		Assert.Equal(1, M.abash);
		Talk();
		Hold("Jump", 20);
		Hold("down", 2);
		Assert.Equal(2, M.cmov);
		float y = P.position.y;
		Frames(10);
		// With abash, cmov becomes 2 and the player hangs in place: y is unchanged over 10 frames,
		// to whole units.
		Assert.Equal(y, P.position.y, 0);
		int bash = 0;
		float dive = 0;
		// Tracks the fastest downward speed and the highest downbash while cmov stays 2.
		for (int i = 0; i < 60 && M.cmov == 2; i++) { Frames(1); dive = Math.Min(dive, M.motor.isvel.y); bash = Math.Max(bash, M.downbash); }
		Assert.Equal(-24, dive, 1);
		Assert.True(bash > 0, "the landing raises downbash");
		Frames(3);
		// Three frames after the pound ends, the vertical velocity is upward again.
		Assert.True(M.motor.isvel.y > 0, "the pound bounces");
		Assert.Empty(Engine.errors);
	}

	/// <summary>A pot as a level has it: its own CharacterController and CharacterMotor, on the player's layer.</summary>
	static Picky Pot(float x)
	{
		var pot = new GameObject("pot") { layer = 8 };
		pot.transform.position = new Vector3(x, 3, 0);
		pot.AddComponent<CharacterController>();
		// This motor is expected to be Picky's mot: it is disabled while the pot is carried and
		// enabled again after the throw.
		pot.AddComponent<CharacterMotor>();
		return pot.AddComponent<Picky>();
	}

	[Fact]
	public void UpPicksAPotUpAtBone3AndFire2ThrowsIt()
	{
		M.ClearVal();
		Picky pot = null;
		Level("lvl2", () => pot = Pot(4));
		WalkTo(3.8f);
		// The pot is at x 4, just ahead of the player at 3.8, when up is pressed.
		Hold("up", 2);
		Frames(10);
		Assert.Equal(pot.transform, M.carry);
		Assert.Equal(3, M.cani);
		Assert.False(pot.mot.enabled);
		Assert.True(pot.transform.position.y > P.position.y, "held up in the hands");
		// The carried pot sits 0.3 above bone3 and 0.4 to 0.7 to its side, with carry set and cani
		// 3.
		Assert.InRange(pot.transform.position.y - Ctl.bone3.position.y, 0.29f, 0.31f);
		Assert.InRange(Math.Abs(pot.transform.position.x - Ctl.bone3.position.x), 0.4f, 0.7f);
		Input.buttons.Add("right");
		Frames(10);
		// Fire2 is pressed while walking right, so the pot is thrown ahead of the player.
		Hold("Fire2", 1);
		Input.buttons.Remove("right");
		Assert.Null(M.carry);
		Assert.True(pot.mot.enabled);
		Frames(20);
		Assert.True(pot.transform.position.x > P.position.x + 2, "the pot flies off ahead");
		Assert.True(pot.transform.position.y > 4);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void APotIsTakenOnlyWithinReachAndThrownByThePlayersMotion()
	{
		M.ClearVal();
		Picky pot = null;
		Level("lvl2", () => pot = Pot(1.2f));
		// With the pot at x 1.2, pressing up takes nothing; moving it to 0.8 puts it within reach.
		Hold("up", 2);
		Assert.Null(M.carry);
		pot.transform.position = new Vector3(0.8f, 3, 0);
		Frames(10);
		Hold("up", 2);
		Frames(10);
		Assert.Equal(pot.transform, M.carry);
		Hold("Fire2", 1);
		// A throw from standing gives govel (4, 0, 0) and goheight 8.
		Assert.Equal(new Vector3(4, 0, 0), pot.govel);
		Assert.Equal(8, pot.goheight);
		Frames(90);
		// Walks to wherever the pot landed so it can be picked up again.
		WalkTo(pot.transform.position.x);
		Hold("up", 2);
		Frames(10);
		Assert.Equal(pot.transform, M.carry);
		Input.buttons.Add("up");
		Hold("Fire2", 1);
		Input.buttons.Remove("up");
		Assert.Equal(3, Math.Abs(pot.govel.x));
		// With up held, the throw has a horizontal speed of 3 and twice the height, 16.
		Assert.Equal(16, pot.goheight);
	}

	[Fact]
	public void WaterSlowsTheFallAndABubbleLiftsThePlayerAndGoesHomeWhenDropped()
	{
		M.ClearVal();
		GetBubble bubble = null;
		Level("lvl2", () =>
		{
			// Water is a trigger in a level: the stand-in has none, so its box takes no hits.
			var water = Box("Water", new Vector3(10, 6, 0), new Vector3(10, 10, 4));
			water.tag = "Water";
			// Only the collider is switched off. The tag and box stay, and Ctl.water still becomes
			// 1 at x 8, so water is found without collisions.
			water.collider.enabled = false;
			bubble = new GameObject("bubble").AddComponent<GetBubble>();
			bubble.transform.position = new Vector3(12, 3.5f, 0);
			// With xr 20, walking on to x 21 is expected to drop the bubble and send it back to
			// (12, 3.5).
			bubble.xr = 20;
		});
		Frames(2);
		// Out of water gravity is 35; in water it is 22, with a maximum fall speed of 10.
		Assert.Equal(35, M.motor.movement.gravity);
		WalkTo(8);
		Assert.Equal(1, Ctl.water);
		Assert.Equal(22, M.motor.movement.gravity);
		Assert.Equal(10, M.motor.movement.maxFallSpeed);
		WalkTo(11.5f);
		Frames(2);
		Assert.Equal(bubble.transform, M.bubble);
		// The bubble taken at x 11.5 sits 0.5 above the player.
		Assert.Equal(P.position.y + 0.5f, bubble.transform.position.y, 2);
		float y = P.position.y;
		Frames(60);
		Assert.True(P.position.y > y + 3, "the bubble lifts the player in water");
		WalkTo(21);
		Frames(2);
		Assert.Null(M.bubble);
		Assert.Equal(new Vector3(12, 3.5f, 0), bubble.transform.position);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void WaterCheckTellsTheUpperHalfFromTheLowerAndADroppedBubbleWaitsBeforeItIsTakenAgain()
	{
		M.ClearVal();
		GetBubble bubble = null;
		Level("lvl2", () =>
		{
			Box("Water", new Vector3(10, 6, 0), new Vector3(10, 10, 4)).tag = "Water";
			bubble = new GameObject("bubble").AddComponent<GetBubble>();
			bubble.transform.position = new Vector3(1, 3.5f, 0);
		});
		// The box centred at (10, 6) with size 10 spans x 5 to 15 and y 1 to 11. (10, 8) is in the
		// upper half and gives 1, (10, 4) is in the lower half and gives 2, and x 16 or y 12 is
		// outside and gives 0.
		Assert.Equal(1, M.WaterCheck(10, 8));
		Assert.Equal(2, M.WaterCheck(10, 4));
		Assert.Equal(0, M.WaterCheck(16, 4));
		Assert.Equal(0, M.WaterCheck(10, 12));
		Frames(2);
		Assert.Equal(bubble.transform, M.bubble);
		// Clearing bubble by hand drops it. wtim stays positive, so it is not taken again for the
		// next 10 frames, but it is taken again within 30 more.
		M.bubble = null;
		Frames(10);
		Assert.Null(M.bubble);
		Assert.True(bubble.wtim > 0);
		Frames(30);
		Assert.Equal(bubble.transform, M.bubble);
	}

	[Fact]
	public void AWindZoneBlowsThePlayerAndTheWindDiesDownOutside()
	{
		M.ClearVal();
		// The wind box spans x -8 to -2 and blows at -10.
		Level("lvl2", () => Box("Wind", new Vector3(-5, 5, 0), new Vector3(6, 10, 4)).AddComponent<AirDetect>().blowx = -10);
		WalkTo(-2.5f);
		Frames(12);
		// Twelve frames inside the zone bring blowx to between -10 and -9.5.
		Assert.InRange(M.blowx, -10, -9.5f);
		float x = P.position.x;
		Frames(20);
		Assert.True(P.position.x < x - 2, "the wind pushes the player");
		Frames(60);
		Assert.True(P.position.x < -8);
		// Once the player is pushed past x -8, the zone's left edge, blowx falls back to 0.
		Assert.Equal(0, M.blowx);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AHazardTakesAHeartKnocksBackAndBlinksThenTheLastHeartSendsToTheMenu()
	{
		M.ClearVal();
		Level("lvl2", () => Box("Spikes", new Vector3(3, 3, 0), new Vector3(1, 1, 4)).AddComponent<CubeHurt>());
		Input.buttons.Add("right");
		// Walks right until the spikes at x 3 take the first of two hearts.
		for (int i = 0; i < 120 && M.hpis == 2; i++) Frames(1);
		Assert.Equal(1, M.hpis);
		Assert.True(M.motor.movement.velocity.x < 0, "knocked back");
		float x = 0;
		for (int i = 0; i < 10; i++) { Frames(1); x = Math.Min(x, Herb.localPosition.x); }
		// Within 10 frames the model's local x drops to -1000, which is how the blink shows.
		Assert.Equal(-1000, x);
		Frames(80);
		Input.buttons.Remove("right");
		Assert.True(P.position.x > 3.5f, "walked through the spikes while blinking");
		// While blinking, the player crossed the spikes without losing another heart.
		Assert.Equal(1, M.hpis);
		// Waits for ouch to end, then walks back left through the spikes to lose the last heart.
		for (int i = 0; i < 200 && M.ouch > 0; i++) Frames(1);
		Input.buttons.Add("left");
		for (int i = 0; i < 120 && M.hpis == 1; i++) Frames(1);
		Input.buttons.Remove("left");
		Assert.Equal(0, M.hpis);
		Frames(90);
		Assert.True(Herb.localScale.x < 0.5f, "the player tumbles and shrinks");
		for (int i = 0; i < 120 && Application.loadedLevelName == "lvl2"; i++) Frames(1);
		Assert.Equal("menu", Application.loadedLevelName);
		// After the tumble the menu scene loads and hpis is restored to HpMax.
		Assert.Equal(M.HpMax, M.hpis);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void FallingBelowLvl3sLimitKills()
	{
		M.ClearVal();
		// The floor is moved far off to x -497, so the player at x 4 falls; one frame after y goes
		// below 0, hpis is 0.
		Level("lvl3", () => GameObject.Find("Floor").transform.position = new Vector3(-497, 1.5f, 0));
		WalkTo(4);
		for (int i = 0; i < 60 && P.position.y >= 0; i++) Frames(1);
		Frames(1);
		Assert.Equal(0, M.hpis);
		for (int i = 0; i < 200 && Application.loadedLevelName == "lvl3"; i++) Frames(1);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void HazardsHurtOnlyInsideTheirBoxOrRangeAndNotAgainWhileBlinking()
	{
		M.ClearVal();
		Disthurt thorn = null;
		Level("lvl2", () =>
		{
			// The spikes span x 0.5 to 2.5, so the player's start is outside them and the move to
			// x 0.6 is inside.
			Box("Spikes", new Vector3(1.5f, 3, 0), new Vector3(2, 1, 4)).AddComponent<CubeHurt>();
			thorn = new GameObject("thorn").AddComponent<Disthurt>();
			thorn.transform.position = new Vector3(-2, 3, 0);
		});
		Frames(3);
		Assert.Equal(2, M.hpis);
		P.position = new Vector3(0.6f, 3, 0);
		Frames(2);
		Assert.Equal(1, M.hpis);
		// With dist 5 the thorn at x -2 reaches the player at x 0.6, 2.6 away, but no heart is
		// lost while blinking; the next hit comes once ouch ends.
		thorn.dist = 5;
		Frames(10);
		Assert.Equal(1, M.hpis);
		for (int i = 0; i < 200 && M.ouch > 0; i++) Frames(1);
		Frames(2);
		Assert.Equal(0, M.hpis);
	}

	[Fact]
	public void AHookHoldsThePlayerAndJumpLetsGoWithItsSwing()
	{
		M.ClearVal();
		Hook hook = null;
		Level("lvl2", () =>
		{
			var pivot = new GameObject("pivot");
			pivot.transform.position = new Vector3(0, 9, 0);
			var swing = pivot.AddComponent<Swing>();
			swing.spdup = 30;
			swing.spd = 3;
			hook = new GameObject("hook").AddComponent<Hook>();
			hook.transform.parent = pivot.transform;
			// The hook hangs 4.5 below the pivot at y 9, so it is at y 4.5 when straight down.
			hook.transform.localPosition = new Vector3(0, -4.5f, 0);
		});
		Frames(20);
		Assert.Equal(-15, M.cmov);
		// While hanging, cmov is -15 and the player sits 0.5 below the hook, at its x; by now the
		// hook has swung past x 0.5.
		Assert.Equal(hook.transform.position.y - 0.5f, P.position.y, 1);
		Assert.Equal(hook.transform.position.x, P.position.x, 1);
		Assert.True(hook.transform.position.x > 0.5f);
		float x = P.position.x;
		Input.buttons.Add("Jump");
		Frames(1);
		// One frame of Jump lets go, and mspeed above 0.2 carries the swing over.
		Assert.True(M.mspeed > 0.2f, "the hook's swing carries over");
		float top = Peak(20);
		Input.buttons.Remove("Jump");
		Assert.NotEqual(-15, M.cmov);
		Assert.True(top > 8, "it launches upward");
		Assert.True(P.position.x > x + 0.15f, "it drifts the way the hook swung");
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AHookGrabsWithinItsRangeAndNotRightAfterLettingGo()
	{
		M.ClearVal();
		Hook hook = null;
		Level("lvl2", () =>
		{
			hook = new GameObject("hook").AddComponent<Hook>();
			hook.transform.position = new Vector3(0, 4.7f, 0);
		});
		Frames(3);
		Assert.Equal(0, M.cmov);
		hook.transform.position = new Vector3(0, 4.6f, 0);
		Frames(3);
		// A hook at y 4.7 is out of reach and one at 4.6 is grabbed.
		Assert.Equal(-15, M.cmov);
		Hold("Jump", 1);
		Assert.Equal(0, M.cmov);
		P.position = hook.transform.position;
		Frames(3);
		// Right after a one-frame Jump lets go, moving the player onto the hook does not grab it
		// again within 3 frames.
		Assert.NotEqual(-15, M.cmov);
	}

	/// <summary>A balloon as a level has it: an animated body with its centre child "Cube".</summary>
	static Jumpalloon Balloon(float x)
	{
		var b = new GameObject("balloon");
		b.transform.position = new Vector3(x, 2.5f, 0);
		b.AddComponent<Animation>();
		new GameObject("Cube").transform.parent = b.transform;
		// The centre child Cube sits at the balloon's own origin, y 2.5.
		b.transform.FindChild("Cube").localPosition = Vector3.zero;
		return b.AddComponent<Jumpalloon>();
	}

	[Fact]
	public void LandingOnABalloonLaunchesThePlayerHighAndPlaysItsBounce()
	{
		M.ClearVal();
		Jumpalloon balloon = null;
		Level("lvl2", () => balloon = Balloon(4));
		Frames(3);
		Input.buttons.Add("Jump");
		// Jump is held while walking to x 3.5, so the player lands on the balloon at x 4.
		WalkTo(3.5f);
		Input.buttons.Remove("Jump");
		// Waits until the upward speed reaches 20, which comes from the balloon's bounce.
		for (int i = 0; i < 90 && M.motor.isvel.y < 20; i++) Frames(1);
		Assert.Equal("bounce", balloon.animation.playing);
		Assert.True(Peak(90) > 20, "far higher than a jump");
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ABalloonBouncesHigherUnderAPoundAndNotWhileThePlayerRises()
	{
		M.ClearVal();
		M.abash = 1;
		Jumpalloon balloon = null;
		Level("lvl2", () => balloon = Balloon(30));
		Frames(3);
		P.position = new Vector3(30, 3.5f, 0);
		M.motor.djump = 10;
		Frames(1);
		// With djump set to 10, the balloon is expected not to bounce on the next frame.
		Assert.Equal("stopped", balloon.animation.playing);
		for (int i = 0; i < 90 && M.motor.isvel.y < 20; i++) Frames(1);
		// The plain bounce speed is recorded as the baseline for the pound.
		float plain = M.motor.isvel.y;
		Frames(10);
		Hold("down", 2);
		Assert.Equal(2, M.cmov);
		for (int i = 0; i < 200 && M.motor.isvel.y < 20; i++) Frames(1);
		// A pound onto the balloon (down in the air, cmov 2) must bounce more than 1.2 times the
		// plain speed, and afterwards cmov is 0.
		Assert.True(M.motor.isvel.y > plain * 1.2f, "a pound bounces 1.3 times higher");
		Assert.Equal(0, M.cmov);
	}
}
