// The level scenery: breakable blocks, moving platforms, platforms that answer the player, collapses.
using System;
using UnityEngine;
using Xunit;
using M = GameController;

public class SceneryTests : Play
{
	/// <summary>A level with the test's own objects, the player standing or dropping at the given point.</summary>
	static void Scene(Vector3 player, Action extra)
	{
		// Runs on every Scene call, including the second and third scenes that some tests build.
		// Later asserts within one test therefore depend on this call and not on what an earlier
		// scene left behind.
		M.ClearVal();
		// The callback places the player first and then runs the test's own setup. This way every
		// object a test builds exists in the loaded level before any frames pass.
		Level("lvl2", () => { GameObject.Find("Player").transform.position = player; extra(); });
		// These 20 frames let the player drop and settle. That is why the platform test can assert
		// grounded straight after Scene returns.
		Frames(20);
	}

	/// <summary>
	/// Blocks keep the default layer 11, while every platform, wall and tower below passes 0.
	/// </summary>
	static GameObject Solid(string name, Vector3 at, Vector3 size, int layer = 11)
	{
		var go = Box(name, at, size);
		go.layer = layer;
		return go;
	}

	static Breakme1 Block(Vector3 at, int justbomb = 0)
	{
		// Tagging the debris prefab "Debris" is what lets the Debris property count broken pieces
		// by tag.
		var debris = Engine.Prefab("Debris");
		debris.AddComponent<Debris>();
		debris.tag = "Debris";
		var b = Solid("Block", at, Vector3.one).AddComponent<Breakme1>();
		b.debris = debris.transform;
		// The default of 0 lets a spin break the block; the blast test passes 1 so that only the
		// bomb breaks it.
		b.justbomb = justbomb;
		return b;
	}

	static int Debris => GameObject.FindGameObjectsWithTag("Debris").Length;

	/// <summary>
	/// Fire2 is held for 2 frames, then 10 more frames run so the spin's hit has landed before the
	/// test asserts.
	/// </summary>
	static void Spin() { Hold("Fire2", 2); Frames(10); }

	/// <summary>Jump, then press down in mid-air: the ground pound, up to the frame after it ends.</summary>
	static void Pound()
	{
		// Set before the jump, because every pound in these tests starts from it.
		M.abash = 1;
		Hold("Jump", 5);
		Frames(10);
		Hold("down", 3);
		// The loop waits while cmov is 2 and is capped at 60 frames. A pound that never ends then
		// fails its asserts instead of hanging the test.
		for (int i = 0; i < 60 && M.cmov == 2; i++) Frames(1);
		Frames(1);
	}

	[Fact]
	public void ASpinOrAPoundBreaksABlockIntoFourFallingPiecesAndBouncesThePlayer()
	{
		Breakme1 block = null;
		// The block sits 2 to the right of the player, so the spin reaches it and knocks the
		// player left past x -0.5.
		Scene(new Vector3(0, 3, 0), () => block = Block(new Vector3(2, 2.5f, 0)));
		Spin();
		Assert.False(block);
		Assert.Equal(4, Debris);
		Assert.True(M.player.position.x < -0.5f);
		var piece = GameObject.FindGameObjectsWithTag("Debris")[0].transform;
		// One piece is traced in three checks: above y 2.5 after 20 frames, below it after 40
		// more, and every piece gone after a further 30.
		Frames(20);
		Assert.True(piece.position.y > 2.5f);
		Frames(40);
		Assert.True(piece.position.y < 2.5f);
		Frames(30);
		Assert.Equal(0, Debris);

		// Here the block sits straight under a player dropped from y 4, so the pound lands on it.
		// The bounce shows as an upward speed above 10.
		Scene(new Vector3(0, 4, 0), () => block = Block(new Vector3(0, 2.5f, 0)));
		Pound();
		Assert.False(block);
		Assert.Equal(4, Debris);
		Assert.True(M.motor.isvel.y > 10);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AJustbombBlockOutlastsASpinAndBreaksInABlast()
	{
		Breakme1 block = null;
		Scene(new Vector3(0, 3, 0), () =>
		{
			// This block is 1.5 right of the player and the bomb is 1 to the left. The spin
			// therefore hits the block but leaves it standing.
			block = Block(new Vector3(1.5f, 2.5f, 0), 1);
			var bomb = Box("Bomb", new Vector3(-1, 3, 0), Vector3.one);
			bomb.AddComponent<CharacterController>();
			bomb.AddComponent<CharacterMotor>();
			// The Flame child and the motor parts are added to the bomb before its Bomb component.
			new GameObject("Flame").AddComponent<Renderer>().transform.parent = bomb.transform;
			bomb.AddComponent<Bomb>();
		});
		Spin();
		Assert.True(block);
		// 270 frames give the bomb time to go off; only then is the block gone and split into 4
		// pieces.
		Frames(270);
		Assert.False(block);
		Assert.Equal(4, Debris);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnAwayBlockFliesFromASpinAPoundOrAHitFromBelow()
	{
		AwayBlock away = null;
		Scene(new Vector3(0, 3, 0), () => away = Solid("Away", new Vector3(2, 2.5f, 0), Vector3.one).AddComponent<AwayBlock>());
		Spin();
		// The value of xx tells how the block was struck: 10 after a spin, 0.1 after a pound and 4
		// after a hit from below.
		Assert.Equal(10, away.xx);
		Assert.True(M.player.position.x < -0.5f);
		Assert.True(away.transform.position.x > 3);
		Assert.False(away.collider.enabled);
		Frames(120);
		Assert.False(away);

		Scene(new Vector3(0, 4, 0), () => away = Solid("Away", new Vector3(0, 2.5f, 0), Vector3.one).AddComponent<AwayBlock>());
		Pound();
		Assert.Equal(0.1f, away.xx);
		Assert.True(M.motor.isvel.y > 10);

		// The block hangs 2.5 above the player, so holding Jump for 10 frames hits it from
		// underneath and pushes it upward.
		Scene(new Vector3(0, 3, 0), () => away = Solid("Away", new Vector3(0, 5.5f, 0), Vector3.one).AddComponent<AwayBlock>());
		Hold("Jump", 10);
		Assert.Equal(4, away.xx);
		Assert.True(away.transform.position.y > 5.5f);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AStakeSinksUnderPoundsUpToItsLimit()
	{
		BashDown stake = null;
		// The stake is 2 tall, centred at y 3, and down is 1. Each pound lowers it by 1, from 3 to
		// 2 to 1.
		Scene(new Vector3(0, 5, 0), () => { stake = Solid("Stake", new Vector3(0, 3, 0), new Vector3(1, 2, 1)).AddComponent<BashDown>(); stake.down = 1; });
		Pound();
		Assert.Equal(2, stake.transform.position.y, 3);
		Assert.True(M.motor.isvel.y > 10);
		// The 60 frames between pounds let the player land again before the next jump.
		Frames(60);
		Pound();
		Assert.Equal(1, stake.transform.position.y, 3);
		Frames(60);
		// The third pound leaves the stake at 1 with times at 0. The player also no longer
		// bounces, since the upward speed stays below 10.
		Pound();
		Assert.Equal(1, stake.transform.position.y, 3);
		Assert.Equal(0, stake.times);
		Assert.True(M.motor.isvel.y < 10);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void APlatformGoesBetweenItsPointsWithThePlayerStandingOnIt()
	{
		BackForth plat = null;
		Scene(new Vector3(0, 8, 0), () =>
		{
			// The platform is 1 thick with its top at 6.5, so a rider stands at y 7.5, as asserted
			// below.
			plat = Solid("Plat", new Vector3(0, 6, 0), new Vector3(4, 1, 4), 0).AddComponent<BackForth>();
			plat.p2 = new Vector3(8, 0, 0);
		});
		Assert.True(M.motor.grounded);
		Frames(210);
		Assert.True(plat.transform.position.x > 7);
		// moveto is 1 on the way out to x past 7 and 2 on the way back below 1.5. The player's x
		// follows the platform within 0.2 both ways.
		Assert.Equal(1, plat.moveto);
		Assert.Equal(plat.transform.position.x, M.player.position.x, 0.2);
		Assert.Equal(7.5f, M.player.position.y, 2);
		Frames(240);
		Assert.True(plat.transform.position.x < 1.5f);
		Assert.Equal(2, plat.moveto);
		Assert.Equal(plat.transform.position.x, M.player.position.x, 0.2);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void PlatformsSlideLoopTurnAndSwingAsTheirFieldsSay()
	{
		PHBackForth slide = null, held = null;
		DownAndTop drop = null;
		PHRotate wheel = null;
		Swing swing = null;
		Transform seat = null, upright = null, follower = null;
		Scene(new Vector3(0, 3, 0), () =>
		{
			slide = Solid("Slide", new Vector3(-20, 10, 0), Vector3.one, 0).AddComponent<PHBackForth>();
			slide.gameObject.AddComponent<Rigidbody>();
			slide.p2 = new Vector3(0, 6, 0);
			slide.spdinc = 2;
			held = Solid("Held", new Vector3(-25, 10, 0), Vector3.one, 0).AddComponent<PHBackForth>();
			held.gameObject.AddComponent<Rigidbody>();
			held.p2 = new Vector3(0, 6, 0);
			// Held differs from Slide only by this condition and the missing spdinc. It is
			// expected to stay exactly at its start point.
			held.condition = "boss1";
			drop = Solid("Drop", new Vector3(20, 5, 0), Vector3.one, 0).AddComponent<DownAndTop>();
			drop.ytop = 10;
			drop.ybot = 2;
			drop.speed = 1;
			wheel = new GameObject("Wheel").AddComponent<PHRotate>();
			wheel.transform.position = new Vector3(-10, 10, 0);
			// At 90 degrees about z, the Point child at local (3, 0, 0) turns from (-7, 10) to
			// (-10, 13). The Seat, tied to Point through RotPlats, is expected there with its own
			// z angle still 0.
			wheel.eulerAngleVelocity = new Vector3(0, 0, 90);
			var point = new GameObject("Point").transform;
			point.parent = wheel.transform;
			point.localPosition = new Vector3(3, 0, 0);
			var rot = new GameObject("Rot").AddComponent<RotPlats>();
			rot.p1 = point;
			rot.p1p = seat = Solid("Seat", new Vector3(-7, 10, 0), new Vector3(2, 0.5f, 1), 0).transform;
			upright = new GameObject("Upright").transform;
			upright.parent = wheel.transform;
			upright.gameObject.AddComponent<StayStraight>();
			var kept = new GameObject("Kept").transform;
			kept.parent = wheel.transform;
			// Kept is expected at z 30 and Upright near 0, even though both are children of the
			// turning wheel.
			kept.gameObject.AddComponent<KeepRot2>().angle = 30;
			var fol = new GameObject("Follower").AddComponent<FollowTransform>();
			fol.targetTransform = seat;
			follower = fol.transform;
			swing = Solid("Swing", new Vector3(10, 10, 0), new Vector3(1, 4, 1), 0).AddComponent<Swing>();
		});
		Frames(40);
		Assert.Equal(90, wheel.transform.eulerAngles.z, 0.5);
		Assert.True(Vector3.Distance(new Vector3(-10, 13, 0), seat.position) < 0.1f);
		Assert.Equal(0, seat.eulerAngles.z);
		Assert.Equal(30, GameObject.Find("Kept").transform.eulerAngles.z, 2.0);
		Assert.True(upright.eulerAngles.z < 4);
		Assert.True(Vector3.Distance(seat.position, follower.position) < 0.1f);
		Assert.Equal(new Vector3(-25, 10, 0), held.transform.position);
		Assert.True(slide.transform.position.y > 13);
		// Drop starts at y 5 and is below 4 after the first 40 frames. Ten frames later it is back
		// above 9, near ytop 10.
		Assert.True(drop.transform.position.y < 4);
		Frames(10);
		Assert.True(drop.transform.position.y > 9);
		Frames(80);
		Assert.Equal(1, slide.moveto);
		// Swing starts at z 0 and is expected between 14 and 20 degrees with dir 0. After 170 more
		// frames dir is 1 and the angle has wrapped just under 360.
		Assert.InRange(swing.transform.eulerAngles.z, 14, 20);
		Assert.Equal(0, swing.dir);
		Frames(170);
		Assert.Equal(1, swing.dir);
		Assert.True(swing.transform.eulerAngles.z > 355);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void PlatformsSinkShakeAndTipUnderThePlayer()
	{
		DownPlat plat = null;
		Transform lk = null;
		Scene(new Vector3(0, 8, 0), () =>
		{
			plat = Solid("Sinker", new Vector3(0, 6, 0), new Vector3(4, 1, 4), 0).AddComponent<DownPlat>();
			lk = new GameObject("Lock").transform;
			lk.position = new Vector3(10, 20, 0);
		});
		// Checked right after the scene loads: the Lock object placed at y 20 is expected at 47.
		Assert.Equal(47, lk.position.y);
		Frames(60);
		Assert.True(plat.transform.position.y < 5.5f);
		// The player's y stays 1.5 above the sinking platform's centre, half its thickness plus
		// the 1 seen in the riding test. After 300 frames it has sunk to y 1.
		Assert.Equal(plat.transform.position.y + 1.5f, M.player.position.y, 0.05);
		Frames(240);
		Assert.Equal(1, plat.transform.position.y, 0.03);

		DownStand stand = null;
		Scene(new Vector3(0, 8, 0), () => { stand = Solid("Stand", new Vector3(0, 6, 0), new Vector3(4, 1, 4), 0).AddComponent<DownStand>(); stand.goback = 1; });
		bool shook = false;
		// Any frame with x away from 0 counts as a shake. The asserts after the loop then want x
		// back within 0.05 and the stand sunk below 5.
		for (int i = 0; i < 60; i++) { Frames(1); shook |= stand.transform.position.x != 0; }
		Assert.True(shook);
		Assert.InRange(stand.transform.position.x, -0.05f, 0.05f);
		Assert.True(stand.transform.position.y < 5);
		// With goback 1, walking off to the right lets the stand return to exactly (0, 6, 0).
		Hold("right", 60);
		Frames(100);
		Assert.Equal(new Vector3(0, 6, 0), stand.transform.position);

		StepSwing seesaw = null;
		// The player lands 1.5 right of centre, and the seesaw tips to 340, that is 20 degrees
		// clockwise. Landing at -1.5 in the next test gives 20.
		Scene(new Vector3(1.5f, 8, 0), () => seesaw = Solid("Seesaw", new Vector3(0, 6, 0), new Vector3(6, 0.5f, 4), 0).AddComponent<StepSwing>());
		Frames(240);
		Assert.Equal(340, seesaw.transform.eulerAngles.z, 1.0);
		Hold("right", 60);
		Frames(240);
		Assert.True(seesaw.transform.eulerAngles.z > 359.5f);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AStandThatKeepsGoingFallsAwayAndASeesawTipsToTheLeftToo()
	{
		DownStand stand = null;
		Scene(new Vector3(0, 8, 0), () => { stand = Solid("Stand", new Vector3(0, 6, 0), new Vector3(4, 1, 4), 0).AddComponent<DownStand>(); stand.keepgoing = 1; });
		Hold("right", 30);
		// With keepgoing 1, walking off leaves lastplat pointing elsewhere. The stand still falls,
		// below 3.5 after 60 frames and to -50 or lower after 2400.
		Assert.NotEqual(stand.transform, M.lastplat);
		Frames(60);
		Assert.True(stand.transform.position.y < 3.5f);
		Frames(2400);
		Assert.True(stand.transform.position.y <= -50);

		StepSwing seesaw = null;
		Scene(new Vector3(-1.5f, 8, 0), () => seesaw = Solid("Seesaw", new Vector3(0, 6, 0), new Vector3(6, 0.5f, 4), 0).AddComponent<StepSwing>());
		Frames(240);
		Assert.Equal(20, seesaw.transform.eulerAngles.z, 1.0);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ATowerShakesAndTopplesAsThePlayerPassesAndAPieceBouncesOnceAndFallsAway()
	{
		FallOver tower = null;
		Scene(new Vector3(0, 3, 0), () =>
		{
			tower = Solid("Tower", new Vector3(12, 8, 0), new Vector3(2, 12, 2), 0).AddComponent<FallOver>();
			tower.xl = 3;
			tower.xr = 6;
		});
		var cam = M.MainCamera.camera;
		// Thirty frames of walking right do not trigger the tower with xl 3 and xr 6, but 15 more
		// do.
		Hold("right", 30);
		Assert.Equal(0, tower.fall);
		Hold("right", 15);
		Assert.True(tower.fall >= 1);
		var sizes = new System.Collections.Generic.HashSet<float>();
		// More than 30 distinct camera sizes across 60 frames show that the camera shook, while
		// the tower itself has not moved yet.
		for (int i = 0; i < 60; i++) { Frames(1); sizes.Add(cam.orthographicSize); }
		Assert.InRange(M.shake, 4.5f, 5);
		Assert.True(sizes.Count > 30);
		Assert.Equal(new Vector3(12, 8, 0), tower.transform.position);
		Frames(240);
		Assert.True(tower.transform.position.y < 6);
		Assert.InRange(tower.transform.eulerAngles.z, 300, 355);

		FallBye piece = null;
		Scene(new Vector3(0, 3, 0), () => { piece = Solid("Piece", new Vector3(5, 10, 0), Vector3.one, 0).AddComponent<FallBye>(); piece.xx = 3; });
		// Waits up to 120 frames for the first bounce. At that point shake is near 4 and the piece
		// is still above 2.5.
		for (int i = 0; i < 120 && piece.bonk == 0; i++) Frames(1);
		Assert.Equal(1, piece.bonk);
		Assert.Equal(4, M.shake, 0.2);
		float y = piece.transform.position.y;
		Assert.True(y > 2.5f);
		Frames(10);
		// The piece rises after the bounce, drops below 2 and is destroyed within 120 more frames.
		Assert.True(piece.transform.position.y > y);
		Frames(60);
		Assert.True(piece.transform.position.y < 2);
		Frames(120);
		Assert.False(piece);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AFallingPieceTurnsAwayFromAWall()
	{
		FallBye piece = null;
		Scene(new Vector3(0, 3, 0), () =>
		{
			// The wall stands 3 to the right of the piece, so an xx of 6 is expected to flip to -6
			// before any bounce.
			Solid("Wall", new Vector3(8, 10, 0), new Vector3(1, 16, 4), 0);
			piece = Solid("Piece", new Vector3(5, 12, 0), Vector3.one, 0).AddComponent<FallBye>();
			piece.xx = 6;
		});
		Assert.Equal(-6, piece.xx);
		Assert.Equal(0, piece.bonk);
		Assert.True(M.shake > 0);
		Assert.Empty(Engine.errors);
	}
}
