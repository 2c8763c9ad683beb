/*
 * Clears static event hooks on wake, because static fields outlive scene loads and would otherwise
 * keep handlers from destroyed objects.
 */
using UnityEngine;

/// <summary>
/// 委托管理器
/// </summary>
public class DelegateManager : MonoBehaviour {

    // Use this for initialization
    void Awake()
    {
        PlayerCtl.AttackEvent = null;
        LevelManager.PassEvent = null;
        LevelManager.ShowChest = null;
        GameUI.Notice = null;
        PlayerUI.HeroLvUpEvent = null;
        Internation.InitEvent = null;
    }
}
