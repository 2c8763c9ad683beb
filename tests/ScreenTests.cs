/*
 * Seeds saves and store files, opens the task, rank, setting, shop, equip, team, hero and
 * challenge screens from the menu, and matches their show text and user info. Store writes fake
 * players into a new folder that InMenu then uses as the save folder. Several tests save through
 * the back key's Yes and start a second run on the same folder to see what stays.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The task, rank, setting and shop screens in the running menu.
/// </summary>
public class ScreenTests
{
	const string Task = "MainUI/Main/Task/ScrollView/Center/TaskItem";

	[Fact]
	public void TaskScreenListsTasksAndClaimsOnlyFinishedOnes()
	{
		var game = SaveTests.InMenu(null, "<Diamond>10</Diamond>");
		dynamic tasks = game.Get("TaskManager.Tasks");
		// Task 14 (index 13) gets 150 against its goal of 100, so only it can be claimed. Its
		// Diamond reward is read first for the sum below.
		tasks[13].Notify(150.0);
		int reward = tasks[13].Diamond;
		string list = game.DoAll("click MainUI/Main/Home/Btn_Task", "wait 1", "show MainUI/Main/Task");
		Assert.Equal(15, list.Split('\n').Count(l => l.Contains("Progress  label")));
		Assert.Contains("Desc  label \"Tap 100 times\"", list);
		Assert.Contains("Progress  label \"150/100\"", list);

		// Task 1 is unfinished, so its button is disabled and Diamond stays at 10. Claiming task
		// 14 adds its reward, sets that task to level 1 and moves the row to the next tier's text.
		Assert.StartsWith("disabled", game.Do("click " + Task + "1/Btn_Get"));
		Assert.Equal(10, game.Get("Data.UsersInfo.Diamond"));
		Assert.Equal("", game.Do("click " + Task + "14/Btn_Get"));
		Assert.Equal(10 + reward, game.Get("Data.UsersInfo.Diamond"));
		string row = game.Do("show " + Task + "14");
		Assert.DoesNotContain("Tap 100 times", row);
		Assert.Contains("Progress  label \"" + (string)tasks[13].GetProgress() + "\"", row);
		Assert.Equal(1, ((dynamic)game.Get("Data.UsersInfo.Tasks"))[13].Level);
	}

	[Fact]
	public void LastTierOnceClaimedStaysClaimedAfterARestart()
	{
		// The first task is at level 4 with a count of one million, followed by fourteen empty
		// tasks. Btn_2 shows it can be claimed; after the claim, Btn_Lock and isFin must survive a
		// save and restart, with no Notice on the home task button.
		string tasks = "<Tasks><Task><Level>4</Level><Count>1000000</Count></Task>" + string.Concat(Enumerable.Repeat("<Task/>", 14)) + "</Tasks>";
		var game = SaveTests.InMenu(null, tasks);
		game.DoAll("click MainUI/Main/Home/Btn_Task", "wait 1");
		Assert.Contains("Btn_2", game.Do("show " + Task + "1/Btn_Get"));
		game.Do("click " + Task + "1/Btn_Get");
		Assert.Contains("Btn_Lock", game.Do("show " + Task + "1/Btn_Get"));
		Assert.True((bool)((dynamic)game.Get("Data.UsersInfo.Tasks"))[0].isFin);
		game.DoAll("key Escape", "wait 1", "click MainUI/Main/Dialog/Panel/BtnYes", "wait 5");

		var again = SaveTests.InMenu(game.SavePath);
		Assert.DoesNotContain("Notice", again.Do("show MainUI/Main/Home/Btn_Task"));
		again.DoAll("click MainUI/Main/Home/Btn_Task", "wait 1");
		Assert.Contains("Btn_Lock", again.Do("show " + Task + "1/Btn_Get"));
	}

	/// <summary>
	/// A store file of other players with the given stages.
	/// </summary>
	static string Store(params int[] stages)
	{
		string path = Directory.CreateTempSubdirectory("game-test").FullName;
		// Store(3, 5, 0) writes players P0, P1 and P2 with ids d0 to d2, level 3, and stages 3, 5
		// and 0.
		var rows = stages.Select((s, i) => "{\"DD\":\"d" + i + "\",\"Na\":\"P" + i + "\",\"Lv\":3,\"St\":" + s + "}");
		File.WriteAllText(Path.Combine(path, "LeanCloud.json"), "{\"PlayerRank\":[" + string.Join(",", rows) + "]}");
		return path;
	}

	[Fact]
	public void RankScreenListsPlayersByStageWithThePlayersNumber()
	{
		var game = SaveTests.InMenu(Store(3, 5, 0), "<LevelLayer>4</LevelLayer>");
		Assert.Contains("\"Ann\"", File.ReadAllText(Path.Combine(game.SavePath, "LeanCloud.json")));
		string text = game.DoAll("click MainUI/Main/Home/Btn_Rank", "wait 1", "show MainUI/Main/Rank");
		string[] stages = text.Split('\n').Where(l => l.Contains("Stage  label")).Select(l => l.Trim()).ToArray();
		// With Ann at layer 4, the list reads 5, 4, 3, 0. The player's own row then adds 4 and the
		// number 2.
		Assert.Equal(new[] { "5", "4", "3", "0", "4" }, stages.Select(l => l.Split('"')[1]));
		Assert.Contains("Player\n    Number  label \"2\"\n    Name  label \"Ann\"", text);
	}

	[Fact]
	public void PlayerOutsideTheTopHundredGetsTheNumberFromTheCount()
	{
		// There are 150 players at stages 51 to 200, so P149 at 200 is first and no RankItem102
		// row is shown. Ann ranks below all of them, so her number is 151.
		var game = SaveTests.InMenu(Store(Enumerable.Range(51, 150).ToArray()));
		string text = game.DoAll("click MainUI/Main/Home/Btn_Rank", "wait 1", "show MainUI/Main/Rank");
		Assert.Contains("RankItem1  sprite  fill 1.00\n        Number  label \"1\"\n        Name  label \"P149\"", text);
		Assert.DoesNotContain("RankItem102", text);
		Assert.Contains("Player\n    Number  label \"151\"\n    Name  label \"Ann\"", text);
	}

	[Fact]
	public void SettingsSwitchMusicSoundAndLanguageWhichStaysAfterARestart()
	{
		var game = SaveTests.InMenu();
		// Each click toggles one setting. The off state shows the plain Btn_Music and Btn_Sound
		// sprites, and a second click on Music turns BGM back on.
		game.DoAll("click MainUI/Main/Home/Btn_Setting", "wait 1", "click MainUI/Main/Setting/Btn_Music", "click MainUI/Main/Setting/Btn_Sound");
		Assert.False((bool)game.Get("Data.UsersInfo.BGM"));
		Assert.False((bool)game.Get("Data.UsersInfo.Sound"));
		string off = game.Do("show MainUI/Main/Setting");
		Assert.Contains("Btn_Music  sprite Btn_Music", off);
		Assert.Contains("Btn_Sound  sprite Btn_Sound", off);
		game.Do("click MainUI/Main/Setting/Btn_Music");
		Assert.True((bool)game.Get("Data.UsersInfo.BGM"));

		Assert.Contains("Title  label \"Settings\"", game.Do("show MainUI/Main/Setting"));
		// After the language switch, the home task button must follow once Settings closes. The
		// new language and Sound off must remain after a save and restart.
		game.Do("click MainUI/Main/Setting/Btn_Language");
		Assert.Contains("Title  label \"设置\"", game.Do("show MainUI/Main/Setting"));
		Assert.Contains("label \"成就\"", game.DoAll("click MainUI/Main/Setting/Btn_Close", "wait 1", "show MainUI/Main/Home/Btn_Task"));
		game.DoAll("key Escape", "wait 1", "click MainUI/Main/Dialog/Panel/BtnYes", "wait 5");

		var again = SaveTests.InMenu(game.SavePath);
		Assert.Contains("label \"成就\"", again.Do("show MainUI/Main/Home/Btn_Task"));
		Assert.False((bool)again.Get("Data.UsersInfo.Sound"));
	}

	[Theory]
	[InlineData("Gold", 500.0)]
	[InlineData("Chip", 100)]
	public void ShopSellsGoldAndChipsForDiamondsAndRefusesWhenShort(string tab, object count)
	{
		// 60 Diamond pays for one buy of 50, leaving 10. The button then shows Btn_Lock, a click
		// is refused, and the bought 500 gold or 100 chips stay as they were.
		var game = SaveTests.InMenu(null, "<Diamond>60</Diamond>");
		game.DoAll("click MainUI/Main/StatuBar/" + tab + "/Buy", "wait 1");
		Assert.Equal("", game.Do("click MainUI/Main/Shop/" + tab + "/Btn_Buy"));
		game.Do("wait 1");
		Assert.Equal(10, game.Get("Data.UsersInfo.Diamond"));
		Assert.Equal(count, game.Get("Data.UsersInfo." + tab));
		Assert.Contains("Btn_Buy  sprite Btn_Lock", game.Do("show MainUI/Main/Shop/" + tab));
		Assert.StartsWith("disabled", game.Do("click MainUI/Main/Shop/" + tab + "/Btn_Buy"));
		Assert.Equal(count, game.Get("Data.UsersInfo." + tab));
	}

	[Fact]
	public void HerosFullSetBonusShownOnTheEquipScreenRaisesItsDPS()
	{
		// Items 102, 202, 302 and 402, all on owner 1, give the first hero a full set.
		string set = string.Concat(new[] { 102, 202, 302, 402 }.Select(id => SaveTests.Equip(id, 0, 1)));
		var game = SaveTests.InMenu(null, SaveTests.FirstHero(1) + "<Equips>" + set + "</Equips>");
		game.DoAll("click MainUI/Main/Home/Btn_Hero", "wait 1", "click MainUI/Main/Hero/HeroList/ListPanel/HeroItem1", "wait 1", "click MainUI/Main/Hero/Role/Equips/Child0", "wait 1");
		Assert.Contains("Damage bonus+20.0 %", game.Do("show MainUI/Main/Equip/Item/SuitList/Param"));
		// No chips for the level-up's 10: the hero's item locks its button as the player's would.
		Assert.Contains("Btn_LvUp  sprite Btn_Lock", game.Do("show MainUI/Main/Equip/Item/Btn_LvUp"));
		// (2 + 5 damage) * (1 + 0.1 chest + 0.2 set) * 1.1 speed = 10.01; without the set 8.47
		Assert.Contains("label \"DPS:10\"", game.Do("show MainUI/Main/Hero/Role/DMG"));
	}

	[Fact]
	public void TeamScreenTicksTheHeroesPutInTheTeamAndNoLockedHero()
	{
		// Three heroes are at level 1 and seventeen at 0, with hero 0 already sent. Clicking
		// TeamHero2 adds a second sent hero; TeamHero3 stays unticked and TeamHero4 shows Lock.
		string levels = string.Concat(Enumerable.Repeat("<int>1</int>", 3).Concat(Enumerable.Repeat("<int>0</int>", 17)));
		var game = SaveTests.InMenu(null, "<HerosLv>" + levels + "</HerosLv><SendHeros><int>0</int></SendHeros>");
		const string List = "MainUI/Main/Team/HeroList/ScrollView/Center/";
		game.DoAll("click MainUI/Main/Home/LevelCircle", "wait 1", "click " + List + "TeamHero2", "wait 1");
		Assert.Equal(2, game.Get("Data.UsersInfo.SendHeros.Count"));
		Assert.Contains("Check", game.Do("show " + List + "TeamHero1"));
		Assert.Contains("Check", game.Do("show " + List + "TeamHero2"));
		Assert.DoesNotContain("Check", game.Do("show " + List + "TeamHero3"));
		string locked = game.Do("show " + List + "TeamHero4");
		Assert.Contains("Lock", locked);
		Assert.DoesNotContain("Check", locked);
	}

	[Fact]
	public void HeroLevelUpChargesTheCostItShows()
	{
		// With 55 gold, the level-5 hero's button shows a cost of 50. Paying it leaves 5 gold and
		// the hero at level 6.
		var game = SaveTests.InMenu(null, "<Gold>55</Gold>" + SaveTests.FirstHero(5));
		string button = game.DoAll("click MainUI/Main/Home/Btn_Hero", "wait 1", "click MainUI/Main/Hero/HeroList/ListPanel/HeroItem1", "wait 1", "show MainUI/Main/Hero/Role/Btn_LvUp");
		Assert.Contains("Btn_LvUp  sprite Btn_2", button);
		Assert.Contains("Cost  label \"50\"", button);
		game.DoAll("click MainUI/Main/Hero/Role/Btn_LvUp", "wait 1");
		Assert.Equal(5.0, game.Get("Data.UsersInfo.Gold"));
		Assert.Contains("Lv.6", game.Do("show MainUI/Main/Hero/Role/Lv"));
	}

	[Fact]
	public void ChallengeDayShowsTheSameRewardAfterItWasPaid()
	{
		var game = SaveTests.InMenu(null, "<PlayerLevel>200</PlayerLevel>");
		// Plays the challenge for up to 60 tap rounds until the scene leaves Game. A normal battle
		// is then left through pause and Home, and day 0 must still show + 1.00K.
		game.DoAll("click MainUI/Main/Home/Btn_Boss", "wait 1", "click MainUI/Main/Challenge/Btn_Start", "wait 1", "click MainUI/Main/Team/Btn_Start", "wait 3");
		for (int i = 0; i < 60 && game.Do("scene").Trim() == "Game"; i++)
		{
			game.DoAll("tap 800 360", "wait 0.3");
		}
		game.DoAll("wait 5", "click MainUI/Main/Challenge/Border/Btn_Close", "wait 2", "click MainUI/Main/Home/LevelCircle", "wait 1", "click MainUI/Main/Team/Btn_Start", "wait 3");
		game.DoAll("click MainUI/Main/BtnPause", "wait 1", "click MainUI/Main/Menu/Border/Btn_Home", "wait 4", "click MainUI/Main/Home/Btn_Boss", "wait 1");
		Assert.Contains("Value  label \"+ 1.00K\"", game.Do("show MainUI/Main/Challenge/Days/Day0"));
	}

	[Fact]
	public void StoredRecordWithoutAnIdIsUpdatedNotCopied()
	{
		var game = SaveTests.InMenu(Store(3, 5, 0));
		string file = Path.Combine(game.SavePath, "LeanCloud.json");
		// Strips every "objectId" entry from the store file and deletes the save. The second start
		// finds a record named Ann with no id and must update it, so Ann appears once and ranks
		// number 2.
		File.WriteAllText(file, Regex.Replace(File.ReadAllText(file), "\"objectId\": \"\\w+\",", ""));
		File.Delete(Path.Combine(game.SavePath, "Save.xml"));
		var again = SaveTests.InMenu(game.SavePath, "<LevelLayer>4</LevelLayer>");
		Assert.Single(Regex.Matches(File.ReadAllText(file), "\"Ann\""));
		string text = again.DoAll("click MainUI/Main/Home/Btn_Rank", "wait 1", "show MainUI/Main/Rank");
		Assert.Contains("Player\n    Number  label \"2\"", text);
	}
}
