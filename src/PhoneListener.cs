/*
 * Each frame, forwards the Escape key, which is the Android back button, to BackEvent, and counts
 * ExitTime down to quitting.
 */
using UnityEngine;

/// <summary>
/// 监听手机按键：返回键触发 BackEvent；ExitTime 大于0时倒计时，到时退出游戏
/// </summary>
public class PhoneListener : MonoBehaviour
{
    /// <summary>
    /// 返回键事件，每个场景唤醒时清空
    /// </summary>
    public static System.Action BackEvent;

    /// <summary>
    /// 退出游戏的倒计时（秒），0为不退出
    /// </summary>
    public static float ExitTime;

    void Awake()
    {
        BackEvent = null;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && BackEvent != null)
        {
            BackEvent();
        }

        if (ExitTime > 0)
        {
            // Unscaled time keeps the countdown running while Time.timeScale is 0, such as when
            // paused.
            ExitTime -= Time.unscaledDeltaTime;
            if (ExitTime <= 0)
            {
                Application.Quit();
            }
        }
    }
}
