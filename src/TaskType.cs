/// <summary>
/// 成就类型，顺序即任务列表的下标
/// </summary>
public enum TaskType
{
    /// <summary>
    /// Implicit values run from 0 here to 14 at LevelProgress; inserting a member shifts every
    /// later value.
    /// </summary>
    PlayerLevel,
    Evolution,
    GetGold,
    GetChip,
    OfflineReward,
    GetArtifact,
    KillEnemy,
    KillGoblin,
    KillBoss,
    ClickFairy,
    OneKillCount,
    HeroCount,
    MaxDps,
    ClickCount,
    LevelProgress
}
