/*
 * Formats very large doubles as short text with thousand-step units, and splits doubles into a
 * mantissa and a power of 16. ShowDoubleInShortString picks the unit from log10, and GetUnit names
 * it. GetShortInDouble and GetDoubleInHex are exact inverses because ScaleB changes only the
 * exponent.
 */
using System;

/// <summary>
/// 大数字的显示与拆分工具
/// </summary>
public static class GHTool
{
    /// <summary>
    /// K、M、B、T之后的单位为 aa, ab ... az, ba ...
    /// </summary>
    static readonly string[] Units = { "", "K", "M", "B", "T" };

    /// <summary>
    /// 数值的简短显示：1000以下显示整数，以上保留两位小数并加单位，如 1.23K
    /// </summary>
    public static string ShowDoubleInShortString(this double value)
    {
        if (value < 1000)
        {
            // The small upward nudge stops a value such as 2.9999999 from flooring to 2.
            return Math.Floor(value * (1 + 1e-6)).ToString("0");
        }

        // For example, 1234567 has a log10 of about 6.09, giving unit 2 and num 1.234567, shown as
        // 1.23M. The checks below correct a unit that rounding in Log10 puts one step off.
        int unit = (int)Math.Floor(Math.Log10(value) / 3);
        double num = value / Math.Pow(1000, unit);
        if (num >= 1000)
        {
            num /= 1000;
            unit++;
        }
        else if (num < 1)
        {
            num *= 1000;
            unit--;
        }
        //只舍不入，避免显示 1000.00K
        num = Math.Floor(num * 100 + 1e-9) / 100;
        return num.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + GetUnit(unit);
    }

    /// <summary>
    /// 第unit个千位单位
    /// </summary>
    static string GetUnit(int unit)
    {
        if (unit < Units.Length)
        {
            return Units[unit];
        }
        int index = unit - Units.Length;
        // For example, unit 5 gives index 0 and "aa", while unit 31 gives index 26 and "ba".
        return string.Concat((char)('a' + index / 26 % 26), (char)('a' + index % 26));
    }

    /// <summary>
    /// 拆分数值：value变为[1,16)内的尾数，返回16的幂次，value * 16^返回值 即原数值，没有精度损失
    /// </summary>
    public static int GetShortInDouble(ref double value)
    {
        int hex = 0;
        if (value == 0)
        {
            return hex;
        }
        // For example, 40 has an ILogB of 5, so hex is 1 and value becomes 40/16 = 2.5. For
        // numbers below 1, Floor gives a negative hex.
        hex = (int)Math.Floor(Math.ILogB(value) / 4.0);
        value = Math.ScaleB(value, -4 * hex);
        return hex;
    }

    /// <summary>
    /// 由GetShortInDouble拆分的尾数和16的幂次还原数值
    /// </summary>
    public static double GetDoubleInHex(double value, int hex)
    {
        return Math.ScaleB(value, 4 * hex);
    }
}
