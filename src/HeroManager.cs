/*
 * Loads static upgrade data and builds runtime state for a fixed set of 20 heroes, spawns the sent
 * heroes in the Game scene, and computes damage, gold costs and level-ups from each hero's level
 * table. Both lists are static and filled once; index i in HeroInfoList matches index i in
 * HeroDataList and in Data.UsersInfo.HerosLv. Saved hero levels start at 1, with 0 meaning locked,
 * while table rows are zero-based, so most methods subtract one. Levels past the end of the table
 * are extrapolated from its last row using a per-level growth factor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 英雄管理器
/// </summary>
public class HeroManager : MonoBehaviour
{
    public static HeroManager Instance;

    //保存所有英雄数据,固定的
    public static List<HeroData> HeroDataList;
    public static List<HeroInfo> HeroInfoList;

    //Send出场的英雄
    public HeroAI[] SendHeros;

    void Start()
    {
        Instance = this;

        Init();
        InitSendHeros();
    }

    /// <summary>
    /// Once both lists exist, calling this again does nothing; HerosLv must hold at least 20
    /// entries.
    /// </summary>
    public static void Init()
    {
        //加载所有英雄数值
        if (HeroDataList == null)
        {
            HeroDataList = new List<HeroData>();
            for (int i = 0; i < 20; i++)
            {
                HeroDataList.Add(Persistence.LoadHero(i));
            }
        }
        //加载玩家的英雄等级
        if (HeroInfoList == null)
        {
            HeroInfoList = new List<HeroInfo>();
            for (int i = 0; i < 20; i++)
            {
                int Level = Data.UsersInfo.HerosLv[i];
                HeroData values = HeroDataList[i];

                HeroInfo info = new HeroInfo();
                info.HeroData = values;
                info.Index = i;
                info.ID = values.ID;
                info.Default_AttackDuring = info.AttackDuring = values.AttackDuring;

                //匹配装备
                if (Level > 0)
                {
                    // Only unlocked heroes get matched equipment and built state; locked ones keep
                    // zero damage until a later UpdateHeros.
                    EquipManager.MatchHero(info);
                    UpdateHero(info);
                }

                HeroInfoList.Add(info);
            }
            Logger.INFO("初始化英雄数据");
        }
    }

    private void InitSendHeros()
    {
        if (SceneManager.GetActiveScene().name == "Game")
        {
            Data.UserInfo user = Data.UsersInfo;
            SendHeros = new HeroAI[user.SendHeros.Count];
            for (int i = 0; i < SendHeros.Length; i++)
            {
                HeroInfo hero = HeroInfoList[Data.UsersInfo.SendHeros[i]];
                GameObject go = PoolManager.GetObject(hero.ID);
                // Heroes line up leftward from x = -1.1, spaced 1.1 apart: the third sent hero
                // stands at -3.3.
                go.transform.position = new Vector3((i + 1) * -1.1f, -1.82f, 0);
                HeroAI ai = go.GetComponent<HeroAI>();
                ai.Init(hero);
                SendHeros[i] = ai;
            }
        }
    }

    /// <summary>
    /// The order matters: Reset clears the accumulators and refreshes Skills, then equipment and
    /// each unlocked skill add into them.
    /// </summary>
    private static void UpdateHero(HeroInfo hero)
    {
        hero.Reset();
        EquipManager.EquipHero(hero);
        for (int i = 0; i < hero.Skills.Count; i++)
        {
            hero.SetState(hero.Skills[i]);
        }
    }

    public static void UpdateHeros()
    {
        for (int i = 0; i < HeroInfoList.Count; i++)
        {
            int Level = Data.UsersInfo.HerosLv[i];
            if (Level > 0)
            {
                UpdateHero(HeroInfoList[i]);
            }
        }
    }

    /// <summary>
    /// 出场英雄计算的总DPS
    /// </summary>
    public double GetHeroTotalDPS()
    {
        // Reads the spawned HeroAI array, so it works only after InitSendHeros has run in the Game
        // scene; GetTotalDPS reads the saved list instead.
        double count = 0;
        for (int i = 0; i < SendHeros.Length; i++)
        {
            count += SendHeros[i].Info.GetDPS();
        }
        return count;
    }

    /// <summary>
    /// 该方法是计算队伍的总DPS
    /// </summary>
    public static double GetTotalDPS()
    {
        Data.UserInfo user = Data.UsersInfo;
        double count = 0;
        for (int i = 0; i < user.SendHeros.Count; i++)
        {
            count += HeroInfoList[user.SendHeros[i]].GetDPS();
        }
        return count;
    }

    /// <summary>
    /// 检查英雄状态,玩家达到一定等级解锁
    /// </summary>
    public static void UnlockHero()
    {
        Data.UserInfo user = Data.UsersInfo;
        int playerL = user.PlayerLevel;
        int unlock = 0;
        for (int i = 0; i < user.HerosLv.Length; i++)
        {
            if (user.HerosLv[i] == 0)
            {
                //达到一定等级
                if (playerL + 1 >= HeroDataList[i].LockLv)
                {
                    user.HerosLv[i] = 1;
                    unlock++;

                    GameStat.HeroCount();
                }
                else
                {
                    break;
                }
            }
        }

        if (unlock > 0)
        {
            GlobalState.UpdateState();
        }
    }


    //-----------------------升级需要用到的方法-------------------------

    public static double GetDMG(int index, int level)
    {
        HeroData value = HeroDataList[index];
        List<HeroData.LevelParam> lvValue = value.Level_Damage;
        // Example: with 10 rows and Increase_Damage 1.1, level 12 gives the last row's value times
        // 1.1^3.
        double dmg = 0;
        if (level < lvValue.Count)
        {
            dmg = lvValue[level].Value;
        }
        else
        {
            dmg = lvValue[lvValue.Count - 1].Value
                * MathUtils.Pow(value.Increase_Damage, level - lvValue.Count + 1);
        }
        return dmg;
    }

    public static double GetNextDMG(int index, int level)
    {
        // Damage gained by the next upgrade; level is zero-based, as in GetDMG.
        return GetDMG(index, level + 1) - GetDMG(index, level);
    }

    /// <summary>
    /// 计算升级到某级需要的金币,level 是有多少级需要升级,level=1 是指从1升到2
    /// </summary>
    public static double GetLvUpGold(int index, int level)
    {
        double price = 0;
        // Starts at the current row, since the row at a zero-based level holds the cost of leaving
        // it. Example: with 10 rows, saved level 9 and level 3, it adds rows 8 and 9, then the
        // last row's gold times Increase_Gold^1.
        int lv = Data.UsersInfo.HerosLv[index] - 1;
        HeroData value = HeroDataList[index];
        List<HeroData.LevelParam> lvValue = value.Level_Damage;
        for (;lv < lvValue.Count && level > 0; lv++, level--)
        {
            price += lvValue[lv].Gold;
        }
        if (level > 0)
        {
            float increase = value.Increase_Gold;
            double gold = lvValue[lvValue.Count - 1].Gold;
            for (;level > 0; level--)
            {
                price += gold * MathUtils.Pow(increase, lv - lvValue.Count +1);
                lv++;
            }
        }
        return price;
    }

    /// <summary>
    /// 计算升级到用于等级的英雄可以升级的级数
    /// </summary>
    public static int LevelUpCount(int index)
    {
        Data.UserInfo user = Data.UsersInfo;
        HeroData value = HeroDataList[index];
        List<HeroData.LevelParam> lvValue = value.Level_Damage;
        int lv = user.HerosLv[index] - 1;
        double gold = user.Gold;
        int count = 0;
        double currentGold = lvValue[lvValue.Count - 1].Gold;
        // Greedy: keeps paying each next level's cost out of a local copy of the gold until one is
        // unaffordable; the saved gold is not changed.
        while (true)
        {
            double nextGold;
            if (lv < lvValue.Count)
            {
                nextGold = lvValue[lv].Gold;
            }
            else
            {
                nextGold = currentGold * MathUtils.Pow(value.Increase_Gold, lv - lvValue.Count +1);
            }
            if (gold - nextGold >= 0)
            {
                gold -= nextGold;
                lv++;
                count++;
            }
            else
            {
                break;
            }
        }
        return count;
    }

    /// <summary>
    /// 升级英雄
    /// </summary>
    /// <param name="index"></param>
    /// <param name="level">升级的等级数目</param>
    /// <returns></returns>
    public static bool LevelUp(int index,int level)
    {
        Data.UserInfo user = Data.UsersInfo;
        HeroData value = HeroDataList[index];
        List<HeroData.LevelParam> lvValue = value.Level_Damage;
        int lv = user.HerosLv[index] -1;
        double gold = user.Gold;
        double currentGold = lvValue[lvValue.Count - 1].Gold;
        int count = 0;
        // Uses the same cost walk as LevelUpCount but stops after level steps; it buys as many as
        // it can afford up to that number, not all or nothing.
        while (level > count)
        {
            double nextGold;
            if (lv < lvValue.Count)
            {
                nextGold = lvValue[lv].Gold;
            }
            else
            {
                nextGold = currentGold * MathUtils.Pow(value.Increase_Gold, lv - lvValue.Count +1);
            }
            if (gold - nextGold >= 0)
            {
                gold -= nextGold;
                lv++;
                count++;
            }
            else
            {
                break;
            }
        }
        if (count > 0)
        {
            // lv is zero-based here, so the saved level is lv + 1; gold and level are written only
            // when at least one step was paid for.
            user.HerosLv[index] = lv + 1;
            user.Gold = gold;
        }
        return count > 0;
    }
}
