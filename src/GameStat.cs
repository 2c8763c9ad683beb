/*
 * Keeps running totals of player activity in the shared Stats record and forwards most events to
 * TaskManager.Notify so the matching task can advance. Stats must be assigned before any method
 * runs. GetDiamond and Damage change only the totals, and DPS records only new highs.
 */
using UnityEngine;

public class GameStat
{
	public static Data.Stat Stats;

	/// <summary>
	/// 升级结果
	/// </summary>
	public static void LevelUp (int upCount)
	{
		Stats.PlayerLevel += upCount;

		// The task advances by the number of levels gained, not by one.
		TaskManager.Notify (TaskType.PlayerLevel, upCount);
	}

	/// <summary>
	/// 升阶，转生。
	/// </summary>
	public static void Evolut ()
	{
		Stats.EvolutionCount++;

		TaskManager.Notify (TaskType.Evolution, 1);
	}

	/// <summary>
	/// 获取金币
	/// </summary>
	public static void GetGold (double gold)
	{
		// The gold amount is passed as the task increment, so the gold task tracks total gold
		// earned.
		Stats.Gold += gold;

		TaskManager.Notify (TaskType.GetGold, gold);
	}

	/// <summary>
	/// 获取硬币
	/// </summary>
	public static void GetChip (int count)
	{
		Stats.Chip += count;

		TaskManager.Notify (TaskType.GetChip, count);
	}

	/// <summary>
	/// 获取钻石
	/// </summary>
	public static void GetDiamond (int count)
	{
		Stats.Diamond += count;
	}

	/// <summary>
	/// 获取离线奖励。
	/// </summary>
	public static void OfflineReward ()
	{
		Stats.OfflineCount++;

		TaskManager.Notify (TaskType.OfflineReward);
	}

	/// <summary>
	/// 得到神器
	/// </summary>
	public static void GetArtifact ()
	{
		Stats.ArtifactCount++;

		TaskManager.Notify (TaskType.GetArtifact);
	}

	/// <summary>
	/// 杀死怪物，哥布林，BOSS的个数。
	/// </summary>
	public static void KillEnemy (Enemy enemy)
	{
		Stats.Enemy++;

		TaskManager.Notify (TaskType.KillEnemy);

		// Every kill counts as an enemy; goblins and bosses also advance their own count and task.
		if (enemy.Type == EnemyType.Goblin) {
			Stats.Goblin++;

			TaskManager.Notify (TaskType.KillGoblin);
		} else if (enemy.Type == EnemyType.Boss) {
			Stats.Boss++;

			TaskManager.Notify (TaskType.KillBoss);
		}
	}

	/// <summary>
	/// 得到精灵次数
	/// </summary>
	public static void GetFairy ()
	{
		Stats.Fairy++;

		TaskManager.Notify (TaskType.ClickFairy);
	}

	/// <summary>
	/// 一击必杀次数
	/// </summary>
	public static void OneKillCount ()
	{
		Stats.OneKillCount++;

		TaskManager.Notify (TaskType.OneKillCount);
	}

	/// <summary>
	/// 英雄个数
	/// </summary>
	public static void HeroCount ()
	{
		Stats.HeroCount++;

		TaskManager.Notify (TaskType.HeroCount);
	}

	/// <summary>
	/// 历史最高DPS
	/// </summary>
	public static void DPS (double dps)
	{
		// Only a new high is stored and reported; the DPS task keeps the highest value sent rather
		// than adding them up.
		if (Stats.DPS < dps) {

			Stats.DPS = dps;
			TaskManager.Notify (TaskType.MaxDps, dps);
		}
	}


	/// <summary>
	/// 总伤害
	/// </summary>
	public static void Damage (double damage)
	{
		// Damage adds to the total without notifying any task.
		Stats.TotalDMG += damage;
	}

	/// <summary>
	/// 点击次数
	/// </summary>
	public static void Click ()
	{
		Stats.ClickCount++;

		TaskManager.Notify (TaskType.ClickCount);
	}

	/// <summary>
	/// 关卡进度
	/// 
	/// </summary>
	public static void PassLevel ()
	{
		Stats.LevelCount++;

		TaskManager.Notify (TaskType.LevelProgress);
	}
}
