/*
 * Starts menu runs on seeded saves and clicks through the evolution dialog and three won reports.
 * It checks the click text and user info for when the dialog may open, and checks that each report
 * offers three chests that open.
 */
using System.IO;
using Xunit;

/// <summary>
/// What the scenes and their clips hold: the evolution dialog and the report's chests.
/// </summary>
public class SceneContentTests
{
	const string Player = "MainUI/Main/Player";
	const string EvolutionButton = Player + "/ListPanel/SkillList/ScrollView/Center/SkillItem(Clone)[7]/Btn_LvUp";
	const string Report = "MainUI/Main/ReportWin";

	[Fact]
	public void EvolutionDialogOpensOnlyFromItsButtonAtItsLevel()
	{
		var game = SaveTests.InMenu(null, "<Gold>100000</Gold><PlayerLevel>28</PlayerLevel><Equips>" + SaveTests.Equip(501, 0, -1) + "</Equips>");
		var log = new StringWriter();
		// Engine output goes to this writer so the last assert can check that no exception was
		// logged.
		game.Set("Engine.Out", log);
		game.DoAll("click MainUI/Main/Home/Btn_Player", "wait 1");
		// At level 28 the dialog's Yes is hidden and the evolution button is disabled. After one
		// player level-up, No closes the dialog with no change, while Yes evolves the player,
		// resets PlayerLevel to 1 and stays in Menu.
		Assert.StartsWith("inactive", game.Do("click " + Player + "/Evolute/Panel/BtnYes"));
		Assert.StartsWith("disabled", game.Do("click " + EvolutionButton));

		game.DoAll("click " + Player + "/Role/Btn_LvUp", "wait 1");
		Assert.Equal("", game.DoAll("click " + EvolutionButton, "wait 1", "click " + Player + "/Evolute/Panel/BtnNo", "wait 1"));
		Assert.StartsWith("inactive", game.Do("click " + Player + "/Evolute/Panel/BtnYes"));
		Assert.Equal(0, game.Get("Data.UsersInfo.EvolutionCount"));

		Assert.Equal("", game.DoAll("click " + EvolutionButton, "wait 1", "click " + Player + "/Evolute/Panel/BtnYes", "wait 1"));
		Assert.Equal(1, game.Get("Data.UsersInfo.EvolutionCount"));
		Assert.Equal(1, game.Get("Data.UsersInfo.PlayerLevel"));
		Assert.Equal("Menu", game.Do("scene"));
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void EveryReportInOneBattleOffersThreeChests()
	{
		var game = SaveTests.InMenu(null, "<PlayerLevel>28</PlayerLevel>");
		game.DoAll("click MainUI/Main/Home/LevelCircle", "wait 1", "click MainUI/Main/Team/Btn_Start", "wait 3");
		for (int clear = 1; clear <= 3; clear++)
		{
			for (int i = 0; i < 100 && game.Do("show " + Report) == ""; i++)
			{
				game.DoAll("tap 800 360", "wait 0.3");
			}
			string report = game.Do("show " + Report);
			Assert.Contains("Chest_1", report);
			Assert.Contains("Chest_2", report);
			Assert.Contains("Chest_3", report);
			// Up to fifteen clicks on Chest_2, 0.1 seconds apart. The report must never list
			// ChestOpen together with Chest_2, and ChestOpen must appear by the end.
			for (int i = 0; i < 15; i++)
			{
				game.DoAll("click " + Report + "/Chest_2", "wait 0.1");
				report = game.Do("show " + Report);
				Assert.False(report.Contains("ChestOpen") && report.Contains("Chest_2"), report);
			}
			Assert.Contains("ChestOpen", report);
			Assert.Equal("", game.DoAll("click " + Report + "/Btn_Next", "wait 1"));
		}
		Assert.Equal(4, game.Get("Data.UsersInfo.LevelLayer"));
	}
}
