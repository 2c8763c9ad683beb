using UnityEngine;

/// <summary>
/// 接收UI动画（加载、暂停菜单、结算、说明、离线奖励）的动画事件
/// </summary>
public class AnimEventReceiver : MonoBehaviour
{
    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlaySound(Object clip)
    {
        AudioManager.Play((AudioClip)clip);
    }

    /// <summary>
    /// 设置时间缩放，0为暂停
    /// </summary>
    public void SetTimeScale(float scale)
    {
        Time.timeScale = scale;
    }

    /// <summary>
    /// 动画倒放结束时隐藏物体
    /// </summary>
    public void SetActive(Object go)
    {
        ((GameObject)go).SetActive(false);
    }

    /// <summary>
    /// 动画正放时显示物体，倒放时隐藏
    /// </summary>
    public void Show(AnimationEvent evt)
    {
        ((GameObject)evt.objectReferenceParameter).SetActive(evt.animationState.speed > 0);
    }
}
