/*
 * Holds the game's balance values: reward ranges, costs, durations, the offline income curve and
 * equipment growth, with Reset producing a default set. Reset only returns a new object and never
 * assigns Instance, so its caller must store the result. Fields Reset leaves alone keep their
 * language defaults, such as EnableRotate false and ShareDiamond zero.
 */
using UnityEngine;

/// <summary>
/// 游戏的数据结构
/// </summary>
public class Config
{
    /// <summary>
    /// 单例
    /// </summary>
    public static Config Instance = null;

    /// <summary>
    /// 可以翻盘
    /// </summary>
	public bool EnableRotate;

    /// <summary>
    /// 每日已经观看的视频数量
    /// </summary>
    public int VideoMax;


    /// <summary>
    /// 每关最多敌人数量
    /// </summary>
    public int LayerMax;

    /// <summary>
    /// 神灯寿命
    /// </summary>
    public Vector2 FairyDuring;

    /// <summary>
    /// 神灯出现概率
    /// </summary>
    public int FairyChange;

    /// <summary>
    /// 看广告，获取钻石
    /// </summary>
    public int ShareDiamond;

    /// <summary>
    /// 补偿钻石
    /// </summary>
    public int Compensation_Diamond;

    /// <summary>
    /// 补偿勇气
    /// </summary>
    public int Compensation_Chip;

    /// <summary>
    /// 是否应该判断补偿
    /// </summary>
    public static bool IsCompensation;
    /// <summary>
    /// 闪冥蝶皇冠房离线收益曲线
    /// </summary>
    public AnimationCurve OfflineCurve;

    /// <summary>
    /// 开启宝箱的数量
    /// </summary>
    public int GoldChestCost;

    /// <summary>
    /// 杀死敌人金币最小
    /// </summary>
    public int EnemyGoldMin;

    /// <summary>
    /// 杀死敌人金币最大
    /// </summary>
    public int EnemyGoldMax;

    /// <summary>
    /// 杀死BOSS金币最小
    /// </summary>
    public int BossGoldMin;

    /// <summary>
    /// 杀死BOSS金币最大
    /// </summary>
    public int BossGoldMax;

    /// <summary>
    /// 赤眸大法师
    /// </summary>
    public int GoblinGoldMin;

    /// <summary>
    /// 赤眸大法师
    /// </summary>
    public int GoblinGoldMax;

    /// <summary>
    /// 超级出击持续时间
    /// </summary>
    public int SuperAttackDuring;

    /// <summary>
    /// 超级出击消耗
    /// </summary>
    public int SuperAttackCost;

    /// <summary>
    /// 秒杀消耗
    /// </summary>
    public int OneKillCost;

    /// <summary>
    /// 神器成长
    /// </summary>
    public EquipLevel SuitParam;

    /// <summary>
    /// 重置一份数据
    /// </summary>
    public static Config Reset()
    {
        var item = new Config();

        item.VideoMax = 20;
        item.GoldChestCost = 50;
        item.LayerMax = 0;
        item.FairyDuring = new Vector2(30, 60);
        item.FairyChange = 50;

        // Gold rewards come in min and max pairs that rise by target: enemies 1 to 2, bosses 2 to
        // 5, the Goblin pair 4 to 8.
        item.EnemyGoldMin = 1;
        item.EnemyGoldMax = 2;

        item.BossGoldMin = 2;
        item.BossGoldMax = 5;

        item.GoblinGoldMin = 4;
        item.GoblinGoldMax = 8;

        // The keys give 0.1 at 0, 1 at 1 and 3 at 10, so the value rises by 0.9 over the first
        // unit but only by 2 over the next nine.
        item.OfflineCurve = new AnimationCurve(new Keyframe(0f, 0.1f), new Keyframe(1f, 1f), new Keyframe(10f, 3f));

        item.SuperAttackDuring = 30;
        item.SuperAttackCost = 20;
        item.OneKillCost = 50;

        // SuitParam starts as a fresh EquipLevel whose DamageIncrease is 1; its other fields stay
        // as the EquipLevel constructor leaves them.
        item.SuitParam = new EquipLevel();
        item.SuitParam.DamageIncrease = 1;


        return item;
    }
}
