/*
 * Starts runs on a save folder, writes to or reads Save.xml and Challenge.xml there, and checks
 * what a restart keeps: progress, a reset after a broken save, the daily challenge and moved
 * equipment. InMenu writes a minimal save only when none exists, so handing it an earlier run's
 * folder restarts on what that run saved. FirstHero and Equip build XML fragments for InMenu's
 * info argument.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

/// <summary>
/// The save (Save.xml under the save folder) and the daily challenge file.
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
		// An existing Save.xml is left as it is, and info is then ignored.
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
		// When the element is missing, ?.Value gives null instead of throwing.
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
		// Taps up to 100 times until LevelLayer leaves 1. The file must still hold the old layer
		// after that, because only Btn_Next saves it.
		for (int i = 0; i < 100 && (int)game.Get("Data.UsersInfo.LevelLayer") == 1; i++)
		{
			game.DoAll("tap 800 360", "wait 0.3");
		}
		Assert.NotEqual("2", Saved(game, "LevelLayer"));
		game.DoAll("wait 2", "click MainUI/Main/ReportWin/Chest_1", "wait 1");
		Assert.Equal("", game.Do("click MainUI/Main/ReportWin/Btn_Next"));
		game.Do("wait 1");
		Assert.Equal("2", Saved(game, "LevelLayer"));
		double gold = double.Parse(Saved(game, "Gold"), System.Globalization.CultureInfo.InvariantCulture);
		Assert.True(gold > 0);
		Assert.Contains("Stage 2", game.Do("show MainUI/Main/SceneName"));

		var again = InMenu(game.SavePath);
		Assert.Equal(2, again.Get("Data.UsersInfo.LevelLayer"));
		// The gold is matched in its default double-to-string form inside quotes, so the restarted
		// label must show the exact saved value.
		Assert.Contains("\"" + gold + "\"", again.Do("show MainUI/Main/StatuBar/Gold/Value"));
	}

	[Fact]
	public void JunkSaveStartsFreshWithTheCompensationMessage()
	{
		string path = Directory.CreateTempSubdirectory("game-test").FullName;
		// The XML is cut off and Gold is not a number. The run must reset the name and gold, grant
		// 100 Diamond and 200 Chip with that text in the dialog, clear IsCompensation and write a
		// fresh save at layer 1.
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
		// The HP is changed from 1000 to 4321 so the restart proves it read the file rather than
		// building a new challenge.
		Assert.Equal("1000", hp.Value);
		hp.Value = "4321";
		doc.Save(file);

		var again = InMenu(game.SavePath);
		dynamic challenge = again.Call("ChallengeManager.GetChallenge");
		Assert.Equal(4321.0, (double)challenge.Levels[0].HP);
	}

	/// <summary>
	/// Save XML for the heroes' levels: the first hero at the given level, the others not hired.
	/// </summary>
	public static string FirstHero(int level)
	{
		// Twenty entries in all: the given level followed by nineteen zeros.
		return "<HerosLv><int>" + level + "</int>" + string.Concat(Enumerable.Repeat("<int>0</int>", 19)) + "</HerosLv>";
	}

	/// <summary>
	/// Save XML for one item: owner 0 is the player, 1 the first hero, -1 the bag.
	/// </summary>
	public static string Equip(int id, int lv, int owner)
	{
		return "<Equip><ID>" + id + "</ID><Lv>" + lv + "</Lv><Owner>" + owner + "</Owner></Equip>";
	}

	/// <summary>
	/// Saves by the back key's yes, starts again, asserts that the player's slots are empty and shows the bag.
	/// </summary>
	static string BagAfterARestart(GameRun game)
	{
		// The five seconds cover both the save and the quit delay before the folder is used again.
		game.DoAll("key Escape", "wait 1", "click MainUI/Main/Dialog/Panel/BtnYes", "wait 5");
		var again = InMenu(game.SavePath);
		again.DoAll("click MainUI/Main/Home/Btn_Player", "wait 1", "click MainUI/Main/Player/ListPanel/Tab_Equipment", "wait 1");
		Assert.DoesNotContain("Icon", again.Do("show MainUI/Main/Player/Role/Equips"));
		return again.Do("show MainUI/Main/Player/ListPanel/EquipList");
	}

	[Fact]
	public void RemovedEquipmentIsInTheBagAfterARestart()
	{
		// Item 102 is on the player and item 402 on the first hero, and each is removed through
		// its own screen (Child0 and Child3).
		var game = InMenu(null, FirstHero(1) + "<Equips>" + Equip(102, 0, 0) + Equip(402, 0, 1) + "</Equips>");
		game.DoAll("click MainUI/Main/Home/Btn_Player", "wait 1", "click MainUI/Main/Player/Role/Equips/Child0", "wait 1",
			"click MainUI/Main/Equip/Item/Btn_Remove", "wait 1", "click MainUI/Main/Player/ListPanel/Btn_Close", "wait 1");
		game.DoAll("click MainUI/Main/Home/Btn_Hero", "wait 1", "click MainUI/Main/Hero/HeroList/ListPanel/HeroItem1", "wait 1",
			"click MainUI/Main/Hero/Role/Equips/Child3", "wait 1", "click MainUI/Main/Equip/Item/Btn_Remove", "wait 1");
		string bag = BagAfterARestart(game);
		Assert.Contains("Icon  sprite Weapon_2", bag);
		Assert.Contains("Icon  sprite Shoe_2", bag);
	}

	[Fact]
	public void EvolutionPutsAllWornEquipmentInTheBagAfterARestart()
	{
		var game = InMenu(null, "<PlayerLevel>39</PlayerLevel>" + FirstHero(1) + "<Equips>" + Equip(102, 0, 0) + Equip(401, 0, 0) + Equip(101, 2, 1) + Equip(201, 0, 1) + "</Equips>");
		// The eighth skill item's button evolves the player. Yes must send all four worn items to
		// the bag, including item 101 at level 2.
		game.DoAll("click MainUI/Main/Home/Btn_Player", "wait 1", "click MainUI/Main/Player/ListPanel/SkillList/ScrollView/Center/SkillItem(Clone)[7]/Btn_LvUp", "wait 1", "click MainUI/Main/Player/Evolute/Panel/BtnYes", "wait 3");
		Assert.Equal(1, game.Get("Data.UsersInfo.EvolutionCount"));
		string bag = BagAfterARestart(game);
		foreach (string icon in new[] { "Weapon_2", "Shoe_1", "Weapon_1", "Chest_1" })
		{
			Assert.Contains("Icon  sprite " + icon, bag);
		}
		Assert.Contains("Lv  sprite ItemLv2", bag);
	}
}
