/*
 * Sends a consumable purchase request to the Android activity and relays the result. BuyConsumable
 * stores the callback and blocks further requests until OnPayed, called with a '|'-separated
 * message, clears the flag. It then runs the callback when the first field parses to 1 and
 * otherwise shows a failure message.
 */
using UnityEngine;

/// <summary>
/// 安卓充值SDK
/// </summary>
public class Bmob : MonoBehaviour
{
    public static Bmob Instance;

    EventDelegate.Callback CallBack;

    //支付中
    bool RequestSend = false;

    void Start()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void BuyConsumable(EventDelegate.Callback callback, string name, string desc, float price)
    {
        // A request made while another is pending is dropped, and its callback is never stored.
        if (!RequestSend)
        {
            RequestSend = true;
            CallBack = callback;

            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("PayFor", true, name, desc, price);
        }
    }

    //安卓回调
    public void OnPayed(string msg)
    {
        RequestSend = false;
        if (msg != null)
        {
            string[] ss = msg.Split('|');
            int cmd = int.Parse(ss[0]);
            if (cmd == 1)
            {
                CallBack();
            }
            else
            {
                DialogUI.Instance.ShowMessage("抱歉,支付失败");
            }
        }
        CallBack = null;
    }
}
