/*
 * Combines the player's, the sent heroes' and the current evolution's bonuses into two static
 * accumulators and writes them onto the player and the heroes. UpdateState first rebuilds player
 * info and every unlocked hero's base values, then ApplyGlobalState resets the accumulators, sums
 * the bonuses and applies them. For heroes, running ApplyGlobalState again without UpdateHeros
 * would add the bonuses a second time, because ApplyState only adds. PlayerState also drives skill
 * cooldown and duration, while TeamState reaches only heroes listed in SendHeros.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalState
{
    public static AddState PlayerState = new AddState(AddState.StateType.Player);
    public static AddState TeamState = new AddState(AddState.StateType.Global);

    public static void UpdateState()
    {
        PlayerManager.UpdatePlayerInfo();
        HeroManager.UpdateHeros();
        ApplyGlobalState();
    }

    public static void ApplyGlobalState()
    {
        // Clears the sums from the previous pass before the += below accumulate into these shared
        // statics.
        PlayerState.Reset();
        TeamState.Reset();
        PlayerInfo info = PlayerManager.PlayInfo;
        PlayerState += info.StatePlayer;
        //玩家
        List<HeroInfo> heroInfoList = HeroManager.HeroInfoList;
        List<int> sendHeros = Data.UsersInfo.SendHeros;
        for (int i = 0; i < sendHeros.Count; i++)
        {
            // SendHeros holds indices into HeroInfoList, not hero IDs.
            HeroInfo hero = heroInfoList[sendHeros[i]];
            PlayerState += hero.StatePlayer;
            TeamState += hero.StateGlobal;
        }
        //进化
        if (EvolutionManager.EvolutionNow != null)
        {
            Evolution evo = EvolutionManager.EvolutionNow;
            PlayerState.DamageIncrease += evo.PlayerDMG;
            TeamState.DamageIncrease += evo.HeroDMG;
        }

        //应用
        //玩家的属性
        ApplyState(info);
        //全队的属性
        int[] lvs = Data.UsersInfo.HerosLv;
        // lvs runs parallel to heroInfoList; a level of 0 marks a locked hero, which receives no
        // bonuses.
        for (int j = 0; j < heroInfoList.Count; j++)
        {
            int lv = lvs[j];
            if (lv > 0)
            {
                ApplyState(heroInfoList[j]);
            }
        }

        //最后再修改战能
        List<SkillInfo> skills = info.Skills;
        for (int i = 0; i < skills.Count; i++)
        {
            SkillInfo skill = skills[i];

            //应用CD
            if (PlayerState.SkillCD > 0)
            {
                // SkillCD is a fractional reduction: CD_Default 30 with SkillCD 0.2 gives 24. The
                // result never drops below 1, even when the reduction reaches 1 or more.
                skill.CD = skill.CD_Default * (1 - PlayerState.SkillCD);
                if (skill.CD < 1)
                {
                    skill.CD = 1;
                }
            }
            else
            {
                skill.CD = skill.CD_Default;
            }
            //应用时间
            if (PlayerState.SkillDuring > 0)
            {
                // SkillDuring lengthens the duration proportionally: During_Default 10 with
                // SkillDuring 0.5 gives 15.
                skill.During = skill.During_Default * (PlayerState.SkillDuring + 1);
            }
            else
            {
                skill.During = skill.During_Default;
            }
        }
    }

    /// <summary>
    /// The flat bonus is added before the percentage, so the increase also scales it: Damage 100,
    /// flat 20 and DamageIncrease 0.5 give 180.
    /// </summary>
    public static void ApplyState(PlayerInfo player)
    {
        //伤害
        if (PlayerState.Damage > 0)
        {
            player.Damage += PlayerState.Damage;
        }
        if (PlayerState.DamageIncrease > 0)
        {
            player.Damage += player.Damage * PlayerState.DamageIncrease;
        }
        //暴击
        if (PlayerState.Crit > 0)
        {
            // Crit accumulates as a fraction, but the player's crit is an integer percentage,
            // rounded up: 0.125 adds 13.
            player.Crit += (int)Mathf.Ceil(PlayerState.Crit * 100);
        }
        if (PlayerState.CritDamage > 0)
        {
            player.CritDamage += PlayerState.CritDamage;
        }
        //BOSS
        if (PlayerState.BossDMG > 0)
        {
            player.BossDMG += PlayerState.BossDMG;
        }
    }

    /// <summary>
    /// Both percentage increases use damage captured after the flat bonus, so hero and team
    /// increases add rather than compound: base 100, flat 20, hero 0.5 and team 0.5 give 120 + 60 +
    /// 60 = 240.
    /// </summary>
    public static void ApplyState(HeroInfo hero)
    {
        //传统状态
        AddState hState = hero.StateHero;
        if (hState.Damage > 0)
        {
            hero.Damage += hState.Damage;
        }
        double damage = hero.Damage;
        if (hState.DamageIncrease > 0)
        {
            hero.Damage += damage * hState.DamageIncrease;
        }
        if (hState.SpeedUp > 0)
        {
            hero.SpeedUp += hState.SpeedUp;
        }
        if (hState.BossDMG > 0)
        {
            hero.BossDMG += hState.BossDMG;
        }

        //队伍状态
        List<int> sendHeros = Data.UsersInfo.SendHeros;
        if (sendHeros.Contains(hero.Index))
        {
            if (TeamState.DamageIncrease > 0)
            {
                hero.Damage += damage * TeamState.DamageIncrease;
            }
            if (TeamState.SpeedUp > 0)
            {
                hero.SpeedUp += TeamState.SpeedUp;
            }
            if (TeamState.BossDMG > 0)
            {
                hero.BossDMG += TeamState.BossDMG;
            }
        }

        // Must come after the speed bonuses are added, since the attack interval is derived from
        // the accumulated SpeedUp.
        hero.SetAttackDuring();
    }
}
