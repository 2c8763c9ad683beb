/*
 * Starts a battle just after the first launch and forces a boss, goblin or fairy by setting level
 * and manager fields. It then checks the pooled object's activeSelf while the enemy is present and
 * after it leaves. Fairy returns the single pooled fairy, so two calls can be compared for
 * identity.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// In play, the boss, the goblin, the fairy and its chest come from the pool and go back to it.
/// </summary>
public class PoolTests
{
	const string Level = "LevelManager.Instance.LevelCurrent";
	const string Enemy = "LevelManager.Instance.EnemyCurrent";

	static GameRun Battle()
	{
		var game = StartTests.FirstLaunch();
		game.Do(BattleTests.CloseGuide);
		return game;
	}

	static void Kill(GameRun game)
	{
		// With HP at half a point, the single tap at 800,360 is meant to end the enemy, and the
		// wait lets the next one arrive.
		game.Set(Enemy + ".HP", 0.5);
		game.DoAll("tap 800 360", "wait 2");
	}

	static dynamic Fairy(GameRun game)
	{
		game.Set("Config.Instance.FairyChange", 100);
		game.Set("LevelManager.Instance.FairyTime", 0.1f);
		game.Do("frames 10");
		dynamic fairy = Assert.Single(BattleTests.Pool(game, 601));
		Assert.True(fairy.activeSelf);
		return fairy;
	}

	[Fact]
	public void BossComesWhenTheSoulsAreFullAndGoesBackWhenKilled()
	{
		var game = Battle();
		// With Souls full, the next kill brings the boss. Killing the boss must return it to the
		// pool and raise LevelLayer to 2.
		game.Set(Level + ".Souls", (int)game.Get(Level + ".SoulMax"));
		Kill(game);
		Assert.Equal("Boss", game.Get(Enemy + ".Type").ToString());
		dynamic boss = Assert.Single(BattleTests.Pool(game, (int)game.Get(Level + ".Boss")));
		Assert.True(boss.activeSelf);
		Kill(game);
		Assert.False(boss.activeSelf);
		Assert.Equal(2, game.Get("Data.UsersInfo.LevelLayer"));
	}

	[Fact]
	public void StageAfterOneWhoseTimeRanOutCountsTimeAgain()
	{
		var game = SaveTests.InMenu();
		game.DoAll("click MainUI/Main/Home/LevelCircle", "wait 1", "click MainUI/Main/Team/Btn_Start", "wait 3");
		game.Set(Level + ".TimeOver", (int)game.Get(Level + ".TimeLimit") - 0.01f);
		game.Do("frames 2");
		game.Call("LevelManager.Instance.PassLevel");
		game.DoAll("wait 2", "click MainUI/Main/ReportWin/Chest_1", "wait 1", "click MainUI/Main/ReportWin/Btn_Next", "wait 1");
		Assert.True((float)game.Get(Level + ".TimeOver") > 0);
	}

	[Fact]
	public void GoblinRunsAwayWhenItsTimeEndsAndPaysNothing()
	{
		var game = Battle();
		game.Set("LevelManager.Instance.GoblinAppear", false);
		game.Set(Level + ".GoblinChange", 100);
		game.Set(Level + ".Souls", 0);
		Kill(game);
		game.Do("wait 4");
		double gold = (double)game.Get("Data.UsersInfo.Gold");
		Assert.Equal("Goblin", game.Get(Enemy + ".Type").ToString());
		dynamic goblin = Assert.Single(BattleTests.Pool(game, 51));
		Assert.True(goblin.activeSelf);
		// Four seconds of GoblinDuring have already passed, so this waits out the rest. The goblin
		// must then be inactive, the enemy back to Guard and Gold unchanged.
		game.Do("wait " + ((float)game.Get(Level + ".GoblinDuring") - 4));
		Assert.False(goblin.activeSelf);
		Assert.Equal("Guard", game.Get(Enemy + ".Type").ToString());
		Assert.Equal(gold, (double)game.Get("Data.UsersInfo.Gold"));
	}

	[Fact]
	public void FairyLeavesAfterItsFlightAndTheNextOneIsTheSameObject()
	{
		var game = Battle();
		dynamic fairy = Fairy(game);
		game.Do("wait 10");
		Assert.False(fairy.activeSelf);
		Assert.True((float)game.Get("LevelManager.Instance.FairyTime") > 0);
		// Assert.Same compares references, so the second fairy must be the same pooled object
		// reused.
		Assert.Same(fairy, Fairy(game));
	}

	[Fact]
	public void TappedFairyDropsAChestThatOpensAndGoesBack()
	{
		var game = Battle();
		dynamic fairy = Fairy(game);
		// Each world unit is taken as 100 pixels from the screen point 640,360; for example, x =
		// 1.5 taps at 790.
		float x = fairy.transform.position.x * 100 + 640, y = fairy.transform.position.y * 100 + 360;
		game.DoAll($"tap {x} {y}", "frames 1");
		Assert.False(fairy.activeSelf);
		dynamic chest = Assert.Single(BattleTests.Pool(game, 600));
		Assert.True(chest.activeSelf);
		game.Do("wait 4");
		Assert.False(chest.activeSelf);
	}
}
