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
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.False(Engine.quit);
		Hold("up", 1);
		Frames(2);
		Hold("up", 1);
		Frames(2);
		Assert.Equal(2, GameObject.Find("Menu").GetComponent<Menu>().keyb);
		Hold("Jump", 1);
		Frames(90);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AClickOnNewGameChoosesIt()
	{
		Menu();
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
		Assert.Equal(1, GameController.LevelCleared1);
		Assert.Equal(new Vector3(0, 3, 0), Pos);
		Assert.Contains("Herb's Hills\nBells: 0/5 Coins: 0/6 Overall: 0%", Engine.labels);
		Hold("right", 5);
		Frames(60);
		Assert.Equal(new Vector3(0, 3, 0), Pos);
		GameController.LevelCleared2 = 1;
		GameController.bells[21] = 1;
		GameController.bellcount = -1;
		Hold("right", 5);
		Frames(200);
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
		Assert.Equal(1, PlayerPrefs.GetInt("saved"));
		Assert.Equal("map", PlayerPrefs.GetString("lvl"));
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
		Assert.False(GameObject.Find("Entry1"));
		Assert.Equal(1, GameController.cont);
		Assert.True(Pos.x > 40);
		Frames(60);
		Assert.Equal(0, GameController.cont);
		Assert.Equal(0, GameController.enterlvl);
		float x = Pos.x;
		Frames(30);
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
		Assert.Equal(GameController.HpMax, GameController.hpis);
		var saved = PlayerPrefsX.GetVector3("pos");
		Assert.InRange(saved.x, 4.5f, 6);

		// A new run: progress gone, the save read back from its file.
		var copy = PlayerPrefs.path + ".2";
		File.Copy(PlayerPrefs.path, copy);
		PlayerPrefs.path = copy;
		GameController.ClearVal();
		Menu();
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
		Assert.Equal(saved.x, Pos.x, 1);
		Assert.Empty(Engine.errors);
	}

	static Door Door(string name, float x)
	{
		var door = new GameObject(name);
		door.transform.position = new Vector3(x, 3, 0);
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
		Level("lvl2", () => Door("A", 3).goal = Door("B", 40).transform);
		Hold("right", 30);
		Frames(30);
		Hold("up", 60);
		Frames(30);
		Assert.Equal(40, Pos.x, 1);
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
		Assert.Equal(2, GameController.enterlvl);
	}

	[Fact]
	public void TheKeyOpensALockedDoorAndSetsItsFlag()
	{
		GameController.ClearVal();
		Door locked = null;
		Level("lvl2", () => { Key(2); locked = Door("Locked", 9); locked.open = 0; locked.saveval = "gate"; });
		Frames(40);
		Assert.Equal(0, locked.open);
		Hold("right", 16);
		Hold("up", 3);
		Assert.Equal("Key", GameController.carry.name);
		Frames(10);
		Hold("right", 100);
		Frames(10);
		Assert.InRange(Pos.x, 7.5f, 10.5f);
		Hold("up", 3);
		Frames(3);
		Assert.Equal(1, locked.open);
		Assert.Equal(1, GameController.GetVal("gate"));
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
		Assert.True(Time.timeScale < 0.001f);
		Assert.Contains("What? Back to Main Menu?! HIT SPACE.", Engine.labels);
		Input.keys.Add(KeyCode.Return);
		Frames(1);
		Input.keys.Clear();
		Assert.Equal(0, GameController.pause);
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
		Assert.Equal(1, Time.timeScale);
	}
}
