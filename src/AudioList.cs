/*
 * Holds the game's sound clips in static fields that other code reads directly; RankUI, for
 * example, passes UI_Close and UI_ShowWin to AudioManager.Play. The class has no logic of its own.
 * Each field stays null until it is assigned, and AudioManager.Play returns without playing when
 * given a null clip, so an unfilled slot is silent rather than an error.
 */
using UnityEngine;

/// <summary>
/// 音效列表，由 ResourceManager 按 Audio/UI 与 Audio/FX 的顺序填入
/// </summary>
public class AudioList
{
    // 界面音效
    public static AudioClip UI_Clcik;
    public static AudioClip UI_Close;
    public static AudioClip UI_CountDown;
    public static AudioClip UI_Enter;
    public static AudioClip UI_Equip;
    public static AudioClip UI_EquipLvUp;
    public static AudioClip UI_GetChip;
    public static AudioClip UI_GetDiamond;
    public static AudioClip UI_GetGold;
    public static AudioClip UI_Leave;
    public static AudioClip UI_LevelUp;
    public static AudioClip UI_Notice01;
    public static AudioClip UI_Notice02;
    public static AudioClip UI_Notice03;
    public static AudioClip UI_OpenChest;
    public static AudioClip UI_ShowChest;
    public static AudioClip UI_ShowWin;
    public static AudioClip UI_Slide;

    // 战斗音效
    public static AudioClip FX_ClickFairy;
    /// <summary>
    /// The four combo clips are separate fields, not an indexed array, so code that picks one by
    /// number has to map the number to the field itself.
    /// </summary>
    public static AudioClip FX_Combo1;
    public static AudioClip FX_Combo2;
    public static AudioClip FX_Combo3;
    public static AudioClip FX_Combo4;
    public static AudioClip FX_DeathBoss;
    public static AudioClip FX_DeathEnemy;
    public static AudioClip FX_DeathGoblin;
    public static AudioClip FX_DropGold;
    public static AudioClip FX_Hit;
    public static AudioClip FX_OneKill;
    public static AudioClip FX_Skill1;
    public static AudioClip FX_Skill2;
    public static AudioClip FX_Skill3;
    public static AudioClip FX_Skill4;
}
