/*
 * Mutable runtime state of one hero: current damage and attack interval derived from base values,
 * the equipped items, and three bonus accumulators, one each for the hero, the player and the
 * team. Reset rebuilds the base values from the saved level and clears the accumulators.
 * HeroManager then fills them from equipment and skills, and GlobalState adds them to Damage,
 * SpeedUp and BossDMG before SetAttackDuring derives the interval.
 */
using System.Collections.Generic;

/// <summary>
/// 英雄数据,主要是方便修改
/// </summary>
public class HeroInfo
{
    //英雄序号,用不保存
    public int Index;
    //ID号,按名字字母表的排序
    public byte ID;
    //基础数据
    public double Damage;
    public double Default_Damage;//基础伤害
    public float AttackDuring;//攻击时间
    public float Default_AttackDuring;

    public float AttackCD; //当前CD

    public float BossDMG;//对BOSS增伤
    public float SpeedUp;//加速

    //强化数据
    public HeroData HeroData;

    //装备
    public Equip Weapon = null;
    public Equip Chest = null;
    public Equip Hat = null;
    public Equip Shoe = null;

    public AddState StateHero = new AddState(AddState.StateType.Hero);
    public AddState StatePlayer = new AddState(AddState.StateType.Player);
    public AddState StateGlobal = new AddState(AddState.StateType.Global);
    public List<HeroSkill> Skills = new List<HeroSkill>();

    public double GetDPS()
    {
        // Damage per unit of attack time: 120 every 2 gives 60.
        return Damage / AttackDuring;
    }

    public void SetAttackDuring()
    {
        if (SpeedUp > 0)
        {
            // SpeedUp divides the interval: 2.0 with SpeedUp 0.25 gives 1.6.
            AttackDuring = Default_AttackDuring / (SpeedUp + 1);
        }
        else
        {
            AttackDuring = Default_AttackDuring;
        }

        // Clamps the running countdown so that a shorter interval takes effect at once instead of
        // after the old, longer wait.
        if (AttackDuring < AttackCD)
        {
            AttackCD = AttackDuring;
        }
    }

    public void Reset()
    {
        StateHero.Reset();
        StatePlayer.Reset();
        StateGlobal.Reset();

        int level = Data.UsersInfo.HerosLv[Index];
        // Saved levels start at 1 while the damage table is zero-based, hence level - 1;
        // HeroManager calls this only for unlocked heroes.
        Damage = Default_Damage = HeroManager.GetDMG(Index, level - 1);
        // AttackCD is left untouched here; SetAttackDuring clamps it later.
        AttackDuring = Default_AttackDuring;

        //skill
        Skills = HeroManager.HeroDataList[Index].GetSkills(level);

        //reset
        SpeedUp = 0;
        BossDMG = 0;
    }

    public int GetEquipCount()
    {
        int count = 0;
        if (Weapon != null)
        {
            count++;
        }
        if (Chest != null)
        {
            count++;
        }
        if (Hat != null)
        {
            count++;
        }
        if (Shoe != null)
        {
            count++;
        }
        return count;
    }

    public void SetState(HeroSkill skill)
    {
        StateHero.SetSkill(skill);
        StatePlayer.SetSkill(skill);
        StateGlobal.SetSkill(skill);
    }

    public void SetState()
    {
        if (Weapon != null)
        {
            StateHero.SetEquip(Weapon);
            StateGlobal.SetEquip(Weapon);
        }
        if (Chest != null)
        {
            StateHero.SetEquip(Chest);
            StateGlobal.SetEquip(Chest);
        }
        if (Hat != null)
        {
            StateHero.SetEquip(Hat);
            StateGlobal.SetEquip(Hat);
        }
        if (Shoe != null)
        {
            StateHero.SetEquip(Shoe);
            StateGlobal.SetEquip(Shoe);
        }
    }

    /// <summary>
    /// 获取套装等级的额外加成
    /// </summary>
    public float GetSuitParam()
    {
        int lv = 0;
        if (Weapon != null)
        {
            lv += Weapon.Lv + 1;
        }
        if (Chest != null)
        {
            lv += Chest.Lv + 1;
        }
        if (Hat != null)
        {
            lv += Hat.Lv + 1;
        }
        if (Shoe != null)
        {
            lv += Shoe.Lv + 1;
        }
        // Each equipped item counts its level plus one, and the total is divided by 20: two items
        // at Lv 4 give 10 / 20 = 0.5.
        return (float)lv / 20;
    }
}
