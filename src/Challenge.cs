/*
 * Defines the seven daily boss stages, each with hit points, a reward and a 60-second limit, and
 * builds and saves the default list. A stage's index is the user's challenge level, so list order
 * is play order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 每日挑战
/// </summary>
public class Challenge 
{
    /// <summary>
    /// 挑战的关卡
    /// </summary>
    public List<Level> Levels;

    /// <summary>
    /// 创建
    /// </summary>
    public static Challenge Create()
    {
        var item = new Challenge();

        item.Levels = new List<Level>();

        // HP grows a thousandfold per stage, from 1e3 to 1e21, while rewards move from gold to
        // chips to diamonds.
        item.Levels.Add(new Level(PrefabKey.Boss.BoLo, 1000, RewardType.Gold, 1000));
        item.Levels.Add(new Level(PrefabKey.Boss.BoLo, 1000*1000, RewardType.Gold, 5000));
        item.Levels.Add(new Level(PrefabKey.Boss.BoLo, 1000*1000*1000, RewardType.Gold, 10000));

        // The l suffix makes the last multiplication long, so 1e9 times 1000 does not wrap the way
        // int arithmetic would.
        item.Levels.Add(new Level(PrefabKey.Boss.BoLo, 1000 * 1000 * 1000 * 1000l, RewardType.Chip, 100));
        item.Levels.Add(new Level(PrefabKey.Boss.BoLo, 1000 * 1000 * 1000 * 1000l * 1000, RewardType.Chip, 300));

        item.Levels.Add(new Level(PrefabKey.Boss.BoLo, 1000 * 1000 * 1000 * 1000l * 1000 * 1000, RewardType.Diamond, 50));
        // This product reaches 1e21, beyond long's range of about 9.2e18, so the d suffix switches
        // the arithmetic to double.
        item.Levels.Add(new Level(PrefabKey.Boss.BoLo, 1000 * 1000 * 1000 * 1000d * 1000 * 1000 * 1000, RewardType.Diamond, 200));

        Persistence.SaveChallenge(item);

        return item;
    }

    /// <summary>
    /// 每日挑战的关卡
    /// </summary>
    public class Level
    {
        /// <summary>
        /// Boss索引
        /// </summary>
        public int Boss;

        /// <summary>
        /// 生命值
        /// </summary>
        public double HP;

        /// <summary>
        /// 生命值
        /// </summary>
        [XmlIgnore]
        public int HPHex;

        /// <summary>
        /// 奖励
        /// </summary>
        public Reward Reward;

        /// <summary>
        /// 战斗时间限制
        /// </summary>
        public int TimeLimit;

        /// <summary>
        /// XML deserialization creates a Level through this public parameterless constructor before
        /// it fills in the fields.
        /// </summary>
        public Level()
        {

        }

        public Level(PrefabKey.Enemy boss, double hp, RewardType type, double reward)
        {
            this.Boss = (int)boss;
            this.HP = hp;
            this.Reward = new Reward(type, reward);

            this.TimeLimit = 60;
        }

        public Level(PrefabKey.Boss boss, double hp, RewardType type, double reward)
        {
            this.Boss = (int)boss;
            this.HP = hp;
            this.Reward = new Reward(type, reward);

            this.TimeLimit = 60;
        }
    }
}
