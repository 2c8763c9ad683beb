/// <summary>
/// 奖励类型
/// </summary>
public enum RewardType
{
    Gold,
    Chip,
    Diamond
}
