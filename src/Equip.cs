/*
 * Describes an equipment item loaded from XML through short attribute names, with one EquipLevel
 * row per upgrade level. At runtime Lv indexes Levels and Level caches the current row; these
 * fields and Owner are XmlIgnore, so EquipManager fills them from user data. LevelUp spends the
 * user's chips and moves both Lv and Level forward together. ToPrint builds a description with
 * Chinese labels. EquipLevel's * operator scales the percentage bonuses, which EquipManager uses
 * for suit bonuses.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;

public class Equip
{
    /// <summary>
    /// 穿脱装备的方式
    /// </summary>
    public enum PutMethod
    {
        TakeOnPlayer = 1,
        TakeOffPlayer = 2,
        TakeOnHero = 3,
        TakeOffHero = 4
    }
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("ne")]
    public string Name;
    [XmlAttribute("ic")]
    public string Icon;
    [XmlAttribute("tp")]
    public EquipType Type;
    /// <summary>
    /// Index of the current level in Levels; it is saved through user data, not through this XML.
    /// </summary>
    [XmlIgnore]
    public int Lv;
    /// <summary>
    /// Stored as an int. EquipManager compares it with OwnerType.None, with OwnerType.Player, and
    /// with a hero's Index + 1.
    /// </summary>
    [XmlIgnore]
    public int Owner;
    /// <summary>
    /// Cached Levels[Lv]. It can be null, for example after GetNextLv returns null, and ToPrint
    /// refills it from Levels[Lv] when it is.
    /// </summary>
    [XmlIgnore]
    public EquipLevel Level;
    /// <summary>
    /// Has no XmlAttribute, so the serializer writes it as nested elements instead of attributes.
    /// </summary>
    public List<EquipLevel> Levels;
    public Equip() { }
    /// <summary>
    /// Name starts out equal to the icon string.
    /// </summary>
    public Equip(int id, EquipType type, string icon)
    {
        ID = id;
        Type = type;
        Icon = icon;
        Name = icon;
        Levels = new List<EquipLevel>();
    }
    /// <summary>
    /// Returns null at the top level. With 3 levels and Lv 2, the test 3 &lt; 3 fails, so the
    /// result is null.
    /// </summary>
    public EquipLevel GetNextLv()
    {
        EquipLevel next=null;
        if (Lv + 1 < Levels.Count)
        {
            next = Levels[Lv + 1];
        }
        return next;
    }
    /// <summary>
    /// ChipCost is read from the current level, so it is the price of leaving that level. For
    /// example, with Chip 100 and ChipCost 30, Chip becomes 70 and Lv goes up by one. On too few
    /// chips nothing changes and it returns false.
    /// </summary>
    public bool LevelUp()
    {
        bool result=false;
        if (Data.UsersInfo.Chip >= Level.ChipCost)
        {
            Data.UsersInfo.Chip -= Level.ChipCost;
            // Must run before Lv++, because GetNextLv reads Lv + 1. Reversing the two lines would
            // skip a level.
            Level = GetNextLv();
            Lv++;
            result = true;
        }
        return result;
    }
    public string ToPrint()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append("类型:");
        // A type not listed here adds no type text after the label.
        switch (Type)
        {
            case EquipType.Weapon:
                builder.Append("武器  ");
                break;
            case EquipType.Chest:
                builder.Append("衣服  ");
                break;
            case EquipType.Hat:
                builder.Append("帽子  ");
                break;
            case EquipType.Shoe:
                builder.Append("鞋子  ");
                break;
            case EquipType.Artifact:
                builder.Append("神器  ");
                break;
        }
        builder.Append(string.Format("名称:{0}  ", Name));
        // Fills Level on first use, for equips whose Level was never set.
        if (Level == null)
        {
            Level = Levels[Lv];
        }
        if (Level.Damge > 0)
        {
            builder.Append(string.Format("伤害:{0}  ", GHTool.ShowDoubleInShortString(Level.Damge)));
        }
        if (Level.DamageIncrease > 0)
        {
            builder.Append(string.Format("伤害加成:{0:f2}  ", Level.DamageIncrease));
        }
        if (Level.Crit > 0)
        {
            builder.Append(string.Format("暴击加成:{0:f2}  ", Level.Crit));
        }
        if (Level.CritDamage > 0)
        {
            builder.Append(string.Format("暴击伤害:{0:f2}  ", Level.CritDamage));
        }
        if (Level.TeamDMG > 0)
        {
            builder.Append(string.Format("英雄伤害加成:{0:f2}  ", Level.TeamDMG));
        }
        if (Level.TeamSpeed > 0)
        {
            builder.Append(string.Format("英雄速度加成:{0:f2}  ", Level.TeamSpeed));
        }
        if (Level.GoldIncrease > 0)
        {
            builder.Append(string.Format("金币加成:{0:f2}  ", Level.GoldIncrease));
        }
        if (Level.ChipIncrease > 0)
        {
            builder.Append(string.Format("碎片加成:{0:f2}  ", Level.ChipIncrease));
        }
        if (Level.SoulIncrease > 0)
        {
            builder.Append(string.Format("灵魂加成:{0:f2}  ", Level.SoulIncrease));
        }
        if (Level.SkillCD > 0)
        {
            builder.Append(string.Format("技能冷却:{0:f2}  ", Level.SkillCD));
        }
        if (Level.BossDMG > 0)
        {
            builder.Append(string.Format("Boss受伤加成:{0:f2}  ", Level.BossDMG));
        }
        return builder.ToString();
    }
}
/// <summary>
/// One upgrade level: chip cost, worth, flat damage and percentage bonuses, read from short XML
/// attributes.
/// </summary>
public class EquipLevel
{
    [XmlAttribute("cc")]
    public int ChipCost;
    [XmlAttribute("wh")]
    public int Worth;
    [XmlAttribute("de")]
    public double Damge;
    [XmlIgnore]
    public int DamageHex;
    [XmlAttribute("di")]
    public float DamageIncrease;
    [XmlAttribute("ct")]
    public float Crit;
    [XmlAttribute("cd")]
    public float CritDamage;
    [XmlAttribute("hd")]
    public float TeamDMG;
    [XmlAttribute("hs")]
    public float TeamSpeed;
    [XmlAttribute("gi")]
    public float GoldIncrease;
    [XmlAttribute("ci")]
    public float ChipIncrease;
    [XmlAttribute("si")]
    public float SoulIncrease;
    [XmlAttribute("sc")]
    public float SkillCD;
    [XmlAttribute("sd")]
    public float SkillDuring;
    [XmlAttribute("bg")]
    public float BossDMG;

    public EquipLevel() { }
    /// <summary>
    /// Builds a new level from the percentage fields only. ChipCost, Worth, Damge and DamageHex
    /// stay 0, so a scaled level adds no flat damage. For example, Crit 0.1 * 0.5 gives 0.05.
    /// </summary>
    public static EquipLevel operator *(EquipLevel lv, float num)
    {
        return new EquipLevel
        {
            DamageIncrease = lv.DamageIncrease * num,
            Crit = lv.Crit * num,
            CritDamage = lv.CritDamage * num,
            TeamDMG = lv.TeamDMG * num,
            TeamSpeed = lv.TeamSpeed * num,
            GoldIncrease = lv.GoldIncrease * num,
            ChipIncrease = lv.ChipIncrease * num,
            SoulIncrease = lv.SoulIncrease * num,
            SkillCD = lv.SkillCD * num,
            SkillDuring = lv.SkillDuring * num,
            BossDMG = lv.BossDMG * num
        };
    }
}
