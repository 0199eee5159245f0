/*
 * Drives the game's flow between its menu, map, level and ending scenes. It covers menu choices,
 * map travel and unlocking, level entries and exits, saving and loading through PlayerPrefs, doors
 * and keys, pause, NPC dialogue and shops, the HUD, music and touch input. Tests set
 * GameController's shared static fields before a scene starts and read them back afterwards.
 * ClearVal at the top of most tests keeps earlier progress out. Door, Key and Npc build
 * interactive objects, and Pages pages through dialogue by pressing Jump.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTests : Play
{
	static void Menu()
	{
		Engine.Start("menu");
		Frames(40);
	}

	static Vector3 Pos => GameController.player.position;

	[Fact]
	public void NewGameFromTheMenuClearsProgressAndOpensTheMap()
	{
		// Nonzero values are set first, so New Game's reset to HpMax 2 and money 0 is visible.
		GameController.HpMax = 5;
		GameController.money = 9;
		Menu();
		Assert.Contains("New Game", Engine.labels);
		Assert.Contains("Load Game", Engine.labels);
		Assert.Contains("Quit", Engine.labels);
		Hold("Jump", 1);
		Frames(90);
		Assert.Equal("map", Application.loadedLevelName);
		Assert.Equal(2, GameController.HpMax);
		Assert.Equal(0, GameController.money);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheMenuCursorWrapsAndSkipsLoadGameWithoutASave()
	{
		Menu();
		Hold("down", 1);
		Frames(2);
		Hold("Jump", 1);
		Frames(90);
		// After down and Jump, the menu is still loaded and the game has not quit.
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.False(Engine.quit);
		Hold("up", 1);
		Frames(2);
		Hold("up", 1);
		Frames(2);
		// Two ups then leave the cursor at keyb 2, and Jump there sets Engine.quit.
		Assert.Equal(2, GameObject.Find("Menu").GetComponent<Menu>().keyb);
		Hold("Jump", 1);
		Frames(90);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AClickOnNewGameChoosesIt()
	{
		Menu();
		// Mouse y counts from the bottom of the screen, so Screen.height - 250 is 250 down from
		// the top, where the click lands on New Game.
		Input.mousePosition = new Vector3(400, Screen.height - 250, 0);
		Input.mouse = true;
		Input.buttons.Add("Fire1");
		Frames(1);
		Input.buttons.Clear();
		Frames(90);
		Assert.Equal("map", Application.loadedLevelName);
	}

	[Fact]
	public void TheMapWalksToAnUnlockedMarkerAndEntersItsLevel()
	{
		GameController.ClearVal();
		Engine.Start("map");
		Frames(60);
		// From ClearVal, the map unlocks level 1 (LevelCleared1 = 1) and places the player on
		// marker 1 at (0,3).
		Assert.Equal(1, GameController.LevelCleared1);
		Assert.Equal(new Vector3(0, 3, 0), Pos);
		Assert.Contains("Herb's Hills\nBells: 0/5 Coins: 0/6 Overall: 0%", Engine.labels);
		Hold("right", 5);
		Frames(60);
		// Right moves nothing while level 2 is still locked.
		Assert.Equal(new Vector3(0, 3, 0), Pos);
		GameController.LevelCleared2 = 1;
		GameController.bells[21] = 1;
		// With bells[21] set and bellcount at -1, the label after the walk reads Bells: 1/6.
		GameController.bellcount = -1;
		Hold("right", 5);
		Frames(200);
		// The player reaches the marker at x 4 and FromLevel becomes 2.
		Assert.Equal(4, Pos.x, 2);
		Assert.Equal(2, GameController.FromLevel);
		Assert.Contains("La La Walkway\nBells: 1/6 Coins: 0/16 Overall: 0%", Engine.labels);
		Hold("Jump", 1);
		Frames(30);
		Assert.Equal("lvl2", Application.loadedLevelName);
	}

	[Fact]
	public void TheMapSavesItselfOnceTheFirstLevelIsCleared()
	{
		GameController.ClearVal();
		GameController.LevelCleared1 = 2;
		Engine.Start("map");
		Frames(30);
		// No marker remembered yet: the player stands on marker 1.
		Assert.Equal(new Vector3(0, 3, 0), Pos);
		Assert.Equal(1, PlayerPrefs.GetInt("saved"));
		Assert.Equal("map", PlayerPrefs.GetString("lvl"));
		// A LevelCleared1 of 2 makes the map write saved = 1 and lvl = "map" and show the disk
		// icon.
		Assert.True(GameObject.Find("disk").renderer.enabled);
	}

	[Fact]
	public void OnlyTheMatchingEntryPlacesThePlayerAndWalksItIn()
	{
		GameController.ClearVal();
		GameController.enterlvl = 2;
		Level("lvl2", () =>
		{
			foreach (var id in new[] { 1, 2 })
			{
				var e = new GameObject("Entry" + id).AddComponent<EnterLVL>();
				e.transform.position = new Vector3(id * 20, 3, 0);
				e.id = id;
			}
		});
		Frames(30);
		// Only the entry whose id matches enterlvl 2 stays; Entry1 is removed.
		Assert.False(GameObject.Find("Entry1"));
		Assert.Equal(1, GameController.cont);
		Assert.True(Pos.x > 40);
		Frames(60);
		// cont is 1 while the player walks in past x 40, then cont and enterlvl both drop to 0.
		Assert.Equal(0, GameController.cont);
		Assert.Equal(0, GameController.enterlvl);
		float x = Pos.x;
		Frames(30);
		// With no input after the walk-in ends, the player stays put.
		Assert.Equal(x, Pos.x, 1);
	}

	[Fact]
	public void PassingTheExitClearsTheLevelAndUnlocksTheNext()
	{
		GameController.ClearVal();
		GameController.LevelCleared1 = 2;
		Level("lvl3", () =>
		{
			var exit = new GameObject("Exit").AddComponent<Leave>();
			exit.transform.position = new Vector3(3, 3, 0);
			exit.was = 3;
			exit.next = 4;
		});
		Hold("right", 40);
		Frames(2);
		Assert.Equal("map", Application.loadedLevelName);
		// Passing the exit marks level 3 cleared (2), unlocks level 4 (1) and records 3 as
		// FromLevel.
		Assert.Equal(2, GameController.LevelCleared3);
		Assert.Equal(1, GameController.LevelCleared4);
		Assert.Equal(3, GameController.FromLevel);
	}

	[Fact]
	public void ASaveStarSavesAndLoadGameBringsItAllBack()
	{
		GameController.ClearVal();
		GameController.money = 7;
		GameController.abash = 1;
		GameController.LevelCleared4 = 2;
		GameController.bells[42] = 1;
		GameController.coins[81] = 1;
		GameController.SetVal("door1", 1);
		GameController.hpis = 1;
		Level("lvl4", () => new GameObject("Star").AddComponent<SaveStar>().transform.position = new Vector3(6, 3, 0));
		Frames(70);
		Hold("right", 70);
		Frames(30);
		Assert.Equal(1, PlayerPrefs.GetInt("saved"));
		// Touching the star refills hpis to HpMax and saves a position between 4.5 and 6.
		Assert.Equal(GameController.HpMax, GameController.hpis);
		var saved = PlayerPrefsX.GetVector3("pos");
		Assert.InRange(saved.x, 4.5f, 6);

		// A new run: progress gone, the save read back from its file.
		var copy = PlayerPrefs.path + ".2";
		File.Copy(PlayerPrefs.path, copy);
		PlayerPrefs.path = copy;
		GameController.ClearVal();
		Menu();
		// With a save present, the menu's cursor starts on keyb 1, so Jump chooses Load Game.
		Assert.Equal(1, GameObject.Find("Menu").GetComponent<Menu>().keyb);
		Hold("Jump", 1);
		Frames(90);
		Assert.Equal("lvl4", Application.loadedLevelName);
		Frames(5);
		Assert.Equal(7, GameController.money);
		Assert.Equal(1, GameController.abash);
		Assert.Equal(2, GameController.LevelCleared4);
		Assert.Equal(1, GameController.bells[42]);
		Assert.Equal(1, GameController.coins[81]);
		Assert.Equal(1, GameController.GetVal("door1"));
		// Money, abash, level state, bells, coins, the door1 value and the saved x all come back.
		Assert.Equal(saved.x, Pos.x, 1);
		Assert.Empty(Engine.errors);
	}

	static Door Door(string name, float x)
	{
		var door = new GameObject(name);
		door.transform.position = new Vector3(x, 3, 0);
		// Each door gets closed and open child renderers.
		foreach (var part in new[] { "DoorClosed", "DoorOpen" })
		{
			var p = new GameObject(part);
			p.transform.parent = door.transform;
			p.AddComponent<Renderer>();
		}
		return door.AddComponent<Door>();
	}

	static GameObject Key(float x)
	{
		// Layer 8, a motor and Picky make the key a carriable body; KeyDis is also added.
		var key = new GameObject("Key") { layer = 8 };
		key.transform.position = new Vector3(x, 3, 0);
		key.AddComponent<CharacterController>();
		key.AddComponent<CharacterMotor>();
		key.AddComponent<Renderer>();
		key.AddComponent<Picky>();
		key.AddComponent<KeyDis>();
		return key;
	}

	[Fact]
	public void UpAtAnOpenDoorWalksThroughToItsGoal()
	{
		GameController.ClearVal();
		// Door A at x 3 leads to door B at x 40.
		Level("lvl2", () => Door("A", 3).goal = Door("B", 40).transform);
		Hold("right", 30);
		Frames(30);
		Hold("up", 60);
		Frames(30);
		Assert.Equal(40, Pos.x, 1);
		// Up at door A moves the player to about x 40 and leaves cmov at 0.
		Assert.Equal(0, GameController.cmov);
	}

	[Fact]
	public void ADoorToAnotherLevelLoadsItAtItsEntry()
	{
		GameController.ClearVal();
		Level("lvl2", () => { var d = Door("A", 3); d.golvl = "lvl3"; d.enterlevel = 2; });
		Hold("right", 30);
		Frames(30);
		Hold("up", 60);
		Assert.Equal("lvl3", Application.loadedLevelName);
		// A door with golvl loads that scene and passes enterlevel into enterlvl.
		Assert.Equal(2, GameController.enterlvl);
	}

	[Fact]
	public void TheKeyOpensALockedDoorAndSetsItsFlag()
	{
		GameController.ClearVal();
		Door locked = null;
		// The door starts locked (open = 0) and stores "gate" as its saveval.
		Level("lvl2", () => { Key(2); locked = Door("Locked", 9); locked.open = 0; locked.saveval = "gate"; });
		Frames(40);
		Assert.Equal(0, locked.open);
		Hold("right", 16);
		Hold("up", 3);
		// Up over the key makes it GameController.carry.
		Assert.Equal("Key", GameController.carry.name);
		Frames(10);
		Hold("right", 100);
		Frames(10);
		Assert.InRange(Pos.x, 7.5f, 10.5f);
		Hold("up", 3);
		Frames(3);
		Assert.Equal(1, locked.open);
		Assert.Equal(1, GameController.GetVal("gate"));
		// Up at the door with the key opens it, sets "gate" to 1 and destroys the key.
		Assert.False(GameObject.Find("Key"));
	}

	[Fact]
	public void AKeyLeftAwayFromItsStartGoesBackAfterSixSeconds()
	{
		GameController.ClearVal();
		Level("lvl2", () => Key(20));
		Frames(10);
		GameObject.Find("Key").transform.position = new Vector3(30, 3, 0);
		Frames(300);
		// After 300 frames away from its start, the key is still at x 30; 80 frames later it is
		// back at x 20.
		Assert.Equal(30, GameObject.Find("Key").transform.position.x, 1);
		Frames(80);
		Assert.Equal(20, GameObject.Find("Key").transform.position.x, 1);
	}

	[Fact]
	public void EscapeOpensThePauseReturnResumesAndSpaceLeavesForTheMenu()
	{
		GameController.ClearVal();
		Level("lvl2");
		Frames(10);
		Input.keys.Add(KeyCode.Escape);
		Frames(10);
		Input.keys.Clear();
		Frames(3);
		Assert.Equal(1, GameController.pause);
		// Escape sets pause to 1, slows Time.timeScale to near 0 and shows the quit prompt.
		Assert.True(Time.timeScale < 0.001f);
		Assert.Contains("What? Back to Main Menu?! HIT SPACE.", Engine.labels);
		Input.keys.Add(KeyCode.Return);
		Frames(1);
		Input.keys.Clear();
		Assert.Equal(0, GameController.pause);
		// Return clears pause and restores timeScale to 1.
		Assert.Equal(1, Time.timeScale);
		Frames(40);
		Input.keys.Add(KeyCode.Escape);
		Frames(10);
		Input.keys.Clear();
		Frames(3);
		Assert.Equal(1, GameController.pause);
		Input.keys.Add(KeyCode.Space);
		Frames(2);
		Assert.Equal("menu", Application.loadedLevelName);
		// Space from the pause loads the menu with timeScale back at 1.
		Assert.Equal(1, Time.timeScale);
	}

	static NPC Npc(string model, int page, float x)
	{
		var npc = new GameObject("NPC");
		npc.transform.position = new Vector3(x, 3, 0);
		var m = new GameObject(model);
		m.transform.parent = npc.transform;
		m.AddComponent<Animation>();
		var n = npc.AddComponent<NPC>();
		// aniname names the child model, and diag is the dialogue page the NPC starts on.
		n.aniname = model;
		n.diag = page;
		return n;
	}

	/// <summary>Waits out each page and turns it with Jump, until the dialogue ends or the page is reached.</summary>
	static void Pages(int until = 0)
	{
		// Stops after 20 pages, once diag reaches 0, or at page until. The default 0 therefore
		// pages to the end.
		for (int i = 0; i < 20 && GameController.diag > 0 && GameController.diag != until; i++)
		{
			Frames(75);
			Hold("Jump", 1);
		}
	}

	[Fact]
	public void ASignShowsItsTextInTheDialogueBox()
	{
		GameController.ClearVal();
		Level("lvl2", () => { var s = new GameObject("Sign").AddComponent<Sign>(); s.transform.position = new Vector3(3, 3, 0); s.texty = "Beware of blobs"; });
		Frames(10);
		Assert.DoesNotContain("Beware of blobs", Engine.labels);
		Hold("right", 25);
		Frames(10);
		Assert.Contains("Beware of blobs", Engine.labels);
	}

	[Fact]
	public void TheHeartShopSellsAHeartForFifteen()
	{
		GameController.ClearVal();
		GameController.money = 20;
		Level("lvl2", () => Npc("heartguy", 90, 4));
		Hold("right", 10);
		Frames(20);
		// Standing near the NPC shows the talk prompt, and up opens page 90 with cont set to 1.
		Assert.Contains("Press UP to talk!", Engine.labels);
		Hold("up", 2);
		Assert.Equal(90, GameController.diag);
		Assert.Equal(1, GameController.cont);
		Pages(92);
		Frames(2);
		Assert.Contains("Herbert:\nUm...!! \n\nLEFT: YES | RIGHT: NO", Engine.labels);
		Hold("left", 2);
		// Left answers yes and moves to page 93.
		Assert.Equal(93, GameController.diag);
		Pages();
		// The heart costs 15, so money goes from 20 to 5, HpMax and hpis rise to 3, and heart1
		// becomes 1.
		Assert.Equal(5, GameController.money);
		Assert.Equal(3, GameController.HpMax);
		Assert.Equal(3, GameController.hpis);
		Assert.Equal(1, GameController.GetVal("heart1"));
		Assert.Equal(0, GameController.cont);
	}

	[Fact]
	public void DecliningOrLackingMoneyBuysNothing()
	{
		GameController.ClearVal();
		GameController.money = 40;
		Level("lvl2", () => Npc("heartguy", 100, 4));
		Hold("right", 10);
		Frames(20);
		Hold("up", 2);
		Pages(102);
		Hold("right", 2);
		// Right answers no and jumps to page 106.
		Assert.Equal(106, GameController.diag);
		Pages();
		Hold("up", 2);
		Pages(102);
		Hold("left", 2);
		Pages();
		Assert.Equal(40, GameController.money);
		Assert.Equal(2, GameController.HpMax);
		// Neither the refusal nor the yes with 40 money buys anything. heart2 still reads -1,
		// HpMax stays 2 and money stays 40.
		Assert.Equal(-1, GameController.GetVal("heart2"));
	}

	[Fact]
	public void TheFairyTakesSixBellsAndLiftsHerBarrier()
	{
		GameController.ClearVal();
		// Bells 10 to 15 give the six that nogox asks for.
		for (int i = 0; i < 6; i++) GameController.bells[10 + i] = 1;
		NPC fairy = null;
		Level("lvl4", () => { fairy = Npc("bigfairy", 70, 4); fairy.nogox = 6; fairy.nogoval = "paidfairy"; });
		Hold("right", 10);
		Frames(20);
		Hold("up", 2);
		Pages();
		Assert.Equal(1, GameController.GetVal("paidfairy"));
		// Paying sets paidfairy to 1 and bellpaid to 6, after which the player can walk past x 8.
		Assert.Equal(6, GameController.bellpaid);
		Hold("right", 120);
		Assert.True(Pos.x > 8);
	}

	[Fact]
	public void TheFairysBarrierHoldsAPlayerWhoHasNotPaid()
	{
		GameController.ClearVal();
		Level("lvl4", () => { var f = Npc("bigfairy", 70, 30); f.nogox = 6; f.nogoval = "paidfairy"; });
		Hold("right", 120);
		// Unpaid, the player is held between x 3.5 and 4.2.
		Assert.InRange(Pos.x, 3.5f, 4.2f);
	}

	[Fact]
	public void TheIntroRunsOnceInTheFirstLevel()
	{
		GameController.ClearVal();
		Level("lvl1");
		Frames(10);
		// The first visit opens page 5 and sets intro to 1; restarting lvl1 without ClearVal shows
		// no dialogue.
		Assert.Equal(5, GameController.diag);
		Assert.Equal(1, GameController.GetVal("intro"));
		Engine.Start("lvl1");
		Frames(10);
		Assert.Equal(0, GameController.diag);
	}

	[Fact]
	public void TheHudShowsHeartsBellsMoneyAndSkulls()
	{
		GameController.ClearVal();
		GameController.money = 12;
		GameController.bells[21] = 1;
		Level("lvl2");
		var gc = GameController.player.GetComponent<GameController>();
		Frames(120);
		// Two full hearts, one bell collected and five still to find for lvl2, and the money shown
		// as "12".
		Assert.Equal(2, Engine.textures.Count(t => t == gc.heart1));
		Assert.Equal(1, Engine.textures.Count(t => t == gc.bell1));
		Assert.Equal(5, Engine.textures.Count(t => t == gc.bell2));
		Assert.Contains("12", Engine.labels);
		Assert.DoesNotContain(gc.skull, Engine.textures);
		Assert.DoesNotContain(gc.win, Engine.textures);
		GameController.BossHp = 3;
		GameController.bgtimer = 50;
		GameController.dtext = "A banner";
		Frames(1);
		// BossHp 3 draws three skulls, and bgtimer and dtext bring up the win texture and the
		// banner label.
		Assert.Equal(3, Engine.textures.Count(t => t == gc.skull));
		Assert.Contains(gc.win, Engine.textures);
		Assert.Contains("A banner", Engine.labels);
	}

	[Fact]
	public void TheMusicPlayerSwitchesToTheTrackThatEachSceneAsksFor()
	{
		Menu();
		var player = GameObject.Find("MusPlay(Clone)");
		var songs = player.GetComponent<MusPlayScript>();
		// The menu sets MusicState 3 and plays mus3 on loop; lvl3 switches to mus6 and lvl5 to
		// MusicState 12.
		Assert.Equal(3, GameController.MusicState);
		Assert.Same(songs.mus3, player.audio.clip);
		Assert.True(player.audio.isPlaying && player.audio.loop);
		GameController.ClearVal();
		Level("lvl3");
		Frames(5);
		player = GameObject.Find("MusPlay(Clone)");
		Assert.Same(player.GetComponent<MusPlayScript>().mus6, player.audio.clip);
		Engine.Start("lvl5");
		Frames(5);
		Assert.Equal(12, GameController.MusicState);
		// A scene's own music player, before any other, plays the scene's track.
		GameController.rmus = null;
		GameObject own = null;
		Level("lvl3", () => { own = new GameObject("MusPlay"); own.AddComponent<AudioSource>(); own.AddComponent<MusPlayScript>(); Scenes.Blank(own); });
		Frames(5);
		Assert.Empty(Engine.errors);
		// With rmus cleared, the scene's own player plays mus6 and no clone is made.
		Assert.Null(GameObject.Find("MusPlay(Clone)"));
		Assert.Same(own.GetComponent<MusPlayScript>().mus6, own.audio.clip);
	}

	[Fact]
	public void PassingTheEndMarkLoadsTheEndingWhichRollsTheCreditsAndQuits()
	{
		GameController.ClearVal();
		// The player is placed at x 370, just before the end mark.
		Level("lvl9", () => { new GameObject("End").AddComponent<ToEnd>(); GameObject.Find("Player").transform.position = new Vector3(370, 3, 0); });
		Frames(70);
		Hold("right", 30);
		Frames(2);
		Assert.Equal("end", Application.loadedLevelName);
		Frames(1);
		var music = GameObject.Find("MusPlay(Clone)");
		Assert.Same(music.GetComponent<MusPlayScript>().mus10, music.audio.clip);
		var cam = GameObject.Find("Main Camera").transform;
		Frames(60 * 30);
		// The credits camera is at x 30 after 1800 frames, still running, and at x 50 after 4200
		// frames, when the game quits.
		Assert.Equal(30, cam.position.x, 0);
		Assert.False(Engine.quit);
		Frames(60 * 40);
		Assert.Equal(50, cam.position.x, 0);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TouchesOnThePadAndButtonsMoveJumpAndTurnPages()
	{
		GameController.ClearVal();
		// The Android platform turns on the touch controls.
		Application.platform = RuntimePlatform.Android;
		Level("lvl2");
		Frames(5);
		// Touch y counts from the bottom, so this is 357.5 down from the top. Holding the pad
		// there moves the player right.
		Input.touches = new[] { new Touch { position = new Vector2(175, Screen.height - 357.5f), phase = TouchPhase.Stationary } };
		Frames(30);
		Assert.True(Pos.x > 1);
		// A tap that begins on the button at (710, 365 from top) makes the player jump.
		Input.touches = new[] { new Touch { position = new Vector2(710, Screen.height - 365), phase = TouchPhase.Began } };
		Frames(10);
		Assert.True(Pos.y > 3.5f);
		Input.touches = new Touch[0];
		Frames(60);
		GameController.diag = 20;
		Frames(75);
		Input.touches = new[] { new Touch { position = new Vector2(710, Screen.height - 365), phase = TouchPhase.Began } };
		Frames(2);
		// The same tap during dialogue, after its 75-frame wait, turns page 20 to 21.
		Assert.Equal(21, GameController.diag);
	}
}
