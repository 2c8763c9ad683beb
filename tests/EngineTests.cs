/*
 * Checks that quality keys, level-list clicks and a finished daily challenge each change the right
 * state, reading results by reflection from a run that has already reached the menu. Menu's setup
 * action runs before the loading wait, so anything it sets is in place before the menu opens.
 */
using System;
using Xunit;

/// <summary>
/// Outside the battle: keys, the home list's clicks and the reward icons' tweens.
/// </summary>
public class EngineTests
{
	const string List = "MainUI/Main/Home/LevelList/ScrollView";

	/// <summary>
	/// A start on a save with a name and the first guide done: the loading goes on to the menu.
	/// </summary>
	public static GameRun Menu(Action<GameRun> setup = null)
	{
		var game = new GameRun();
		game.Set("Data.UsersInfo.PlayerName", "Ann");
		game.Set("Data.UsersInfo.Guide_FirstGame", true);
		setup?.Invoke(game);
		// The scene check that follows fails the setup itself if the loading did not end in Menu
		// within these eight seconds.
		game.Do("wait 8");
		Assert.Equal("Menu", game.Do("scene").Trim());
		return game;
	}

	[Fact]
	public void QualityKeysReachTheQualityManager()
	{
		var game = Menu();
		game.Do("key F5");
		Assert.Equal(0, game.Get("Data.UsersInfo.QualityLevel"));
		Assert.Equal(1, game.Get("QualitySettings.masterTextureLimit"));
		game.Do("key F6");
		Assert.Equal(1, game.Get("Data.UsersInfo.QualityLevel"));
		Assert.Equal(0, game.Get("QualitySettings.masterTextureLimit"));
	}

	[Fact]
	public void ClickCentresALevelItemThenAClickOnTheCentredOneChoosesIt()
	{
		var game = Menu(g => g.Set("Data.UsersInfo.LevelLayer", 3));
		// The first click on Level002 only centres it: the level number becomes 1 and no team
		// screen opens. A second click on the now centred item chooses level 2 and opens Team.
		game.DoAll("click " + List + "/Center/Level002", "wait 2");
		Assert.Equal(1, game.Get("LevelManager.LevelNumber"));
		Assert.DoesNotContain("Team", game.Do("show MainUI/Main"));
		game.DoAll("click " + List + "/Center/Level002", "wait 1");
		Assert.Equal(2, game.Get("LevelManager.LevelNumber"));
		Assert.Contains("Team", game.Do("show MainUI/Main"));
	}

	[Theory]
	[InlineData(0, "Gold", 1000.0, 503)]
	[InlineData(3, "Chip", 100, 508)]
	[InlineData(5, "Diamond", 50, 509)]
	public void ChallengeRewardFliesToTheStatusBarAndIsAdded(int day, string field, object amount, int key)
	{
		// The challenge is fetched, its day set and finished, and the level number reset to 0, all
		// before the menu appears.
		var game = Menu(g =>
		{
			g.Call("ChallengeManager.GetChallenge");
			g.Set("Data.UsersInfo.ChallengeLevel", day);
			g.Call("ChallengeManager.Finish");
			g.Set("LevelManager.LevelNumber", 0);
		});
		// amount is a double for Gold and an int for the others, because Assert.Equal compares the
		// boxed value with the field's own type.
		Assert.Equal(amount, game.Get("Data.UsersInfo." + field));
		dynamic icon = Assert.Single(BattleTests.Pool(game, key));
		Assert.False(icon.activeSelf);
	}
}
