/*
 * Player configuration loaded by Persistence.LoadPlayer. It holds the crit limits, the growth
 * factors, a per-level damage and gold table, and one SkillInfo list per skill, indexed by skill
 * level.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class PlayerData
{
    public int InitCrit;
    public int CritMax;
    public float CritDamage;
    public float Increase_Damage;
    public float Increase_Gold;
    public List<LevelParam> Level_Damage;
    public List<SkillInfo> Level_Slash;
    public List<SkillInfo> Level_Fanatical;
    public List<SkillInfo> Level_Avatar;
    public List<SkillInfo> Level_Crit;
    public List<SkillInfo> Level_SpeedUp;
    public List<SkillInfo> Level_Anger;

    /// <summary>
    /// One row per player level. V and G are read as XML attributes, and the serializer skips Hex
    /// and GoldHex.
    /// </summary>
    public class LevelParam
    {
        [XmlAttribute("V")]
        public double Value;

        [XmlIgnore]
        public int Hex;

        [XmlAttribute("G")]
        public double Gold;

        [XmlIgnore]
        public int GoldHex;
    }
}
