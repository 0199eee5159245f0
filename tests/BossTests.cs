// The four boss fights, each in a level scene built by the start with the boss placed as its level
// places it, the player walking in and fighting through Control.cs; then the rules the fights rest on.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BossTests : Play
{
	// ---- scene pieces, with the inspector values a level gives them ----

	/// <summary>The boss's child model with its Animation and its mesh child (the one that blinks).</summary>
	static void Model(GameObject boss, string model, string mesh)
	{
		var m = new GameObject(model);
		m.transform.parent = boss.transform;
		m.transform.localPosition = Vector3.zero;
		m.AddComponent<Animation>();
		new GameObject(mesh).AddComponent<Renderer>().transform.parent = m.transform;
	}

	static GameObject Child(GameObject parent, string name, Vector3 at)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = at;
		return go;
	}

	static GameObject BombPrefab()
	{
		var b = Engine.Prefab("Bomb");
		b.tag = "Bomb";
		b.AddComponent<CharacterController>();
		b.AddComponent<CharacterMotor>();
		Child(b, "Flame", Vector3.zero).AddComponent<Renderer>();
		b.AddComponent<Bomb>();
		return b;
	}

	static Transform Prefab<T>(string name) where T : Component
	{
		var s = Engine.Prefab(name);
		s.AddComponent<T>();
		return s.transform;
	}

	/// <summary>lvl3b's elephant: body collider, "HCube"/"HCube2" on it, "Blockme" under the entrance, the exit wall.</summary>
	static EleBoss Ele()
	{
		GameObject.Find("Player").transform.position = new Vector3(16, 3, 0);
		var go = new GameObject("EleBoss");
		go.transform.position = new Vector3(30, 2, 0);
		var box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 2, 0);
		box.size = new Vector3(2, 4, 2);
		Model(go, "elof", "Bone01");
		Child(go, "HCube", new Vector3(0, 2, 0));
		Child(go, "HCube2", new Vector3(0, 1.5f, 0));
		Box("Blockme", new Vector3(14, -20, 0), new Vector3(2, 20, 4));
		var boss = go.AddComponent<EleBoss>();
		boss.wall = Box("Wall", new Vector3(38, 11, 0), new Vector3(2, 20, 4)).transform;
		boss.gy = 2;
		boss.el = 21;
		boss.er = 35;
		return boss;
	}

	/// <summary>lvl6's robot, hovering over its arena, with its bomb prefab.</summary>
	static BotBoss Bot()
	{
		GameObject.Find("Player").transform.position = new Vector3(286, 3, 0);
		var go = new GameObject("BotBoss");
		go.transform.position = new Vector3(305, 8, 0);
		Model(go, "beep", "Bone01");
		Box("Blockme", new Vector3(284, -20, 0), new Vector3(2, 6, 4));
		var boss = go.AddComponent<BotBoss>();
		boss.wall = Box("Wall", new Vector3(318, 11, 0), new Vector3(2, 20, 4)).transform;
		boss.bomb = BombPrefab().transform;
		boss.gy = 3;
		boss.yb = 12;
		boss.el = 292;
		boss.er = 314;
		return boss;
	}

	/// <summary>lvl9f's wall of blob ("Evil") with its eye and mouth, the hand, the kitty and bombs on the way.</summary>
	static SecBoss Sec(params float[] bombs)
	{
		GameObject.Find("Player").transform.position = new Vector3(244, 3, 0);
		new GameObject("kitty").AddComponent<Animation>().transform.position = new Vector3(256, 9, 0);
		var go = new GameObject("Evil");
		go.transform.position = new Vector3(215, 6, 0);
		go.AddComponent<Renderer>();
		Child(go, "Mouth", new Vector3(9, 2, 0)).AddComponent<Renderer>();
		Child(go, "Eye", new Vector3(8, 7, 0)).AddComponent<Renderer>();
		Box("Hand", new Vector3(210, 3, 0), new Vector3(3, 3, 4)).AddComponent<CubeHurt>();
		var prefab = BombPrefab();
		foreach (float x in bombs) UnityEngine.Object.Instantiate(prefab, new Vector3(x, 3, 0), Quaternion.identity);
		var boss = go.AddComponent<SecBoss>();
		boss.shot1 = Prefab<Shoot>("Shot1");
		boss.shot2 = Prefab<Shoot>("Shot2");
		return boss;
	}

	/// <summary>lvl9d's last boss: "dad" on it with "Hurt" above, "HC1"/"HC2" for contact, "Block" under the entrance, "Block2" at the exit.</summary>
	static LastBoss Last()
	{
		GameObject.Find("Player").transform.position = new Vector3(77, 3, 0);
		var go = new GameObject("LastBoss");
		go.transform.position = new Vector3(108, 12, 0);
		Model(go, "dad", "Sphere01");
		Child(go, "Cylinder01", new Vector3(0, -1, 0));
		Child(go, "Hurt", new Vector3(0, 3.5f, 0));
		Child(go, "HC1", new Vector3(0, 2, 0));
		Child(go, "HC2", new Vector3(0, -4, 0));
		Box("Block", new Vector3(74, -20, 0), new Vector3(2, 10, 4));
		Box("Block2", new Vector3(136, 6, 0), new Vector3(2, 10, 4));
		var boss = go.AddComponent<LastBoss>();
		boss.shot1 = Prefab<Shoot>("Shot1");
		boss.shot2 = Prefab<FallBye>("Shot2");
		boss.bomb = BombPrefab().transform;
		boss.el = 76;
		boss.er = 120;
		return boss;
	}

	/// <summary>Turns the dialogue's pages: each waits for dtimer to run down, then Jump.</summary>
	static void Pages(int n)
	{
		for (int i = 0; i < n; i++) { Frames(110); Hold("Jump", 1); }
		Frames(2);
	}

	/// <summary>Steps frames holding the buttons that act picks each frame, until done or max frames.</summary>
	static void Drive(int max, Func<bool> done, Action<HashSet<string>> act)
	{
		for (int i = 0; i < max && !done(); i++)
		{
			Input.buttons.Clear();
			act(Input.buttons);
			Frames(1);
		}
		Input.buttons.Clear();
	}

	static string Toward(float dx) => dx > 0 ? "right" : "left";

	/// <summary>A spin through Control; the boss, newer than the player, sees it in the next frame.</summary>
	static void Spin()
	{
		Hold("Fire2", 1);
		Frames(1);
	}

	static void NewGame(int hearts)
	{
		GameController.ClearVal();
		GameController.abash = 1;
		GameController.adjump = 1;
		GameController.hpis = GameController.HpMax = hearts;
	}

	// ---- the fights ----

	[Fact]
	public void Boss1ElephantIsBeatenBySpinsAndStaysGone()
	{
		NewGame(2);
		EleBoss boss = null;
		Level("lvl3b", () => boss = Ele());
		Hold("right", 80);
		Assert.Equal(1, GameController.GetVal("boss1"));
		Assert.Equal(60, GameController.diag);
		Assert.Equal(4, GameController.BossHp);
		Pages(7);
		Assert.Equal(2, GameController.GetVal("boss1"));
		Assert.Equal(4, GameController.mwish);
		Assert.Equal(11, GameObject.Find("Blockme").transform.position.y);
		var hit = GameObject.Find("HCube2").transform;
		// Spin while a swipe winds up (hits count within 4.6 then), keep clear otherwise.
		Drive(3000, () => !boss, b =>
		{
			float dx = hit.position.x - GameController.player.position.x, d = Math.Abs(dx);
			bool windup = (boss.cmov == 1 || boss.cmov == 2) && boss.ai1 < 16;
			float far = windup ? 4.3f : boss.cmov == 0 ? 5 : 99, near = windup ? 0 : boss.cmov == 0 ? 4 : 5.5f;
			if (windup && d <= far && GameController.cmov == 0) b.Add("Fire2");
			else if (d > far) b.Add(Toward(dx));
			else if (d < near) b.Add(Toward(-dx));
		});
		Assert.Empty(Engine.errors);
		Assert.Equal("lvl3b", Application.loadedLevelName);
		Assert.False(boss);
		Assert.False(GameObject.Find("Wall"));
		Assert.Equal(3, GameController.GetVal("boss1"));
		Assert.Equal(6, GameController.mwish);
		Level("lvl3b", () => boss = Ele());
		Frames(40);
		Assert.False(boss);
		Assert.Equal(0, GameController.BossHp);
	}

	[Fact]
	public void Boss2RobotIsBeatenByPoundsAfterItsSlams()
	{
		NewGame(4);
		BotBoss boss = null;
		Level("lvl6", () => boss = Bot());
		Hold("right", 80);
		Assert.Equal(1, GameController.GetVal("boss2"));
		Assert.Equal(4, GameController.BossHp);
		Pages(3);
		Assert.Equal(2, GameController.GetVal("boss2"));
		Assert.Equal(4, GameController.mwish);
		Assert.Equal(5, GameObject.Find("Blockme").transform.position.y);
		var motor = GameController.motor;
		bool bombs = false;
		// Follow it; when a slam has brought it down, jump over it and pound; keep to the corner while it spins or bombs.
		Drive(7000, () => !boss, b =>
		{
			var p = GameController.player.position;
			float dx = boss.transform.position.x - p.x, d = Math.Abs(dx), by = boss.transform.position.y;
			float target = boss.cmov == 0 || boss.cmov == 1 ? boss.transform.position.x - 3.2f : 287.5f;
			bombs |= GameObject.Find("Bomb(Clone)");
			if (GameController.cmov == 2) return;
			if (!motor.grounded)
			{
				b.Add("Jump");
				if (d > 0.5f) b.Add(Toward(dx));
				if (d < 1.2f && p.y > by + 4.3f) b.Add("down");
			}
			else if (boss.cmov == 1 && by < 4.5f && d >= 2.6f && d < 3.8f) { b.Add("Jump"); b.Add(Toward(dx)); }
			else if (Math.Abs(target - p.x) > 0.3f) b.Add(Toward(target - p.x));
		});
		Assert.Empty(Engine.errors);
		Assert.Equal("lvl6", Application.loadedLevelName);
		Assert.True(bombs);
		Assert.False(boss);
		Assert.False(GameObject.Find("Wall"));
		Assert.Equal(3, GameController.GetVal("boss2"));
		Assert.Equal(7, GameController.mwish);
	}

	[Fact]
	public void Boss3LastBossIsBeatenByPoundsOnItsHurtPoint()
	{
		NewGame(4);
		LastBoss boss = null;
		Level("lvl9d", () => boss = Last());
		// The level clears boss3 through its first second, so the flag holds once that is past.
		Hold("right", 70);
		Assert.Equal(1, GameController.GetVal("boss3"));
		Assert.Equal(6, GameController.BossHp);
		Pages(7);
		Assert.Equal(2, GameController.GetVal("boss3"));
		Assert.Equal(6, GameObject.Find("Block").transform.position.y);
		var motor = GameController.motor;
		var hurt = GameObject.Find("Hurt").transform;
		var seen = new HashSet<string>();
		// Pound it where it comes down (dives, bounces); keep clear of its contact points, its spray and its sweep.
		Drive(20000, () => !boss, b =>
		{
			var p = GameController.player.position;
			float dx = hurt.position.x - p.x, d = Math.Abs(dx), hy = hurt.position.y;
			bool low = hy < 8.5f && boss.hitblink <= 0 && GameController.BossHp > 0 && boss.cmov != 3;
			if (boss.transform.position.y < 4.5f) seen.Add("low" + boss.cmov);
			foreach (var shot in new[] { "Shot1(Clone)", "Shot2(Clone)" }) if (GameObject.Find(shot)) seen.Add(shot);
			if (GameController.cmov == 2) return;
			if (!motor.grounded)
			{
				if (boss.hitblink > 0) { b.Add(Toward(-dx)); return; }
				b.Add("Jump");
				if (d > 0.3f) b.Add(Toward(dx));
				if (d < 1.8f && p.y > hy + 1.1f && p.y < hy + 3.1f) b.Add("down");
			}
			else if (boss.cmov == 1 && boss.ai1 > 38 && hy > 8.5f) b.Add(Toward(-dx));
			else if (low && d >= 4.6f && d < 5.2f && Math.Abs(boss.mspeed) < 3) { b.Add("Jump"); b.Add(Toward(dx)); }
			else if (low) b.Add(Toward(d < 4.6f ? -dx : dx));
			else
			{
				float side = Math.Sign(-dx), home = Math.Clamp(hurt.position.x + side * 7, 77, 133);
				if (boss.cmov == 5 || boss.cmov == 3) home = boss.cmov == 5 ? 127 : p.x < 98 ? 82 : 114;
				if (Math.Abs(home - hurt.position.x) < 6 && boss.transform.position.y > 13) home = hurt.position.x - side * 7;
				if (Math.Abs(home - p.x) > 0.5f) b.Add(Toward(home - p.x));
			}
		});
		Assert.Empty(Engine.errors);
		Assert.Equal("lvl9d", Application.loadedLevelName);
		Assert.Superset(new HashSet<string> { "low1", "low4", "Shot1(Clone)", "Shot2(Clone)" }, seen);
		Assert.False(boss);
		Assert.False(GameObject.Find("Block2"));
		Assert.Contains("Victory", GameController.dtext);
	}

	[Fact]
	public void Boss4WallOfBlobIsBeatenByBombBlastsAndEndsTheGame()
	{
		NewGame(4);
		SecBoss boss = null;
		Level("lvl9f", () => boss = Sec(245, 255, 265, 275, 285, 295));
		Hold("right", 80);
		Assert.Equal(1, GameController.GetVal("boss4"));
		Assert.Equal(2, GameController.customcam);
		Assert.Equal(5, GameController.BossHp);
		Frames(1);
		Assert.Equal(boss.transform.position.x + 21.5f, GameController.MainCamera.position.x, 2);
		Pages(7);
		Assert.Equal(2, GameController.GetVal("boss4"));
		float start = boss.transform.position.x;
		// Kick each bomb with a spin while it lies far enough ahead of the wall, then stand clear of its blast.
		Drive(3000, () => GameController.BossHp <= 0, b =>
		{
			var p = GameController.player.position;
			float w = boss.transform.position.x;
			Bomb next = null, lit = null;
			foreach (var go in GameObject.FindGameObjectsWithTag("Bomb"))
			{
				var bomb = go.GetComponent<Bomb>();
				float bx = go.transform.position.x;
				if (bomb.explode == 0 && bx < w + 28 && bx > w + 20) next = bomb;
				if (bomb.explode > 0 && Math.Abs(bx - p.x) < 4.4f) lit = bomb;
			}
			float target = lit ? lit.transform.position.x + 4.5f : next ? next.transform.position.x - 1.5f : w + 16;
			if (!lit && next && Math.Abs(target - p.x) < 0.6f && GameController.cmov == 0) b.Add("Fire2");
			else if (Math.Abs(target - p.x) > 0.3f) b.Add(Toward(target - p.x));
		});
		Assert.Equal(0, GameController.BossHp);
		Assert.True(boss.transform.position.x > start + 20);
		Frames(1200);
		Assert.Empty(Engine.errors);
		Assert.Equal("end2", Application.loadedLevelName);
	}

	// ---- the rules the fights rest on ----

	[Fact]
	public void ElephantSpinHitCountsWithinReachThenItIsStunnedAndImmune()
	{
		NewGame(2);
		EleBoss boss = null;
		Level("lvl3b", () => boss = Ele());
		GameController.SetVal("boss1", 2);
		GameController.BossHp = 4;
		var hit = GameObject.Find("HCube2").transform;
		Frames(1);
		// Winding up a swipe, a spin counts from 4.6 away: one hit point, then the stun.
		boss.cmov = 1;
		boss.ai1 = 2;
		boss.mspeed = 0;
		GameController.player.position = new Vector3(hit.position.x - 4.4f, 3, 0);
		Spin();
		Assert.Equal(3, GameController.BossHp);
		Assert.Equal(-1, boss.cmov);
		Frames(10);
		Assert.Equal(3, GameController.BossHp);
		// Idle, 3 away is out of its 2.5 reach.
		Frames(60);
		Assert.Equal(0, boss.cmov);
		boss.ai1 = 0;
		boss.dir = 1;
		GameController.player.position = new Vector3(hit.position.x - 3, 3, 0);
		GameController.dir = 0;
		Spin();
		Assert.Equal(3, GameController.BossHp);
	}

	[Fact]
	public void RobotTakesPoundsOnlyAndBlinksImmuneAfterEach()
	{
		NewGame(4);
		BotBoss boss = null;
		Level("lvl6", () => boss = Bot());
		GameController.SetVal("boss2", 2);
		GameController.BossHp = 4;
		Frames(1);
		var at = boss.transform.position;
		// A spin into it does no harm: it starts spinning instead.
		GameController.player.position = at + new Vector3(-3.4f, 0, 0);
		Spin();
		Assert.Equal(4, GameController.BossHp);
		Assert.Equal(2, boss.cmov);
		Frames(40);
		// A pound above it counts once; while it blinks another pound does not.
		void Pound()
		{
			GameController.player.position = boss.transform.position + new Vector3(0, 3, 0);
			GameController.motor.grounded = false;
			Hold("down", 1);
			Frames(1);
		}
		Pound();
		Assert.Equal(3, GameController.BossHp);
		Assert.Equal(-1, boss.cmov);
		Assert.True(boss.hitblink > 0);
		var mesh = boss.anio.renderer;
		bool hidden = false;
		for (int i = 0; i < 30; i++) { Frames(1); hidden |= !mesh.enabled; }
		Assert.True(hidden);
		Pound();
		Assert.Equal(3, GameController.BossHp);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LastBossShrugsOffSpinsAndCountsFallingPoundsOnItsHurtPoint()
	{
		NewGame(4);
		LastBoss boss = null;
		Level("lvl9d", () => boss = Last());
		Frames(70);
		GameController.SetVal("boss3", 2);
		GameController.BossHp = 6;
		var hurt = GameObject.Find("Hurt").transform;
		GameController.player.position = hurt.position + new Vector3(-2, 0, 0);
		Spin();
		Assert.Equal(6, GameController.BossHp);
		Assert.Contains("Doesn't hurt", GameController.dtext);
		GameController.player.position = new Vector3(60, 3, 0);
		Frames(60);
		// A pound rising through its box does not count; falling in it, a frame later, it does.
		GameController.player.position = hurt.position + new Vector3(0, 2, 0);
		GameController.motor.grounded = false;
		Hold("down", 1);
		GameController.motor.djump = 5;
		Frames(1);
		Assert.Equal(2, GameController.cmov);
		Assert.True(GameController.motor.isvel.y > 0);
		Assert.Equal(6, GameController.BossHp);
		Frames(1);
		Assert.True(GameController.motor.isvel.y < 0);
		Assert.Equal(5, GameController.BossHp);
		Assert.Equal(-1, boss.cmov);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LastBossBouncesAPlayerFallingOnItsTopAgainOnceItsCooldownIsOver()
	{
		NewGame(4);
		Level("lvl9d", () => Last());
		Frames(70);
		GameController.SetVal("boss3", 2);
		GameController.BossHp = 6;
		var hurt = GameObject.Find("Hurt").transform;
		for (int i = 0; i < 2; i++)
		{
			GameController.player.position = hurt.position + new Vector3(0, 1.5f, 0);
			GameController.motor.grounded = false;
			Frames(1);
			Assert.Equal(15, GameController.motor.djump);
			GameController.player.position = new Vector3(80, 3, 0);
			Frames(60);
		}
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void BlobTakesOnlyBlastsAheadOfItWithACooldown()
	{
		NewGame(4);
		SecBoss boss = null;
		Level("lvl9f", () => boss = Sec());
		Frames(40);
		GameController.SetVal("boss4", 2);
		GameController.BossHp = 5;
		float x = boss.transform.position.x;
		void Blast(float ahead)
		{
			GameController.explode = 5;
			GameController.epos = new Vector2(boss.transform.position.x + ahead, 3);
			GameController.edist = 3.5f;
			Frames(1);
		}
		Blast(14);
		Assert.Equal(5, GameController.BossHp);
		Blast(17);
		Assert.Equal(4, GameController.BossHp);
		Blast(17);
		Assert.Equal(4, GameController.BossHp);
		Frames(90);
		Blast(17);
		Assert.Equal(3, GameController.BossHp);
		Assert.True(boss.transform.position.x > x);
	}

	[Fact]
	public void FlagsRemoveBeatenBossesAndTheLastLevelsResetTheirFights()
	{
		NewGame(2);
		GameController.SetVal("boss1", 3);
		GameController.SetVal("boss2", 3);
		EleBoss ele = null;
		Level("lvl3b", () => ele = Ele());
		Frames(10);
		Assert.False(ele);
		BotBoss bot = null;
		Level("lvl6", () => bot = Bot());
		Frames(10);
		Assert.False(bot);
		// A fight left half way (flag 1 or 2) starts again on entering its level.
		GameController.SetVal("boss3", 2);
		GameController.SetVal("boss4", 1);
		Level("lvl9d", () => Last());
		Frames(10);
		Assert.Equal(0, GameController.GetVal("boss3"));
		Assert.Equal(0, GameController.GetVal("boss4"));
		GameController.SetVal("boss4", 1);
		Level("lvl9f", () => Sec());
		GameController.player.position = new Vector3(251, 3, 0);
		Frames(20);
		Assert.Equal(0, GameController.GetVal("boss4"));
		Assert.Equal(0, GameController.diag);
		Frames(20);
		Assert.Equal(1, GameController.GetVal("boss4"));
		Assert.Equal(130, GameController.diag);
	}
}
