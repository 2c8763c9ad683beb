using System;

/// <summary>
/// 时间工具
/// </summary>
public static class DateTimeExt
{
    /// <summary>
    /// 游戏使用的当前时间（本地时间，与存档中的 DateTime.Now.Ticks 同一基准）
    /// </summary>
    public static DateTime GetReally(DateTime time)
    {
        return time;
    }
}
