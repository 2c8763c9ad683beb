/*
 * Keeps the player's save in memory as two static objects, UsersInfo and Stats, and moves them to
 * and from one XML file. LoadData must run before anything reads those statics; AudioManager and
 * Internation both read UsersInfo directly. The statics are wrapped in a Data instance only for
 * file input and output, through its _UsersInfo and _Stat fields. SaveData first lets TaskManager
 * and EquipManager store their live state, then writes the pair back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using XmlTools;

/// <summary>
/// 玩家存档：用户信息与统计，以XML保存在persistentDataPath下
/// </summary>
public class Data
{
    /// <summary>
    /// 存档文件名
    /// </summary>
    public const string FileName = "Save.xml";

    /// <summary>
    /// 当前的用户信息
    /// </summary>
    public static UserInfo UsersInfo;

    /// <summary>
    /// 当前的统计数据
    /// </summary>
    public static Stat Stats;

    /// <summary>
    /// These instance fields exist only for the file; the rest of the game uses the static fields,
    /// and LoadData and SaveData copy between the two.
    /// </summary>
    public UserInfo _UsersInfo;
    public Stat _Stat;

    /// <summary>
    /// 创建一份新的存档
    /// </summary>
    public static Data Instance()
    {
        Data data = new Data();
        data._UsersInfo = new UserInfo();
        data._Stat = new Stat();
        return data;
    }

    /// <summary>
    /// 存档的完整路径
    /// </summary>
    public static string GetPath()
    {
        return Path.Combine(Application.persistentDataPath, FileName);
    }

    /// <summary>
    /// 读取存档；没有存档时新建，存档损坏时新建并标记补偿
    /// </summary>
    public static void LoadData()
    {
        string path = GetPath();
        Data data = null;
        // There are three outcomes here. A missing file gives a fresh save. A file that throws or
        // reads back as null gives a fresh save plus Config.IsCompensation. A good file is used as
        // it is.
        if (File.Exists(path))
        {
            try
            {
                data = XmlTool.LoadFile<Data>(path);
            }
            catch (Exception e)
            {
                Debug.Log("存档读取失败: " + e.Message);
                data = null;
            }
            if (data == null)
            {
                Config.IsCompensation = true;
            }
        }
        // isNew is true both on a first run and for an unreadable file, so a broken save is
        // overwritten at once by the fresh one written below.
        bool isNew = data == null;
        if (isNew)
        {
            data = Instance();
        }
        UsersInfo = data._UsersInfo;
        Stats = data._Stat;
        if (isNew)
        {
            XmlTool.SaveFile(GetPath(), data);
        }
    }

    /// <summary>
    /// 保存存档，先写入任务进度和装备
    /// </summary>
    public static void SaveData()
    {
        // Each manager is skipped while its list is still null, so SaveData can run before tasks
        // or equipment have been loaded.
        if (TaskManager.Tasks != null)
        {
            TaskManager.SaveTasks();
        }
        if (EquipManager.EquipList != null)
        {
            EquipManager.SaveEquips();
        }
        Data data = new Data();
        data._UsersInfo = UsersInfo;
        data._Stat = Stats;
        XmlTool.SaveFile(GetPath(), data);
    }

    /// <summary>
    /// 用户信息
    /// </summary>
    public class UserInfo
    {
        public string PlayerName = string.Empty;
        /// <summary>
        /// Gold is a double so it can grow far past integer range; GHTool.ShowDoubleInShortString
        /// formats such values for display.
        /// </summary>
        public double Gold;
        public int Chip;
        public int Diamond;
        public int PlayerLevel;
        /// <summary>
        /// 技能等级，0为未解锁
        /// </summary>
        public int[] SkillLv = new int[7];
        /// <summary>
        /// 英雄等级，0为未解锁
        /// </summary>
        public int[] HerosLv = new int[20];
        /// <summary>
        /// 出场英雄的下标
        /// </summary>
        public List<int> SendHeros = new List<int>();
        /// <summary>
        /// 已解锁的关卡，从1开始
        /// </summary>
        public int LevelLayer = 1;
        public int EvolutionCount;
        /// <summary>
        /// 成就进度，每个TaskType一个
        /// </summary>
        public Task[] Tasks;
        public List<Equip> Equips = new List<Equip>();

        //每日挑战
        public long ChallengeTime;
        public int ChallengeLevel;
        public bool ChallengeFinish;

        //离线收益
        public long OfflineTime;
        public double OfflineDPS;
        public int VideoCount;

        //分享
        public int ShareDate;
        public bool IsShare;

        //设置
        public bool BGM = true;
        public bool Sound = true;
        public int QualityLevel = 1;
        /// <summary>
        /// 选择的语言，空为未选择
        /// </summary>
        public string Language = string.Empty;

        //新手引导
        public bool Guide_FirstGame;
        public bool Guide_UnlockHero;
        public bool Guide_SuperAttack;
        public bool Guide_OneKeyKill;

        //新装备/神器提示
        public bool NewEquip;
        public bool NewArtifact;

        public UserInfo()
        {
            // Creates one Task per TaskType value, indexed in the enum's order, so adding an enum
            // value changes the array length for new saves.
            Tasks = new Task[Enum.GetValues(typeof(TaskType)).Length];
            for (int i = 0; i < Tasks.Length; i++)
            {
                Tasks[i] = new Task();
            }
        }
    }

    /// <summary>
    /// 成就进度
    /// </summary>
    public class Task
    {
        /// <summary>
        /// 当前的档次，超过4为全部完成
        /// </summary>
        public int Level;
        public double Count;
        /// <summary>
        /// 最后一档已经领取
        /// </summary>
        public bool isFin;
    }

    /// <summary>
    /// 拥有的装备
    /// </summary>
    public class Equip
    {
        public int ID;
        public int Lv;
        /// <summary>
        /// -1 未装备，0 玩家，英雄下标+1
        /// </summary>
        public int Owner;

        /// <summary>
        /// This explicit parameterless constructor is needed because declaring the three-argument
        /// one removes the implicit default constructor.
        /// </summary>
        public Equip()
        {
        }

        public Equip(int id, int lv, int owner)
        {
            ID = id;
            Lv = lv;
            Owner = owner;
        }
    }

    /// <summary>
    /// 统计数据
    /// </summary>
    public class Stat
    {
        /// <summary>
        /// Stat keeps its own level, gold, chip and diamond counters beside those in UserInfo. The
        /// two are saved side by side, and nothing here keeps them in step.
        /// </summary>
        public int PlayerLevel;
        public int EvolutionCount;
        public double Gold;
        public int Chip;
        public int Diamond;
        public int OfflineCount;
        public int ArtifactCount;
        public int Enemy;
        public int Goblin;
        public int Boss;
        public int Fairy;
        public int OneKillCount;
        public int HeroCount;
        public double DPS;
        public double TotalDMG;
        public int ClickCount;
        public int LevelCount;
    }
}
