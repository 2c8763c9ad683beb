/*
 * Shared static colours; HUD, for example, uses Red for crit text and White for normal damage
 * text.
 */
using UnityEngine;

/// <summary>
/// 常用颜色
/// </summary>
public class ColorTool
{
    public static Color Red = new Color(1f, 0f, 0f, 1f);
    public static Color White = new Color(1f, 1f, 1f, 1f);
    public static Color Gray = new Color(0.5f, 0.5f, 0.5f, 1f);
}
