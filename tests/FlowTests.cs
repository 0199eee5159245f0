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
}
