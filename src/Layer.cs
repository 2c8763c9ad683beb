/*
 * Looks up the NGUI and Touch layer indices once at startup and stores each with its single-bit
 * mask, so layer 8 gives 256.
 */
using UnityEngine;

public class Layer 
{
    public static int NGUI;
    public static int NGUIMask;
    public static int Touch;
    public static int TouchMask;

    /// <summary>
    /// 初始化层
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    public static void InitLayer()
    {
        NGUI = LayerMask.NameToLayer("NGUI");
        NGUIMask = 1 << NGUI;

        Touch = LayerMask.NameToLayer("Touch");
        TouchMask = 1 << Touch;
    }
}
