using UnityEngine;

/// <summary>
/// UI工具
/// </summary>
public class UIUtility
{
    /// <summary>
    /// 按配置设置屏幕方向：可以翻转时自动旋转，否则固定横屏
    /// </summary>
    public static void AutoRotate()
    {
        Screen.orientation = Config.Instance.EnableRotate ? ScreenOrientation.AutoRotation : ScreenOrientation.LandscapeLeft;
    }
}
