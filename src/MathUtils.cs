/// <summary>
/// 数学工具
/// </summary>
public class MathUtils
{
    /// <summary>
    /// x的n次方
    /// </summary>
    public static double Pow(double x, int n)
    {
        return System.Math.Pow(x, n);
    }
}
