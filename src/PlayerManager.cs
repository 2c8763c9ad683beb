/*
 * Static entry point for player data, which AvatarAI and PlayerCtl read. Init loads PlayerData
 * once and then builds a single PlayerInfo from the user's skill levels and equipment. The level
 * helpers price levels from the Level_Damage table. Past the table's last row, they multiply that
 * row by a growth factor for each extra level. LevelUp and SkillUp spend the user's gold and raise
 * stored levels, while LevelUpCount only simulates.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public static PlayerData PlayData;
    public static PlayerInfo PlayInfo;

    private void Start()
    {
        Init();
    }

    public static void Init()
    {
        // The order matters, because InitPlayerInfo indexes the skill lists that InitPlayerData
        // loads.
        InitPlayerData();
        InitPlayerInfo();
    }

    // 加载玩家数据
    private static void InitPlayerData()
    {
        if (PlayData == null)
        {
            PlayData = Persistence.LoadPlayer();
            InitSkillList(PlayData.Level_Slash);
            InitSkillList(PlayData.Level_Fanatical);
            InitSkillList(PlayData.Level_Avatar);
            InitSkillList(PlayData.Level_Crit);
            InitSkillList(PlayData.Level_SpeedUp);
            InitSkillList(PlayData.Level_Anger);
            Logger.INFO("加载玩家数据");
        }
    }

    private static void InitSkillList(List<SkillInfo> skills)
    {
        for (int i = 0; i < skills.Count; i++)
        {
            SkillInfo skill = skills[i];
            // Keeps default copies of During and CD, and links each entry back to its level list
            // so SkillUp can fetch the next level's entry.
            skill.During_Default = skill.During;
            skill.CD_Default = skill.CD;

            skill.Skills = skills;
        }
    }

    // 加载玩家信息
    private static void InitPlayerInfo()
    {
        if (PlayInfo == null)
        {
            PlayInfo = new PlayerInfo();
            int[] skillLv = Data.UsersInfo.SkillLv;
            List<SkillInfo> skillInfo;
            PlayInfo.Skills = skillInfo = new List<SkillInfo>();
            // Slots 0 to 5 follow the SkillLv order and must match the indexes SkillUp uses. Slots
            // 6 to 8 add the super attack, the one-kill skill, and an entry whose Unlock comes
            // from EvolutionNext.LockLv.
            skillInfo.Add(PlayData.Level_Slash[skillLv[0]]);
            skillInfo.Add(PlayData.Level_Fanatical[skillLv[1]]);
            skillInfo.Add(PlayData.Level_Avatar[skillLv[2]]);
            skillInfo.Add(PlayData.Level_Crit[skillLv[3]]);
            skillInfo.Add(PlayData.Level_SpeedUp[skillLv[4]]);
            skillInfo.Add(PlayData.Level_Anger[skillLv[5]]);
            SkillInfo superAttack = new SkillInfo(PrefabKey.Skill.SuperAttack, "Skill_7");
            superAttack.During = superAttack.During_Default = Config.Instance.SuperAttackDuring;
            superAttack.Param = 10;
            skillInfo.Add(superAttack);
            skillInfo.Add(new SkillInfo(PrefabKey.Skill.OneKill, "Skill_8"));
            SkillInfo busting = new SkillInfo(PrefabKey.Skill.Null, "Skill_9");
            busting.Unlock = EvolutionManager.EvolutionNext.LockLv;
            skillInfo.Add(busting);

            EquipManager.MatchPlayer(PlayInfo);
            Logger.INFO("加载玩家信息");

            // 全局属性
            GlobalState.UpdateState();
        }
    }

    public static double GetLvUpGold(int level)
    {
        double gold = 0;
        int lv = Data.UsersInfo.PlayerLevel;
        List<PlayerData.LevelParam> level_params = PlayData.Level_Damage;
        // Sums the cost of the next level steps from the current level, using table rows first. A
        // level of 0 or less returns 0.
        while (lv < level_params.Count && level > 0)
        {
            gold += level_params[lv].Gold;

            lv++;
            level--;
        }

        if (level > 0)
        {
            float increase = PlayData.Increase_Gold;
            double source_gold = level_params[level_params.Count - 1].Gold;
            while (level > 0)
            {
                // Past the table, a level costs the last row's gold times Increase_Gold raised to
                // its distance past the table. With 100 rows, last gold 1000 and a factor of 1.1,
                // level 100 costs 1100 and level 101 costs 1210.
                gold += source_gold * MathUtils.Pow(increase, lv - level_params.Count + 1);

                lv++;
                level--;
            }
        }

        return gold;
    }

    // 角色升级
    public static bool LevelUp(int level)
    {
        Data.UserInfo usersInfo = Data.UsersInfo;
        List<PlayerData.LevelParam> level_params = PlayData.Level_Damage;
        int lv = usersInfo.PlayerLevel;
        double gold = usersInfo.Gold;

        int lv_new = 0;
        // This is read up front, so Level_Damage must not be empty.
        double source_gold = level_params[level_params.Count - 1].Gold;
        // Buys one level at a time with the same pricing as GetLvUpGold and stops at the first
        // level the gold can't cover. Nothing is written unless at least one level was bought.
        while (level > lv_new)
        {
            double cost = 0;
            if (lv < level_params.Count)
            {
                cost = level_params[lv].Gold;
            }
            else
            {
                cost = source_gold * MathUtils.Pow(PlayData.Increase_Gold, lv - level_params.Count + 1);
            }

            if (gold - cost >= 0)
            {
                gold -= cost;

                lv++;
                lv_new++;
            }
            else
            {
                break;
            }
        }

        if (lv_new > 0)
        {
            usersInfo.PlayerLevel = lv;
            usersInfo.Gold = gold;
            GlobalState.UpdateState();
            GameStat.LevelUp(lv_new);
            HeroManager.UnlockHero();
        }

        return lv_new > 0;
    }

    // 计算最大购买
    public static int LevelUpCount()
    {
        Data.UserInfo usersInfo = Data.UsersInfo;
        List<PlayerData.LevelParam> level_params = PlayData.Level_Damage;
        int lv = usersInfo.PlayerLevel;
        double gold = usersInfo.Gold;
        double source_gold = level_params[level_params.Count - 1].Gold;

        int lv_new = 0;
        // The same pricing loop with no cap. It counts how many levels the gold buys in a row and
        // leaves the user data unchanged.
        while (true)
        {
            double cost = 0;
            if (lv < level_params.Count)
            {
                cost = level_params[lv].Gold;
            }
            else
            {
                cost = source_gold * MathUtils.Pow(PlayData.Increase_Gold, lv - level_params.Count + 1);
            }

            if (gold - cost >= 0)
            {
                gold -= cost;

                lv++;
                lv_new++;
            }
            else
            {
                break;
            }
        }

        return lv_new;
    }

    // 技能升级
    public static bool SkillUp(int index, SkillInfo skill)
    {
        bool ret = false;
        Data.UserInfo usersInfo = Data.UsersInfo;
        if (usersInfo.Gold >= skill.UpgradeCost)
        {
            usersInfo.Gold -= skill.UpgradeCost;
            usersInfo.SkillLv[index]++;

            // The skill's list is indexed by level, so the next level must exist in it.
            PlayInfo.Skills[index] = skill.Skills[usersInfo.SkillLv[index]];

            ret = true;
        }

        return ret;
    }

    // 角色属性
    public static void UpdatePlayerInfo()
    {
        // Reset runs first so EquipPlayer starts from the base values.
        PlayInfo.Reset();
        EquipManager.EquipPlayer(PlayInfo);
    }

    public static double GetDMG(int level)
    {
        List<PlayerData.LevelParam> level_params = PlayData.Level_Damage;
        double dmg = 0;

        if (level < level_params.Count)
        {
            dmg = level_params[level].Value;
        }
        else
        {
            PlayerData.LevelParam param = level_params[level_params.Count - 1];
            // Past the table, damage grows by Increase_Damage per level. A last Value of 500 with
            // a factor of 1.05 gives 525 at the first extra level and 551.25 at the second.
            dmg = param.Value * MathUtils.Pow(PlayData.Increase_Damage, level - level_params.Count + 1);
        }

        return dmg;
    }

    public static double GetNextDMG(int level)
    {
        return GetDMG(level + 1) - GetDMG(level);
    }
}
