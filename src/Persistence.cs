/*
 * Loads the game's XML data tables from Resources through one generic helper that turns a missing
 * asset into the type's default value, so most loaders give null when their table is absent, while
 * Config and Shop fall back to values built in code. The daily challenge alone lives in the
 * persistent data folder, where LoadChallenge reads it back and SaveChallenge writes it.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using XmlTools;

/// <summary>
/// 游戏数据的读取：Resources/Data下的XML数据表，以及每日挑战的保存
/// </summary>
public class Persistence
{
    /// <summary>
    /// 每日挑战的文件名
    /// </summary>
    public const string ChallengeFile = "Challenge.xml";

    /// <summary>
    /// 从Resources读取XML数据表，没有该文件时返回默认值
    /// </summary>
    static T Load<T>(string path)
    {
        TextAsset asset = Resources.Load<TextAsset>(path);
        // Resources.Load gives null when no TextAsset exists at the path; default(T) is then null
        // for every class and list loaded here.
        if (asset == null)
        {
            return default(T);
        }
        return XmlTool.Deserialize<T>(asset.text);
    }

    public static PlayerData LoadPlayer()
    {
        return Load<PlayerData>("Data/Player");
    }

    /// <summary>
    /// 第i个英雄的数据(ID为200+i)
    /// </summary>
    public static HeroData LoadHero(int i)
    {
        // For example, i = 3 reads "Data/Hero3".
        return Load<HeroData>("Data/Hero" + i);
    }

    public static List<Equip> LoadEquips()
    {
        return Load<List<Equip>>("Data/Equips");
    }

    /// <summary>
    /// 成就表：每个TaskType一个列表，按枚举顺序
    /// </summary>
    public static TaskData LoadTask()
    {
        TaskData data = new TaskData();
        // This reads the asset directly, without the missing-file default of Load, so the Tasks
        // table must exist.
        data.Tasks = XmlTool.DeserializeLists<Task>(Resources.Load<TextAsset>("Data/Tasks").text, "Tasks");
        return data;
    }

    public static EvolutionData LoadEvolution()
    {
        return Load<EvolutionData>("Data/Evolution");
    }

    public static Guide LoadGuide(Guide.GuideType type)
    {
        // Concatenating the enum uses its member name, giving "Data/Guide_" followed by that name.
        return Load<Guide>("Data/Guide_" + type);
    }

    public static List<LevelInfo> LoadAllLevel()
    {
        return Load<List<LevelInfo>>("Data/Levels");
    }

    public static LevelEndless LoadLevelEndless()
    {
        return Load<LevelEndless>("Data/LevelEndless");
    }

    public static DropData LoadDrop()
    {
        return Load<DropData>("Data/Drop");
    }

    public static Config LoadConfig()
    {
        Config config = Load<Config>("Data/Config");
        if (config == null)
        {
            // With no Config table, the values come from Config.Reset instead of null.
            config = Config.Reset();
        }
        return config;
    }

    public static ShopData LoadShop()
    {
        ShopData shop = Load<ShopData>("Data/Shop");
        if (shop == null)
        {
            shop = ShopData.Create();
        }
        return shop;
    }

    /// <summary>
    /// 每日挑战：先读已保存的文件，没有则创建(创建时会保存)
    /// </summary>
    public static Challenge LoadChallenge()
    {
        string path = Path.Combine(Application.persistentDataPath, ChallengeFile);
        // SaveChallenge writes this same path, so a saved challenge is read back here on the next
        // load.
        if (File.Exists(path))
        {
            return XmlTool.LoadFile<Challenge>(path);
        }
        return Challenge.Create();
    }

    public static void SaveChallenge(Challenge challenge)
    {
        XmlTool.SaveFile(Path.Combine(Application.persistentDataPath, ChallengeFile), challenge);
    }
}
