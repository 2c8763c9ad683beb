/*
 * Checks the labels on the load, name-entry and menu screens against the language file, the short
 * number format, the pause menu's time stop, the back key's save and quit, and where damage
 * numbers appear. RawKeys reduces show output to label texts that look untranslated. InBattle
 * reaches the Game scene from a saved menu start and is shared by the pause and damage tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Labels from the language file, short numbers, the pause menu, the back key and the
/// rising damage numbers.
/// </summary>
public class LanguageTests
{
	/// <summary>
	/// The label texts in a show output that are a key of the language file (and not its own
	/// value) or look like a key that the file lacks (CamelCase words, or words joined by - or _).
	/// </summary>
	static List<string> RawKeys(string shown)
	{
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Language", "English.txt");
		// Each line is split at its first '=' only. A key whose value equals itself is dropped,
		// because showing it is correct text: "Ranking=Ranking" adds nothing, while
		// "Title_Rank=Ranking" adds Title_Rank.
		var keys = File.ReadAllLines(file).Where(l => l.Contains('=')).Select(l => l.Split('=', 2))
			.Where(p => p[0] != p[1]).Select(p => p[0]).ToHashSet();
		// The first branch needs two or more capitalised words, so "MainMenu" matches but
		// "Ranking" does not. The second branch matches joined names such as "btn_close" but not
		// text with spaces.
		var key = new Regex(@"^([A-Z][a-z]+){2,}$|^\w+[-_]\w+$");
		return Regex.Matches(shown, "label \"([^\"]*)\"").Select(m => m.Groups[1].Value)
			.Where(t => keys.Contains(t) || key.IsMatch(t)).Distinct().ToList();
	}

	[Fact]
	public void EveryLabelInLoadGameAndMenuComesFromTheLanguageFile()
	{
		var first = new GameRun();
		first.Set("Data.UsersInfo.Language", "English");
		// Output from both shows is kept, so the load screen and the screens after the name entry
		// are all checked.
		string shown = first.DoAll("wait 6", "show", StartTests.Name + " Ann", StartTests.Yes, "wait 3", "tap 800 360", "wait 1", "show");

		var game = SaveTests.InMenu(null, "<Language>English</Language>");
		shown += game.Do("show");
		// The list holds pairs of buttons. screens[2*i] opens names[i] from Home and
		// screens[2*i+1] closes it; for example, i=5 clicks Btn_Boss, shows Challenge, then clicks
		// Border/Btn_Close.
		string[] screens = { "Btn_Player", "ListPanel/Btn_Close", "Btn_Hero", "HeroList/Btn_Close", "Btn_Task", "Btn_Close",
			"Btn_Rank", "Btn_Close", "Btn_Setting", "Btn_Close", "Btn_Boss", "Border/Btn_Close" };
		string[] names = { "Player", "Hero", "Task", "Rank", "Setting", "Challenge" };
		for (int i = 0; i < names.Length; i++)
		{
			shown += game.DoAll("click MainUI/Main/Home/" + screens[2 * i], "wait 1", "show MainUI/Main/" + names[i]);
			game.DoAll("click MainUI/Main/" + names[i] + "/" + screens[2 * i + 1], "wait 1");
		}
		shown += game.DoAll("click MainUI/Main/StatuBar/Gold/Buy", "wait 1", "show MainUI/Main/Shop");
		Assert.DoesNotContain("no object", shown);
		Assert.DoesNotContain("inactive", shown);
		Assert.Contains("label \"Achievements\"", shown);
		Assert.Contains("label \"Ranking\"", shown);
		Assert.Empty(RawKeys(shown));
	}

	[Fact]
	public void LargeNumbersShowShort()
	{
		var game = SaveTests.InMenu(null, "<Gold>1234567890123</Gold>");
		Assert.Contains("label \"1.23T\"", game.Do("show MainUI/Main/StatuBar/Gold/Value"));
		// Values under 1000 drop their fraction (999.99 gives 999). From 1000 up, two decimals and
		// a unit follow, and 999999 gives 999.99K rather than a rounded-up 1000.00K.
		Func<double, string> text = v => (string)game.Call("GHTool.ShowDoubleInShortString", v);
		Assert.Equal("999", text(999.99));
		Assert.Equal("1.00K", text(1000));
		Assert.Equal("999.99K", text(999999));
		var units = new HashSet<string>();
		// Each power of 1000 must print as 1.00 plus a unit. HashSet.Add returns false on a
		// repeat, so every step needs a new unit.
		for (double v = 1e15; v <= 1e45; v *= 1000)
		{
			Assert.Matches(@"^1\.00[^\d.]+$", text(v));
			Assert.True(units.Add(text(v)));
		}
	}

	/// <summary>
	/// A battle started from the menu, where the first-game guide is done.
	/// </summary>
	static GameRun InBattle()
	{
		var game = SaveTests.InMenu();
		game.DoAll("click MainUI/Main/Home/LevelCircle", "wait 1", "click MainUI/Main/Team/Btn_Start", "wait 3");
		Assert.Equal("Game", game.Do("scene").Trim());
		return game;
	}

	[Fact]
	public void PauseMenuStopsTimeAndResumes()
	{
		var game = InBattle();
		game.DoAll("click MainUI/Main/BtnPause", "wait 1");
		// While paused, timeScale is 0 and the countdown reads the same after three seconds.
		// Closing the menu restores 1, and a second close reports inactive.
		Assert.Equal(0f, game.Get("Time.timeScale"));
		string count = game.Do("show MainUI/Main/LevelBar/CountTime");
		Assert.Equal(count, game.DoAll("wait 3", "show MainUI/Main/LevelBar/CountTime"));
		game.DoAll("click MainUI/Main/Menu/Border/Btn_Close", "wait 1");
		Assert.Equal(1f, game.Get("Time.timeScale"));
		Assert.StartsWith("inactive", game.Do("click MainUI/Main/Menu/Border/Btn_Close"));
		Assert.NotEqual(count, game.DoAll("wait 3", "show MainUI/Main/LevelBar/CountTime"));
	}

	[Fact]
	public void BackKeyAsksAndYesSavesThenQuitsAfterTheDelay()
	{
		var game = SaveTests.InMenu();
		// Within three seconds of Yes, the offline time must be in Save.xml, while the quit
		// request only comes after another 1.5 seconds.
		Assert.Contains("Exit the game?", game.DoAll("key Escape", "wait 1", "show MainUI/Main/Dialog"));
		game.DoAll("click MainUI/Main/Dialog/Panel/BtnYes", "wait 3");
		Assert.Contains("<OfflineTime>" + game.Get("Data.UsersInfo.OfflineTime") + "<", File.ReadAllText(Path.Combine(game.SavePath, "Save.xml")));
		Assert.NotEqual(0L, game.Get("Data.UsersInfo.OfflineTime"));
		Assert.False((bool)game.Get("EngineHost.QuitRequested"));
		game.Do("wait 1.5");
		Assert.True((bool)game.Get("EngineHost.QuitRequested"));
	}

	[Fact]
	public void DamageNumbersRiseOverTheEnemy()
	{
		var game = InBattle();
		game.DoAll("tap 800 360", "frames 2");
		dynamic hud = game.Call("GameObject.Find", "MainUI/Main/HUD");
		var shown = new List<dynamic>();
		for (int i = 0; i < (int)hud.transform.childCount; i++)
		{
			if ((bool)hud.transform.GetChild(i).gameObject.activeSelf)
				shown.Add(hud.transform.GetChild(i));
		}
		dynamic number = Assert.Single(shown);
		Assert.Matches("label \"\\d+\"", game.Do("show MainUI/Main/HUD"));
		dynamic enemy = game.Call("Camera.main.WorldToScreenPoint", game.Get("LevelManager.Instance.EnemyCurrent.HUD.position"));
		dynamic at = game.Call("HUD.GetWorldPos", number);
		dynamic screen = game.Call("Camera.main.WorldToScreenPoint", at);
		// The number must sit within 21 pixels sideways and 0 to 20 pixels above the enemy's HUD
		// point. Half a second later its local y must have risen by more than 30.
		Assert.InRange((float)(screen.x - enemy.x), -21f, 21f);
		Assert.InRange((float)(screen.y - enemy.y), 0f, 20f);
		float y = number.localPosition.y;
		game.Do("wait 0.5");
		Assert.True(number.localPosition.y > y + 30);
	}
}
