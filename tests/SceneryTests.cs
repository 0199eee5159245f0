// The level scenery: breakable blocks, moving platforms, platforms that answer the player, collapses.
using System;
using UnityEngine;
using Xunit;
using M = GameController;

public class SceneryTests : Play
{
	/// <summary>A level with the job's objects, the player standing or dropping at the given point.</summary>
	static void Scene(Vector3 player, Action extra)
	{
		M.ClearVal();
		Level("lvl2", () => { GameObject.Find("Player").transform.position = player; extra(); });
		Frames(20);
	}

	static GameObject Solid(string name, Vector3 at, Vector3 size, int layer = 11)
	{
		var go = Box(name, at, size);
		go.layer = layer;
		return go;
	}

	static Breakme1 Block(Vector3 at, int justbomb = 0)
	{
		var debris = Engine.Prefab("Debris");
		debris.AddComponent<Debris>();
		debris.tag = "Debris";
		var b = Solid("Block", at, Vector3.one).AddComponent<Breakme1>();
		b.debris = debris.transform;
		b.justbomb = justbomb;
		return b;
	}

	static int Debris => GameObject.FindGameObjectsWithTag("Debris").Length;

	static void Spin() { Hold("Fire2", 2); Frames(10); }

	/// <summary>Jump, then press down in mid-air: the ground pound, up to the frame after it ends.</summary>
	static void Pound()
	{
		M.abash = 1;
		Hold("Jump", 5);
		Frames(10);
		Hold("down", 3);
		for (int i = 0; i < 60 && M.cmov == 2; i++) Frames(1);
		Frames(1);
	}

	[Fact]
	public void ASpinOrAPoundBreaksABlockIntoFourFallingPiecesAndBouncesThePlayer()
	{
		Breakme1 block = null;
		Scene(new Vector3(0, 3, 0), () => block = Block(new Vector3(2, 2.5f, 0)));
		Spin();
		Assert.False(block);
		Assert.Equal(4, Debris);
		Assert.True(M.player.position.x < -0.5f);
		var piece = GameObject.FindGameObjectsWithTag("Debris")[0].transform;
		Frames(20);
		Assert.True(piece.position.y > 2.5f);
		Frames(40);
		Assert.True(piece.position.y < 2.5f);
		Frames(30);
		Assert.Equal(0, Debris);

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
			block = Block(new Vector3(3, 2.5f, 0), 1);
			var bomb = Box("Bomb", new Vector3(1.5f, 3, 0), Vector3.one);
			bomb.AddComponent<CharacterController>();
			bomb.AddComponent<CharacterMotor>();
			new GameObject("Flame").AddComponent<Renderer>().transform.parent = bomb.transform;
			bomb.AddComponent<Bomb>();
		});
		Spin();
		Assert.True(block);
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
		Scene(new Vector3(0, 5, 0), () => { stake = Solid("Stake", new Vector3(0, 3, 0), new Vector3(1, 2, 1)).AddComponent<BashDown>(); stake.down = 1; });
		Pound();
		Assert.Equal(2, stake.transform.position.y, 3);
		Assert.True(M.motor.isvel.y > 10);
		Frames(60);
		Pound();
		Assert.Equal(1, stake.transform.position.y, 3);
		Frames(60);
		Pound();
		Assert.Equal(1, stake.transform.position.y, 3);
		Assert.Equal(0, stake.times);
		Assert.True(M.motor.isvel.y < 10);
		Assert.Empty(Engine.errors);
	}
}
