/*
 * Drives the game's start through scripted commands on a GameRun (waits, typing a name, clicking
 * the confirm button), then checks the scene and the stored player name. FirstLaunch is the shared
 * helper that runs this path with a fixed random seed. The restart test quits one run and opens a
 * second on the same save path.
 */
using Xunit;

/// <summary>
/// The first launch through the loading bar and the name entry, and the later starts.
/// </summary>
public class StartTests
{
	public const string Name = "type LoadUI/Main/EnterName/PlayerName";
	public const string Yes = "click LoadUI/Main/EnterName/Btn_Yes";

	/// <summary>
	/// A first launch up to the battle, with the first-game guide still open.
	/// </summary>
	public static GameRun FirstLaunch(System.Action<GameRun> setup = null)
	{
		var game = new GameRun();
		game.Call("Random.InitState", 7);
		// Setup runs before any wait, so it can change state before time passes in the run.
		setup?.Invoke(game);
		game.DoAll("wait 6", Name + " Ann", Yes, "wait 3");
		return game;
	}

	[Fact]
	public void FirstLaunchFillsTheBarAsksTheNameAndEntersTheBattle()
	{
		var game = new GameRun();
		string text = game.DoAll("wait 4.6", "show LoadUI");
		Assert.Contains("Value  label \"100%\"", text);
		Assert.Contains("Bar  sprite  fill 1.00", text);
		Assert.DoesNotContain("EnterName", text);
		// 4.6 plus 1.4 makes the same 6 seconds FirstLaunch waits before typing the name.
		text = game.DoAll("wait 1.4", "show LoadUI");
		Assert.Contains("EnterName", text);
		Assert.DoesNotContain("LoadBar", text);
		Assert.Equal("Load", game.Do("scene").Trim());
		game.DoAll(Name + " Ann", Yes, "wait 3");
		Assert.Equal("Game", game.Do("scene").Trim());
		Assert.Equal("Ann", game.Get("Data.UsersInfo.PlayerName"));
	}

	[Fact]
	public void ClearedNameIsRefused()
	{
		var game = new GameRun();
		// Name with no text after it types an empty name.
		game.DoAll("wait 6", Name, Yes, "wait 3");
		Assert.Equal("Load", game.Do("scene").Trim());
		Assert.Equal("", game.Get("Data.UsersInfo.PlayerName"));
	}

	[Theory]
	[InlineData(true, "Menu")]
	[InlineData(false, "Game")]
	public void SecondStartWithTheSavedNameGoesOnByItself(bool guideDone, string scene)
	{
		var first = FirstLaunch();
		first.Set("Data.UsersInfo.Guide_FirstGame", guideDone);
		first.DoAll("key Escape", "wait 1", "click MainUI/Main/Dialog/Panel/BtnYes", "wait 5");
		Assert.True((bool)first.Get("EngineHost.QuitRequested"));

		// Opening the first run's save path lets the guide flag set above choose the scene.
		var second = new GameRun(first.SavePath);
		Assert.Equal(scene, second.DoAll("wait 8", "scene").Trim());
		Assert.Equal("Ann", second.Get("Data.UsersInfo.PlayerName"));
	}
}
