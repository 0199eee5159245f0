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
		Assert.Equal(4, GameController.BossHpMax);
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
		Assert.Equal(0, GameController.BossHpMax);
	}

	[Fact]
	public void Boss2RobotIsBeatenByPoundsAfterItsSlams()
	{
		NewGame(4);
		BotBoss boss = null;
		Level("lvl6", () => boss = Bot());
		Hold("right", 80);
		Assert.Equal(1, GameController.GetVal("boss2"));
		Assert.Equal(4, GameController.BossHpMax);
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
	public void Boss4WallOfBlobIsBeatenByBombBlastsAndEndsTheGame()
	{
		NewGame(4);
		SecBoss boss = null;
		Level("lvl9f", () => boss = Sec(245, 255, 265, 275, 285, 295));
		Hold("right", 80);
		Assert.Equal(1, GameController.GetVal("boss4"));
		Assert.Equal(2, GameController.customcam);
		Assert.Equal(5, GameController.BossHpMax);
		Frames(1);
		Assert.Equal(boss.transform.position.x + 21.5f, GameController.MainCamera.position.x, 2);
		Pages(7);
		Assert.Equal(2, GameController.GetVal("boss4"));
		float start = boss.transform.position.x;
		// Kick each bomb with a spin while it lies far enough ahead of the wall, then stand clear of its blast.
		Drive(3000, () => GameController.BossHpMax <= 0, b =>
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
		Assert.Equal(0, GameController.BossHpMax);
		Assert.True(boss.transform.position.x > start + 20);
		Frames(1200);
		Assert.Empty(Engine.errors);
		Assert.Equal("end2", Application.loadedLevelName);
	}
}
