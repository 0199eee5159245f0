/*
 * Checks the game state kept in GameController's static fields: named flags are set, read,
 * overwritten and capped at forty names, bell and coin slots are counted per level, and ClearVal
 * resets all of it. It also checks that a level scene starts without errors and fills in the
 * player, the model and the bell count.
 */
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	[Fact]
	public void FlagsAreStoredByNameAndClearedForANewGame()
	{
		GameController.ClearVal();
		Assert.Equal(-1, GameController.GetVal("boss1"));
		GameController.SetVal("boss1", 2);
		GameController.SetVal("intro", 1);
		GameController.SetVal("boss1", 3);
		Assert.Equal(3, GameController.GetVal("boss1"));
		Assert.Equal(1, GameController.GetVal("intro"));
		GameController.bells[12] = 1;
		GameController.bells[19] = 1;
		GameController.bells[20] = 1;
		GameController.coins[40] = 1;
		// Slots 12 and 19 count toward level 1 and slot 20 does not, so GetBells(1) is 2. Coin
		// slot 40 counts for level 2 only.
		Assert.Equal(2, GameController.GetBells(1));
		Assert.Equal(1, GameController.GetCoins(2));
		Assert.Equal(0, GameController.GetCoins(1));
		GameController.ClearVal();
		Assert.Equal(-1, GameController.GetVal("boss1"));
		Assert.Equal(0, GameController.GetBells(1));
		Assert.Equal(2, GameController.HpMax);
	}

	[Fact]
	public void FlagsPastTheFortiethNameAreDropped()
	{
		GameController.ClearVal();
		for (int i = 0; i < 41; i++) GameController.SetVal("f" + i, 1);
		Assert.Equal(1, GameController.GetVal("f39"));
		Assert.Equal(-1, GameController.GetVal("f40"));
	}

	[Fact]
	public void ALevelSceneRunsWithItsPlayerModelAndCamera()
	{
		GameController.ClearVal();
		GameController.bells[3] = 1;
		GameController.dtext = null;
		Level("lvl2");
		Frames(30);
		Assert.Empty(Engine.errors);
		Assert.Equal("", GameController.dtext);
		Assert.Equal(1, GameController.bellcount);
		Assert.Equal(2, GameController.CurrentLevel);
		Assert.Equal("Player", GameController.player.name);
		Assert.NotNull(GameController.HerbObject.animation);
	}
}
