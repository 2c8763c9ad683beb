/*
 * Drives the game with text commands and checks the battle: taps that hurt the enemy, coins and
 * souls dropped by a killed enemy, shell and melee hero attacks, the slash skill's cooldown, haste
 * on the hero DPS label, and equipment drops on replay. Each test starts from
 * StartTests.FirstLaunch or SaveTests.InMenu and sends commands such as tap, click, wait, frames
 * and show through Do and DoAll. Game state is read and written by dotted paths with Get, Set and
 * Call. Pool, HP and WithHero wrap the common reads and setup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The battle: the touch, the drops, the heroes' and the player's attack events.
/// </summary>
public class BattleTests
{
	public const string CloseGuide = "click MainUI/Main/Guide/Panel/Button";
	const string Enemy = "LevelManager.Instance.EnemyCurrent";

	/// <summary>
	/// The pooled instances of a prefab id.
	/// </summary>
	public static List<dynamic> Pool(GameRun game, int key)
	{
		var pools = (IDictionary)game.Get("PoolManager.Pools");
		// A key with no pool yet gives an empty list, which lets a test assert that nothing of
		// that id was spawned.
		return pools.Contains(key) ? ((IEnumerable)pools[key]).Cast<dynamic>().ToList() : new List<dynamic>();
	}

	static double HP(GameRun game)
	{
		return (double)game.Get(Enemy + ".HP");
	}

	/// <summary>
	/// Sends one hero to the battle and makes the enemy too strong to die.
	/// </summary>
	static GameRun WithHero(int index)
	{
		var game = StartTests.FirstLaunch(g =>
		{
			((int[])g.Get("Data.UsersInfo.HerosLv"))[index] = 1;
			g.Call("Data.UsersInfo.SendHeros.Add", index);
		});
		// An HP of 1e9 keeps the enemy alive through the waits, and the tests compare against this
		// exact number to see whether any damage landed.
		game.Set(Enemy + ".HP", 1e9);
		return game;
	}

	[Fact]
	public void TapHitsTheTouchAreaAndTheAttackReturnsToIdle()
	{
		var game = StartTests.FirstLaunch();
		double hp = HP(game);
		game.DoAll(CloseGuide, "tap 800 360", "frames 1");
		Assert.True(HP(game) < hp);
		Assert.Contains("LiYa  spine GongJi1", game.Do("show LiYa"));
		Assert.Contains("LiYa  spine DaiJi", game.DoAll("wait 1", "show LiYa"));
	}

	[Fact]
	public void DeadEnemyDropsCoinsThatLandFlyToTheCounterAndAddGold()
	{
		var game = StartTests.FirstLaunch();
		game.Do(CloseGuide);
		bool goblin = game.Get(Enemy + ".Type").ToString() == "Goblin";
		double golds = (double)game.Get("LevelManager.Instance.LevelCurrent." + (goblin ? "GoblingGolds" : "EnemyGolds"));
		int souls = (int)game.Get("LevelManager.Instance.LevelCurrent.Souls");
		// An HP of 0.5 makes the single tap below kill the enemy.
		game.Set(Enemy + ".HP", 0.5);
		game.DoAll("tap 800 360", "wait 2");
		List<dynamic> coins = Pool(game, 500);
		Assert.NotEmpty(coins);
		Assert.All(coins, c => Assert.True(c.activeSelf));
		// Two seconds after the kill, the coins must still be out and gold still zero. Five
		// seconds later they must all be inactive, and gold must equal the level's reward to six
		// decimal places.
		Assert.Equal(0.0, (double)game.Get("Data.UsersInfo.Gold"));

		game.Do("wait 5");
		Assert.All(coins, c => Assert.False(c.activeSelf));
		Assert.Equal(golds, (double)game.Get("Data.UsersInfo.Gold"), 6);
		Assert.True((int)game.Get("LevelManager.Instance.LevelCurrent.Souls") > souls);
		Assert.All(Pool(game, 510), s => Assert.False(s.activeSelf));
	}

	[Fact]
	public void ShellHeroHurtsTheEnemyOnAHitAndAMissedShellGoesBack()
	{
		var game = WithHero(1);
		game.Do("wait 2");
		Assert.Equal(1e9, HP(game));
		Assert.Empty(Pool(game, 303));
		game.DoAll(CloseGuide, "wait 4");
		Assert.True(HP(game) < 1e9);
		Assert.NotEmpty(Pool(game, 303));

		// The enemy is kept as a reference before its slot is cleared, so its HP can still be read
		// once the shells have nothing to hit.
		dynamic enemy = game.Get(Enemy);
		double hp = enemy.HP;
		game.Call(Enemy + ".SetVisible", false);
		game.Set(Enemy, null);
		game.Do("wait 3");
		Assert.All(Pool(game, 303), s => Assert.False(s.activeSelf));
		Assert.Equal(hp, (double)enemy.HP);
	}

	[Fact]
	public void MeleeHeroHurtsTheEnemyThroughItsAttackEventAndReturnsToIdle()
	{
		var game = WithHero(0);
		game.DoAll(CloseGuide, "wait 4");
		Assert.True(HP(game) < 1e9);
		string hero = "";
		for (int i = 0; i < 30 && !hero.Contains("spine DaiJi"); i++)
		{
			hero = game.DoAll("frames 1", "show YeManRen(Clone)");
		}
		Assert.Contains("spine DaiJi", hero);
	}

	[Fact]
	public void SlashSkillHurtsThroughThePlayersEventOnceUntilItsCooldownEnds()
	{
		var game = StartTests.FirstLaunch(g => ((int[])g.Get("Data.UsersInfo.SkillLv"))[0] = 1);
		game.Set(Enemy + ".HP", 1e9);
		double damage = (double)game.Get("PlayerManager.PlayInfo.Damage");
		game.DoAll(CloseGuide, "click MainUI/Main/SkillBar/Skill0", "frames 1");
		Assert.Contains("LiYa  spine ZhangSha", game.Do("show LiYa"));
		game.DoAll("wait 1", "click MainUI/Main/SkillBar/Skill0", "wait 1");
		// The expected loss is three times PlayInfo.Damage from the one slash. The second click
		// falls inside the cooldown and must add nothing.
		Assert.Equal(1e9 - damage * 3, HP(game));
		Assert.Contains("LiYa  spine DaiJi", game.Do("show LiYa"));
	}

	[Fact]
	public void HasteRaisesTheHeroDpsLabelByHalf()
	{
		var game = StartTests.FirstLaunch(g =>
		{
			((int[])g.Get("Data.UsersInfo.HerosLv"))[0] = 1;
			g.Call("Data.UsersInfo.SendHeros.Add", 0);
			((int[])g.Get("Data.UsersInfo.SkillLv"))[4] = 1;
		});
		Assert.Contains("Value  label \"2\"", game.DoAll(CloseGuide, "wait 1", "show MainUI/Main/DPS/Hero"));
		// Haste raises the label by half, from 2 to 3.
		Assert.Contains("Value  label \"3\"", game.DoAll("click MainUI/Main/SkillBar/Skill4", "wait 1", "show MainUI/Main/DPS/Hero"));
	}

	[Fact]
	public void StageWhoseArtifactIsOwnedStillDropsEquipment()
	{
		var game = SaveTests.InMenu(null, "<LevelLayer>2</LevelLayer><PlayerLevel>200</PlayerLevel><Equips>" + SaveTests.Equip(502, 0, -1) + "</Equips>");
		game.DoAll("click MainUI/Main/Home/LevelCircle", "wait 1", "click MainUI/Main/Team/Btn_Start", "wait 3");
		var drops = new List<string>();
		for (int clear = 0; clear < 10 && !drops.Contains("Chest_1"); clear++)
		{
			// Each clear taps up to 100 times, 0.3 s apart, until the win report shows. The outer
			// loop stops after 10 clears or as soon as a Chest_1 drop is seen.
			for (int i = 0; i < 100 && !game.Do("show MainUI/Main/ReportWin").Contains("ReportWin"); i++)
			{
				game.DoAll("tap 800 360", "wait 0.3");
			}
			string item = game.DoAll("wait 5", "show MainUI/Main/ReportWin/ChestOpen/Mask/Item");
			// When the pattern does not match, the group value is an empty string, and that is
			// what gets added to drops.
			drops.Add(Regex.Match(item, "Item  sprite (\\w+)").Groups[1].Value);
			game.DoAll("click MainUI/Main/ReportWin/Btn_Replay", "wait 3");
		}
		Assert.Contains("Chest_1", drops);
		Assert.Contains("Stage 2", game.Do("show MainUI/Main/SceneName"));
	}
}
