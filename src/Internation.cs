/*
 * Loads one language's key=value text into a dictionary and looks up UI strings by key.
 * LoadLanguage needs Data.UsersInfo loaded first; it builds a new dictionary and swaps it in only
 * once parsing is done. Screens subscribe to InitEvent, as RankUI does, so they can re-read their
 * text when the event is raised.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 切换语言后，各界面重新设置文字
/// </summary>
public delegate void InitLanguageEvent();

/// <summary>
/// 多语言：读取 Resources/Language/语言名.txt，每行 key=value
/// </summary>
public class Internation
{
    public const string Chinese = "Chinese";
    public const string English = "English";

    /// <summary>
    /// 切换语言事件
    /// </summary>
    public static InitLanguageEvent InitEvent;

    /// <summary>
    /// 当前语言
    /// </summary>
    public static string Language;

    static Dictionary<string, string> Properties = new Dictionary<string, string>();

    /// <summary>
    /// 读取存档选择的语言，没有选择时使用系统语言
    /// </summary>
    public static void LoadLanguage()
    {
        string language = Data.UsersInfo.Language;
        // Any stored value other than the two known names, including the empty default, falls back
        // to the system language. Any Chinese variant picks Chinese; everything else picks
        // English.
        if (language != Chinese && language != English)
        {
            SystemLanguage system = Application.systemLanguage;
            bool chinese = system == SystemLanguage.Chinese || system == SystemLanguage.ChineseSimplified || system == SystemLanguage.ChineseTraditional;
            language = chinese ? Chinese : English;
        }

        Dictionary<string, string> properties = new Dictionary<string, string>();
        TextAsset asset = Resources.Load<TextAsset>("Language/" + language);
        string[] lines = asset.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            int index = line.IndexOf('=');
            // index > 0 skips lines without '=' and lines that start with it. Only the key is
            // trimmed, so spaces after '=' stay in the text, and a later duplicate key overwrites
            // an earlier one. For example, "TitleRank=Rank" maps TitleRank to Rank.
            if (index > 0)
            {
                properties[line.Substring(0, index).Trim()] = line.Substring(index + 1);
            }
        }
        Properties = properties;
        Language = language;
    }

    /// <summary>
    /// 取得key对应的文字，没有时返回key本身
    /// </summary>
    public static string GetProperty(string key)
    {
        string value;
        if (Properties.TryGetValue(key, out value))
        {
            return value;
        }
        // Returning the key makes a missing entry visible on screen instead of blank.
        return key;
    }
}
