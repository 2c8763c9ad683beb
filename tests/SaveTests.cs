using System.IO;
using System.Xml.Linq;
using Xunit;

/// <summary>
/// Issue 5: the save (Save.xml under the save folder) and the daily challenge file.
/// </summary>
public class SaveTests
{
	/// <summary>
	/// A run on a save whose name is set and first-game guide done, so that it starts in Menu;
	/// info is more XML for the save's user info.
	/// </summary>
	public static GameRun InMenu(string path = null, string info = "")
	{
		path ??= Directory.CreateTempSubdirectory("game-test").FullName;
		if (!File.Exists(Path.Combine(path, "Save.xml")))
		{
			File.WriteAllText(Path.Combine(path, "Save.xml"),
				"<Data><_UsersInfo><PlayerName>Ann</PlayerName><Guide_FirstGame>true</Guide_FirstGame>" + info + "</_UsersInfo><_Stat/></Data>");
		}
		var game = new GameRun(path);
		game.Do("wait 7");
		Assert.Equal("Menu", game.Do("scene").Trim());
		return game;
	}

	/// <summary>
	/// A value of the user info in the save file.
	/// </summary>
	static string Saved(GameRun game, string name)
	{
		return XDocument.Load(Path.Combine(game.SavePath, "Save.xml")).Root.Element("_UsersInfo").Element(name)?.Value;
	}

	[Fact]
	public void FirstStartCreatesANewSave()
	{
		var game = new GameRun();
		game.Do("wait 1");
		Assert.Equal("1", Saved(game, "LevelLayer"));
		Assert.Equal("", Saved(game, "PlayerName"));
	}

	[Fact]
	public void WonLevelAndNextSaveTheLayerAndGoldAndARestartShowsThem()
	{
		var game = InMenu();
		game.DoAll("click MainUI/Main/Home/LevelCircle", "wait 1", "click MainUI/Main/Team/Btn_Start", "wait 3");
		Assert.Equal("Game", game.Do("scene").Trim());
		for (int i = 0; i < 100 && (int)game.Get("Data.UsersInfo.LevelLayer") == 1; i++)
		{
			game.DoAll("tap 800 360", "wait 0.3");
		}
		Assert.NotEqual("2", Saved(game, "LevelLayer"));
		game.Do("wait 2");
		Assert.Equal("", game.Do("click MainUI/Main/ReportWin/Btn_Next"));
		game.Do("wait 1");
		Assert.Equal("2", Saved(game, "LevelLayer"));
		double gold = double.Parse(Saved(game, "Gold"), System.Globalization.CultureInfo.InvariantCulture);
		Assert.True(gold > 0);
		Assert.Contains("Stage 2", game.Do("show MainUI/Main/SceneName"));

		var again = InMenu(game.SavePath);
		Assert.Equal(2, again.Get("Data.UsersInfo.LevelLayer"));
		Assert.Contains("\"" + gold + "\"", again.Do("show MainUI/Main/StatuBar/Gold/Value"));
	}

	[Fact]
	public void JunkSaveStartsFreshWithTheCompensationMessage()
	{
		string path = Directory.CreateTempSubdirectory("game-test").FullName;
		File.WriteAllText(Path.Combine(path, "Save.xml"), "<Data><_UsersInfo><Gold>12x</Gold>");
		var game = new GameRun(path);
		string dialog = game.DoAll("wait 7", "show LoadUI/Main/Dialog");
		Assert.Contains("赔偿", dialog);
		Assert.Equal("", game.Get("Data.UsersInfo.PlayerName"));
		Assert.Equal(0.0, game.Get("Data.UsersInfo.Gold"));
		Assert.Contains("100钻石[-]和[FF2900]200碎片", dialog);
		Assert.Equal(100, game.Get("Data.UsersInfo.Diamond"));
		Assert.Equal(200, game.Get("Data.UsersInfo.Chip"));
		Assert.False((bool)game.Get("Config.IsCompensation"));
		Assert.Equal("1", Saved(game, "LevelLayer"));
	}

	[Fact]
	public void DailyChallengeIsCreatedOnFirstUseAndReadBackFromItsFile()
	{
		var game = InMenu();
		string file = Path.Combine(game.SavePath, "Challenge.xml");
		Assert.True(File.Exists(file));
		XDocument doc = XDocument.Load(file);
		XElement hp = doc.Root.Element("Levels").Element("Level").Element("HP");
		Assert.Equal("1000", hp.Value);
		hp.Value = "4321";
		doc.Save(file);

		var again = InMenu(game.SavePath);
		dynamic challenge = again.Call("ChallengeManager.GetChallenge");
		Assert.Equal(4321.0, (double)challenge.Levels[0].HP);
	}
}
