/*
 * Static helpers for NGUI: RegisteredCallBack sets a button's onClick to a closure that plays an
 * optional clip and then runs the callback, and Show and Hide play a UIPlayTween forward or
 * backward.
 */
using UnityEngine;

/// <summary>
/// UI按钮与动画的常用操作
/// </summary>
public class UIController
{
    /// <summary>
    /// 注册按钮的点击事件（替换之前的事件），点击时播放点击音效
    /// </summary>
    public static void RegisteredCallBack(Transform button, EventDelegate.Callback callback)
    {
        RegisteredCallBack(button, callback, AudioList.UI_Clcik);
    }

    /// <summary>
    /// 注册按钮的点击事件（替换之前的事件），点击时播放clip，为null时不播放
    /// </summary>
    public static void RegisteredCallBack(Transform button, EventDelegate.Callback callback, AudioClip clip)
    {
        // This assigns onClick rather than adding to it, so only the latest registration for a
        // button remains.
        UIEventListener.Get(button.gameObject).onClick = (go) =>
        {
            if (clip != null)
            {
                AudioManager.Play(clip);
            }
            callback();
        };
    }

    /// <summary>
    /// 正向播放
    /// </summary>
    public static void Show(UIPlayTween tween)
    {
        tween.Play(true);
    }

    /// <summary>
    /// 反向播放
    /// </summary>
    public static void Hide(UIPlayTween tween)
    {
        tween.Play(false);
    }
}
