/*
 * Builds lvl2 or lvl3 scenes through Play.Level and adds pickups, switches, gates, camera markers
 * and other level scripts in the extra callback, so they exist when the scene starts. Each test
 * drives the player with held buttons, steps frames and reads the result back from scene objects,
 * the Main Camera and GameController's static state. Many tests enter the level a second time to
 * check what the saved state does on return. In those checks the object is placed far from the
 * player, so its removal or change comes from the saved flags and not from a touch.
 */
using UnityEngine;
using Xunit;

public class PickupTests : Play
{
	/// <summary>An object at a place with the script T, as a level holds it.</summary>
	static T Put<T>(string name, Vector3 at) where T : Component
	{
		var go = new GameObject(name);
		go.transform.position = at;
		// Returns the added component so that callers can set its public fields inline inside the
		// Level callback.
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Looked up on every access, so it always reads whichever Main Camera the current scene holds.
	/// </summary>
	static Vector3 Cam => GameObject.Find("Main Camera").transform.position;

	[Fact]
	public void ACoinTouchedAddsMoneyAndIsGoneOnReturn()
	{
		GameController.ClearVal();
		// The test expects coin id 3 in level 2 to land in coins[43], inside the block that
		// GetCoins(2) counts.
		Level("lvl2", () => Put<CoinGet>("coin", new Vector3(4, 3, 0)).id = 3);
		// Sixty frames of walking right from the start carry the player into the coin at x 4.
		Hold("right", 60);
		Assert.Equal(1, GameController.money);
		Assert.Equal(1, GameController.coins[43]);
		Assert.Null(GameObject.Find("coin"));
		// The new money total, 1, is expected among Engine.labels after the pickup.
		Assert.Contains("1", Engine.labels);
		// On return the coin sits at x 40, out of the player's reach, so its absence after 60
		// frames comes from the saved coins slot.
		Level("lvl2", () => Put<CoinGet>("coin", new Vector3(40, 3, 0)).id = 3);
		Frames(60);
		Assert.Null(GameObject.Find("coin"));
		Assert.Equal(1, GameController.money);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ABellTouchedRisesShrinksAndCountsOnReturn()
	{
		GameController.ClearVal();
		Level("lvl2", () => Put<GetBell>("bell", new Vector3(4, 3.5f, 0)).bellid = 2);
		// After 50 frames the player has touched the bell, yet the object still exists and
		// bells[22] is still 0. The flag is set only once the bell's animation ends.
		Hold("right", 50);
		var bell = GameObject.Find("bell");
		Assert.NotNull(bell);
		Assert.Equal(0, GameController.bells[22]);
		float top = 0, scale = 1;
		// Runs until the bell object is destroyed, which makes it test false, or until 100 frames
		// pass. It records the highest y and the last x scale seen along the way.
		for (int i = 0; i < 100 && bell; i++)
		{
			top = System.Math.Max(top, bell.transform.position.y);
			scale = bell.transform.localScale.x;
			Assert.Equal(0, GameController.bells[22]);
			Frames(1);
		}
		Assert.True(top > 20);
		// The scale seen just before removal is between 0.5 and 0.8, so the bell shrank while it
		// rose above y 20.
		Assert.InRange(scale, 0.5f, 0.8f);
		Assert.Null(GameObject.Find("bell"));
		Assert.Equal(1, GameController.bells[22]);
		Assert.Equal(1, GameController.GetBells(2));
		// On return bellcount is already 1 after 10 frames, and the bell placed out of reach at x
		// 40 is gone.
		Level("lvl2", () => Put<GetBell>("bell", new Vector3(40, 3.5f, 0)).bellid = 2);
		Frames(10);
		Assert.Equal(1, GameController.bellcount);
		Assert.Null(GameObject.Find("bell"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnAbilityOrbSetsItsFlagAndStartsItsDialogue()
	{
		GameController.ClearVal();
		Level("lvl2", () => Put<ABGet>("orb", new Vector3(4, 3, 0)).abil = "adjump");
		Hold("right", 60);
		Assert.Equal(1, GameController.adjump);
		// Right after this pickup diag is expected to be 20, and cont becomes 1 while the dialogue
		// is shown.
		Assert.Equal(20, GameController.diag);
		Assert.Null(GameObject.Find("orb"));
		Frames(2);
		Assert.Contains(Engine.labels, l => l.Contains("hippobility"));
		Assert.Equal(1, GameController.cont);
		// Two pages: each waits 80 frames, then a one-frame Jump press moves past it.
		for (int page = 0; page < 2; page++) { Frames(80); Hold("Jump", 1); }
		Frames(2);
		// After the last page, diag and cont both return to 0.
		Assert.Equal(0, GameController.diag);
		Assert.Equal(0, GameController.cont);
		Level("lvl2", () => Put<ABGet>("orb", new Vector3(40, 3, 0)).abil = "adjump");
		Frames(60);
		Assert.Null(GameObject.Find("orb"));
		Assert.Empty(Engine.errors);
	}

	/// <summary>A switch with its "up" and "down" models, as a level holds it.</summary>
	static SwitchHit Switch(Vector3 at, string flag, string msg)
	{
		var sw = Put<SwitchHit>("switch", at);
		// Both children get a Renderer so that the test can read which model is shown after the
		// hit.
		foreach (var part in new[] { "up", "down" })
		{
			var go = new GameObject(part);
			go.AddComponent<Renderer>();
			go.transform.parent = sw.transform;
		}
		sw.saveval = flag;
		sw.msg = msg;
		return sw;
	}

	[Fact]
	public void ASwitchLandedOnOpensItsGateOnReturn()
	{
		GameController.ClearVal();
		// The switch sits at y 2.25, low enough for the player to come down on top of it.
		Level("lvl2", () => Switch(new Vector3(4, 2.25f, 0), "gate1", "A gate opened somewhere!"));
		Input.buttons.Add("right");
		Frames(20);
		// Jump is held while right is still pressed, so the arc carries the player onto the switch
		// at x 4.
		Hold("Jump", 20);
		Input.buttons.Remove("right");
		// Polls hit for up to 60 frames, because the landing frame depends on the jump arc.
		for (int i = 0; i < 60 && GameObject.Find("switch").GetComponent<SwitchHit>().hit == 0; i++) Frames(1);
		var sw = GameObject.Find("switch").GetComponent<SwitchHit>();
		Assert.Equal(1, sw.hit);
		Frames(1);
		// One frame after the hit the player is moving upward off the switch, and the flag and
		// message are set.
		Assert.True(GameController.motor.isvel.y > 0);
		Assert.Equal(1, GameController.GetVal("gate1"));
		Assert.Contains("A gate opened somewhere!", Engine.labels);
		Frames(1);
		// A frame later the down model shows and the up model is hidden.
		Assert.True(sw.transform.FindChild("down").renderer.enabled);
		Assert.False(sw.transform.FindChild("up").renderer.enabled);
		Level("lvl2", () =>
		{
			// On return the switch gets an empty message; ghost watches gate2, which is never set,
			// so GetVal gives -1 for it.
			Switch(new Vector3(40, 2.25f, 0), "gate1", "");
			Put<ValCheck>("gate", new Vector3(5, 4, 0)).val1 = "gate1";
			Put<AppearOnVal>("ghost", new Vector3(8, 4, 0)).val = "gate2";
		});
		Frames(60);
		// The switch already shows pressed on return, because gate1 is saved as 1.
		Assert.True(GameObject.Find("switch").transform.FindChild("down").renderer.enabled);
		Assert.True(GameObject.Find("gate").transform.position.y > 9);
		// The ghost is kept at y -1000 because its flag is unset.
		Assert.Equal(-1000, GameObject.Find("ghost").transform.position.y);
		Assert.Empty(Engine.errors);
	}

	/// <summary>Enters lvl2 once, so that the level counts the bells, then enters it again with the test's own objects.</summary>
	static void Return(System.Action extra)
	{
		Level("lvl2");
		Frames(2);
		Level("lvl2", extra);
	}

	[Fact]
	public void ABellGateRisesForThePaidForBellsWhenThePlayerIsNear()
	{
		GameController.ClearVal();
		// Sets five level-1 slots, 10 to 14, so the recount on entering gives bellcount 5, exactly
		// minbells.
		for (int i = 0; i < 5; i++) GameController.bells[10 + i] = 1;
		// The gate at x 6 is close enough to the player's start to count as near.
		Return(() => Put<BCheck>("gate", new Vector3(6, 4, 0)).minbells = 5);
		Frames(60);
		Assert.Equal(5, GameController.bellcount);
		Assert.True(GameObject.Find("gate").transform.position.y > 9);
	}

	[Fact]
	public void APercentGateRisesForTheCompletionWhenThePlayerIsNear()
	{
		GameController.ClearVal();
		for (int i = 0; i < 20; i++) GameController.bells[10 + i] = 1;
		for (int i = 0; i < 60; i++) GameController.coins[20 + i] = 1;
		// With 20 bells and 60 coins set, per is expected to be 40, which meets minbells 40 and
		// lets the gate rise.
		Return(() => Put<PCheck>("gate", new Vector3(6, 4, 0)).minbells = 40);
		Frames(60);
		Assert.Equal(40, GameObject.Find("gate").GetComponent<PCheck>().per);
		Assert.True(GameObject.Find("gate").transform.position.y > 9);
	}

	[Fact]
	public void TheCameraFollowsThePlayerInsideTheLevelBounds()
	{
		GameController.ClearVal();
		Level("lvl3");
		Frames(30);
		// On entering lvl3 the camera sits at x 2, y 15.
		Assert.Equal(2, Cam.x, 3);
		Assert.Equal(15, Cam.y, 3);
		Hold("right", 120);
		Frames(60);
		// After the walk the camera's x matches the player's to one decimal place, while y stays
		// at 15 and z at -10.
		Assert.Equal(GameController.player.position.x, Cam.x, 1);
		Assert.True(Cam.x > 8);
		Assert.Equal(15, Cam.y, 3);
		Assert.Equal(-10, Cam.z);
		Assert.Empty(Engine.errors);
	}

	/// <summary>A camera zone or stop marker: the script on an object with the renderer that marks it in the editor.</summary>
	static T Marker<T>(Vector3 at) where T : Component
	{
		var go = new GameObject("marker");
		go.transform.position = at;
		// The renderer marks the zone in the editor; the test checks that it is hidden once the
		// scene runs.
		go.AddComponent<Renderer>();
		return go.AddComponent<T>();
	}

	[Fact]
	public void ALockZoneHoldsTheCameraOnItsCentreWhileThePlayerIsInside()
	{
		GameController.ClearVal();
		Level("lvl2", () => Marker<CamFix>(new Vector3(10, 6, 0)));
		Frames(60);
		// While the player is inside the zone, the camera holds the zone centre (10, 6) to one
		// decimal place.
		Assert.Equal(10, Cam.x, 1);
		Assert.Equal(6, Cam.y, 1);
		Assert.False(GameObject.Find("marker").renderer.enabled);
		Input.buttons.Add("right");
		// Walks until x 30, past the zone, after which the camera follows the player's x again.
		for (int i = 0; i < 600 && GameController.player.position.x < 30; i++) Frames(1);
		Input.buttons.Remove("right");
		Frames(60);
		Assert.Equal(GameController.player.position.x, Cam.x, 1);
		// CamFix2 sets the camera itself, after everything moved it; iny 0 locks x only.
		Level("lvl2", () => { var z = Marker<CamFix2>(new Vector3(10, 20, 0)); z.iny = 0; });
		Frames(1);
		Assert.Equal(10, Cam.x, 3);
		// A CamFix2 zone sets overstop to 2.
		Assert.Equal(2, GameController.overstop);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AStopMarkerKeepsTheCameraFromPassingItUnlessAZoneHoldsIt()
	{
		GameController.ClearVal();
		// right, up and down are set to 0; the marker's other settings keep their defaults.
		Level("lvl2", () => { var m = Marker<StopCam>(new Vector3(12, 3, 0)); m.right = 0; m.up = 0; m.down = 0; });
		Input.buttons.Add("right");
		for (int i = 0; i < 600 && GameController.player.position.x < 10; i++) Frames(1);
		Input.buttons.Remove("right");
		Frames(60);
		// The player walked past x 10, yet the camera stays at x -2 because of the marker at x 12.
		Assert.Equal(-2, Cam.x, 1);
		// A lock zone's overstop switches the markers off.
		Level("lvl2", () =>
		{
			var m = Marker<StopCam>(new Vector3(12, 3, 0)); m.right = 0; m.up = 0; m.down = 0;
			Marker<CamFix>(new Vector3(3, 3, 0));
		});
		Frames(60);
		// With the lock zone at x 3 present, the camera holds x 3 and the stop marker no longer
		// applies.
		Assert.Equal(3, Cam.x, 1);
	}

	[Fact]
	public void ShakeJittersTheViewAndTheChaseViewFollowsEvil()
	{
		GameController.ClearVal();
		Level("lvl2", () => Put<Renderer>("Evil", new Vector3(50, 8, 0)));
		Frames(30);
		// While shake is 1, the orthographic size varies from frame to frame; five samples must
		// give more than one value, each between 7.4 and 7.8.
		GameController.shake = 1;
		var sizes = new System.Collections.Generic.HashSet<float>();
		for (int i = 0; i < 5; i++) { Frames(1); sizes.Add(GameObject.Find("Main Camera").camera.orthographicSize); }
		Assert.True(sizes.Count > 1);
		Assert.All(sizes, z => Assert.InRange(z, 7.4f, 7.8f));
		// With Evil at (50, 8), the chase view puts the camera at x 71.5, Evil's y and the usual z
		// -10.
		GameController.customcam = 2;
		Frames(1);
		Assert.Equal(new Vector3(71.5f, 8, -10), Cam);
	}

	[Fact]
	public void ParallaxLayersAndCloudsMoveFromTheCamera()
	{
		GameController.ClearVal();
		// Captured in the callback so that the test can read them after the scene has run.
		Transform para1 = null, layer = null, cloud = null;
		Level("lvl2", () =>
		{
			para1 = new GameObject("para1").transform;
			var fol = GameObject.Find("Main Camera").GetComponent<CamFol>();
			fol.para1 = para1;
			// para1 is hooked onto the camera's CamFol with a y offset of 1.
			fol.p1yoff = 1;
			var p = Put<Parastat>("layer", Vector3.zero);
			p.sx = 4;
			p.xoff = 2;
			layer = p.transform;
			cloud = Put<Clouds>("cloud", new Vector3(0, 9, 0)).transform;
		});
		Hold("right", 120);
		Frames(30);
		// The layer moves at 1 / 1.3 of the camera; a camera x of 13 would put para1 at x 10.
		Assert.Equal(Cam.x / 1.3f, para1.position.x, 3);
		Assert.Equal(Cam.y / 1.3f + 1, para1.position.y, 3);
		// A Parastat with sx 4 and xoff 2 follows camera x / 4 + 2 and leaves y at 0.
		Assert.Equal(Cam.x / 4 + 2, layer.position.x, 3);
		Assert.Equal(0, layer.position.y);
		// Clouds drift from x 100 at 10 a second and start again at 100 below 60.
		Assert.Equal(75, cloud.position.x, 1);
		// 121 frames later the cloud has passed x 60 and started again from 100, so it ends
		// between 95 and 96.
		Frames(121);
		Assert.InRange(cloud.position.x, 95, 96);
	}

	[Fact]
	public void TheAspectCameraLetterboxesTallScreensAndPillarboxesWideOnes()
	{
		Level("lvl2", () => GameObject.Find("Main Camera").AddComponent<AspectCamera>());
		var cam = GameObject.Find("Main Camera").camera;
		// The finally block restores the 800 by 440 screen, so later tests see the usual size.
		try
		{
			Screen.width = 1024; Screen.height = 768;
			Frames(1);
			// A 1024 by 768 screen keeps 0.75 of its height, 576 pixels, which is 1024 / 576, a
			// 16:9 view; the bars split evenly, 0.125 above and below.
			Assert.Equal(0.125f, cam.rect.y, 4);
			Assert.Equal(0.75f, cam.rect.height, 4);
			Assert.Equal(1, cam.rect.width);
			Assert.Equal(576, cam.pixelHeight, 2);
			Screen.width = 2520; Screen.height = 1080;
			Frames(1);
			// A 2520 by 1080 screen keeps 1920 / 2520, about 0.762 of its width, a 16:9 view at
			// full height; each side bar is about 0.119.
			Assert.Equal(0.119f, cam.rect.x, 3);
			Assert.Equal(1920f / 2520, cam.rect.width, 4);
			Assert.Equal(0, cam.rect.y);
			Assert.Equal(1, cam.rect.height);
			Assert.Equal(1080, cam.pixelHeight, 2);
		}
		finally { Screen.width = 800; Screen.height = 440; }
	}

	[Fact]
	public void FarObjectsAreSwitchedOffAndNearOnesOn()
	{
		GameController.ClearVal();
		GameObject near = null, far = null;
		Level("lvl2", () =>
		{
			var d = Put<DeactFar>("deact", Vector3.zero);
			near = new GameObject("near");
			near.transform.position = new Vector3(20, 3, 0);
			far = new GameObject("far");
			far.transform.position = new Vector3(30, 3, 0);
			d.t1 = near.transform;
			// The object at x 20 goes to t1 and the one at x 30 to t2. After one frame the far one
			// is off; once the player passes x 6, both are on.
			d.t2 = far.transform;
		});
		Frames(1);
		Assert.True(near.active);
		Assert.False(far.active);
		Input.buttons.Add("right");
		for (int i = 0; i < 600 && GameController.player.position.x < 6; i++) Frames(1);
		Input.buttons.Remove("right");
		Assert.True(far.active);
		Assert.True(near.active);
	}

	[Fact]
	public void HeartAndGlideOrbsSetTheirFlagAndEndTheirDialogueAtOnce()
	{
		GameController.ClearVal();
		Level("lvl2", () =>
		{
			Put<ABGet>("heart", new Vector3(3, 3, 0)).abil = "hp1";
			Put<ABGet>("glide", new Vector3(6, 3, 0)).abil = "aglide";
		});
		Input.buttons.Add("right");
		// Walks until the heart orb is gone, then waits two frames for its effect.
		for (int i = 0; i < 300 && GameObject.Find("heart"); i++) Frames(1);
		Frames(2);
		// The heart raises HpMax from 2 to 3 and fills HpSlot1. Its dialogue has already ended,
		// with no paging needed, unlike the adjump orb.
		Assert.Equal(3, GameController.HpMax);
		Assert.Equal(1, GameController.HpSlot1);
		Assert.Equal(0, GameController.diag);
		Assert.Equal(0, GameController.cont);
		// Right stays held so that the player goes on to the glide orb at x 6.
		for (int i = 0; i < 300 && GameObject.Find("glide"); i++) Frames(1);
		Input.buttons.Remove("right");
		Frames(2);
		Assert.Equal(1, GameController.aglide);
		Assert.Equal(0, GameController.cont);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void OwnedOrbsAreGoneOnReturnAndOthersStay()
	{
		GameController.ClearVal();
		GameController.HpSlot2 = 1;
		GameController.abash = 1;
		Level("lvl2", () =>
		{
			// Every orb sits far from the player. hp2 and abash are already owned and are removed
			// on entry; aglide is not owned and stays.
			Put<ABGet>("hp2", new Vector3(40, 3, 0)).abil = "hp2";
			Put<ABGet>("abash", new Vector3(44, 3, 0)).abil = "abash";
			Put<ABGet>("aglide", new Vector3(48, 3, 0)).abil = "aglide";
		});
		Frames(80);
		Assert.Null(GameObject.Find("hp2"));
		Assert.Null(GameObject.Find("abash"));
		Assert.NotNull(GameObject.Find("aglide"));
		// Removing an owned orb grants nothing, so HpMax stays 2.
		Assert.Equal(2, GameController.HpMax);
	}

	[Fact]
	public void AFlagGateNeedsAllItsFlagsAndThePlayerNear()
	{
		GameController.ClearVal();
		GameController.SetVal("gate1", 1);
		GameController.SetVal("seen", 1);
		Level("lvl2", () =>
		{
			var two = Put<ValCheck>("two", new Vector3(5, 4, 0));
			two.val1 = "gate1";
			two.val2 = "gate2";
			Put<ValCheck>("far", new Vector3(20, 4, 0)).val1 = "gate1";
			Put<AppearOnVal>("shown", new Vector3(8, 4, 0)).val = "seen";
		});
		Frames(60);
		// "two" also needs gate2, which is unset, so it stays at its placed y of 4.
		Assert.Equal(4, GameObject.Find("two").transform.position.y, 3);
		// "far" has its flag set but sits at x 20, away from the player, so it also stays at 4.
		Assert.Equal(4, GameObject.Find("far").transform.position.y, 3);
		// With "seen" set, the object stays at its placed y instead of being moved away.
		Assert.Equal(4, GameObject.Find("shown").transform.position.y);
	}

	[Fact]
	public void ABellGateStaysShutForSpentBellsAndForAFarPlayer()
	{
		GameController.ClearVal();
		for (int i = 0; i < 6; i++) GameController.bells[10 + i] = 1;
		// Six bells with two paid: the gate with minbells 5 stays shut, and the one with minbells
		// 4 opens only once the player is near.
		GameController.bellpaid = 2;
		Return(() =>
		{
			Put<BCheck>("paid", new Vector3(6, 4, 0)).minbells = 5;
			Put<BCheck>("far", new Vector3(9, 4, 0)).minbells = 4;
			Put<PCheck>("percent", new Vector3(6, 4, 0)).minbells = 8;
		});
		Frames(60);
		Assert.Equal(4, GameObject.Find("paid").transform.position.y, 3);
		Assert.Equal(4, GameObject.Find("far").transform.position.y, 3);
		// Six bells and no coins give per 6, below minbells 8, so the percent gate stays shut.
		Assert.Equal(6, GameObject.Find("percent").GetComponent<PCheck>().per);
		Assert.Equal(4, GameObject.Find("percent").transform.position.y, 3);
		// Walking right for 30 frames brings the player near the gate at x 9.
		Hold("right", 30);
		Frames(30);
		Assert.True(GameObject.Find("far").transform.position.y > 9);
	}
}
