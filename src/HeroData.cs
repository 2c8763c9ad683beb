/*
 * Holds per-hero upgrade data read through XML serialization: a table of damage and gold per
 * level, growth factors for levels beyond the table, the unlock level and the skill list.
 * GetSkills returns skills in list order up to the first one whose LockLv exceeds the given level,
 * so Skills must be sorted by LockLv ascending.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 英雄强化数据
/// </summary>
public class HeroData
{
    /// <summary>
    /// ID
    /// </summary>
    public byte ID;

    /// <summary>
    /// 各个等级的参数
    /// </summary>
    public List<LevelParam> Level_Damage;

    /// <summary>
    /// 攻击时间
    /// </summary>
    public float AttackDuring;

    /// <summary>
    /// 开启等级
    /// </summary>
    public int LockLv;

    /// <summary>
    /// 伤害增幅,除原始数据表外都是1级
    /// </summary>
    public float Increase_Damage;

    /// <summary>
    /// Per-level growth factor for upgrade gold once the level table runs out; HeroManager raises
    /// it to the number of levels past the table.
    /// </summary>
    public float Increase_Gold;

    /// <summary>
    /// 技能
    /// </summary>
    public List<HeroSkill> Skills;

    /// <summary>
    /// 根据等级获取可用的技能
    /// </summary>
    public List<HeroSkill> GetSkills(int lv)
    {
        List<HeroSkill> results = new List<HeroSkill>();
        for (int i = 0; i < Skills.Count; i++)
        {
            HeroSkill skill = Skills[i];
            if (lv >= skill.LockLv)
            {
                results.Add(skill);
            }
            else
            {
                // Because of the break, a higher LockLv placed before a lower one hides the rest:
                // with LockLv 1, 10, 5 and lv 6, only the first skill is returned.
                break;
            }
        }
        return results;
    }

    public class LevelParam
    {
        public LevelParam()
        {
        }

        public LevelParam(double v, double g)
        {
            Value = v;
            Gold = g;
        }

        /// <summary>
        /// 等级对应的伤害
        /// </summary>
        [XmlAttribute("V")]
        public double Value;
        [XmlIgnore]
        public int Hex;

        /// <summary>
        /// 升级需要的金币
        /// </summary>
        [XmlAttribute("G")]
        public double Gold;
        [XmlIgnore]
        public int GoldHex;

    }
}
