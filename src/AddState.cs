/*
 * Collects additive stat bonuses from hero skills and equipment levels into one object. The
 * StateType chosen at construction decides which source fields feed which of its own fields.
 * SetSkill and SetEquip only ever add, so a caller must call Reset before summing again, or the
 * totals grow with every pass. The + operator folds a second state into the first in place, and
 * ToPrint lists only the fields that are above zero.
 */
using System;
using System.Xml.Serialization;
using System.Text;

public class AddState
{
    /// <summary>
    /// Set once by the constructor; it picks the branch that SetSkill and SetEquip take.
    /// </summary>
    public StateType Type;
    /// <summary>
    /// Flat damage is kept as a double and is only added to by SetEquip (Hero and Player branches)
    /// and by +. SetSkill never touches it.
    /// </summary>
    public double Damage;
    public float DamageIncrease;
    public float SpeedUp;
    public float Crit;
    public float CritDamage;
    public float BossDMG;
    public float SkillCD;
    public float SkillDuring;
    public float GoldIncrease;
    public float ChipIncrease;
    public float SoulIncrease;
    /// <summary>
    /// Hero and Global both write DamageIncrease, SpeedUp and BossDMG, but from different source
    /// fields: Hero uses PowerUp/SpeedUp/BossDMG, while Global uses the Team* values.
    /// </summary>
    public enum StateType
    {
        Hero,
        Player,
        Global
    }
    public AddState(StateType type)
    {
        Type = type;
    }
    /// <summary>
    /// Zeroes every accumulated field but keeps Type. Without it, a second round of
    /// SetSkill/SetEquip calls would stack onto the old totals.
    /// </summary>
    public void Reset()
    {
        Damage = 0;
        DamageIncrease = 0;
        SpeedUp = 0;
        Crit = 0;
        CritDamage = 0;
        BossDMG = 0;
        SkillCD = 0;
        SkillDuring = 0;
        GoldIncrease = 0;
        ChipIncrease = 0;
        SoulIncrease = 0;
    }
    /// <summary>
    /// Adds this skill's values to the fields chosen by Type. For example, a Hero state given a
    /// skill with PowerUp 0.1 twice ends with DamageIncrease 0.2.
    /// </summary>
    public void SetSkill(HeroSkill skill)
    {
        switch (Type)
        {
            case StateType.Hero:
                DamageIncrease += skill.PowerUp;
                SpeedUp += skill.SpeedUp;
                BossDMG += skill.BossDMG;
                break;
            case StateType.Player:
                DamageIncrease += skill.PlayerDMG;
                BossDMG += skill.PlayerBossDMG;
                Crit += skill.PlayerCrit;
                CritDamage += skill.PlayerCritDamage;
                SkillCD += skill.SkillCD;
                SkillDuring += skill.SkillDuring;
                GoldIncrease += skill.GoldIncrease;
                ChipIncrease += skill.ChipIncrease;
                SoulIncrease += skill.SoulIncrease;
                break;
            case StateType.Global:
                DamageIncrease += skill.TeamDMG;
                SpeedUp += skill.TeamSpeed;
                BossDMG += skill.TeamBossDMG;
                break;
        }
    }
    /// <summary>
    /// Reads equip.Level, so the equip must already have its current level row set, as
    /// EquipManager.GetEquip does; a null Level throws.
    /// </summary>
    public void SetEquip(Equip equip)
    {
        EquipLevel level = equip.Level;
        switch (Type)
        {
            case StateType.Hero:
                Damage+= level.Damge;
                DamageIncrease += level.DamageIncrease;
                BossDMG += level.BossDMG;
                break;
            case StateType.Player:
                Damage += level.Damge;
                DamageIncrease += level.DamageIncrease;
                BossDMG += level.BossDMG;
                Crit += level.Crit;
                CritDamage += level.CritDamage;
                SkillCD += level.SkillCD;
                SkillDuring += level.SkillDuring;
                GoldIncrease += level.GoldIncrease;
                ChipIncrease += level.ChipIncrease;
                SoulIncrease += level.SoulIncrease;
                break;
            // A Global state takes no flat damage and no BossDMG from equipment, only the team
            // damage and speed bonuses.
            case StateType.Global:
                DamageIncrease += level.TeamDMG;
                SpeedUp += level.TeamSpeed;
                break;
        }
    }
    /// <summary>
    /// Fields at zero or below are skipped. Floats print with two decimals; Damage goes through
    /// GHTool.ShowDoubleInShortString.
    /// </summary>
    public string ToPrint()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(string.Format("Type:{0} ", Type));
        if (Damage > 0)
        {
            builder.Append(string.Format("Damage:{0} ", GHTool.ShowDoubleInShortString(Damage)));
        }
        if (DamageIncrease > 0)
        {
            builder.Append(string.Format("DamageIncrease:{0:f2} ", DamageIncrease));
        }
        if (SpeedUp > 0)
        {
            builder.Append(string.Format("SpeedUp:{0:f2} ", SpeedUp));
        }
        if (Crit > 0)
        {
            builder.Append(string.Format("Crit:{0:f2} ", Crit));
        }
        if (CritDamage > 0)
        {
            builder.Append(string.Format("CritDamage:{0:f2} ", CritDamage));
        }
        if (BossDMG > 0)
        {
            builder.Append(string.Format("BossDMG:{0:f2} ", BossDMG));
        }
        if (SkillCD > 0)
        {
            builder.Append(string.Format("SkillCD:{0:f2} ", SkillCD));
        }
        if (SkillDuring > 0)
        {
            builder.Append(string.Format("SkillDuring:{0:f2} ", SkillDuring));
        }
        if (GoldIncrease > 0)
        {
            builder.Append(string.Format("Gold:{0:f2} ", GoldIncrease));
        }
        if (ChipIncrease > 0)
        {
            builder.Append(string.Format("Chip:{0:f2} ", ChipIncrease));
        }
        if (SoulIncrease > 0)
        {
            builder.Append(string.Format("Soul:{0:f2} ", SoulIncrease));
        }
        return builder.ToString();
    }
    /// <summary>
    /// Changes and returns a1 instead of building a new object, so x = a + b also changes a. a2 is
    /// left as it was, and a1 keeps its own Type whatever a2's is.
    /// </summary>
    public static AddState operator +(AddState a1, AddState a2)
    {
        a1.Damage += a2.Damage;
        a1.DamageIncrease += a2.DamageIncrease;
        a1.SpeedUp += a2.SpeedUp;
        a1.Crit += a2.Crit;
        a1.CritDamage += a2.CritDamage;
        a1.BossDMG += a2.BossDMG;
        a1.SkillCD += a2.SkillCD;
        a1.SkillDuring += a2.SkillDuring;
        a1.GoldIncrease += a2.GoldIncrease;
        a1.ChipIncrease += a2.ChipIncrease;
        a1.SoulIncrease += a2.SoulIncrease;
        return a1;
    }
}
