/*
 * Wraps the ShareSDK component on the same object. Start registers a singleton and the result
 * callback and keeps the object across scenes; ShowShareMenu builds share content with a fresh
 * screenshot and opens the platform list. A successful share grants a once-per-day reward through
 * MainUI. The daily limit rests on IsShare, which Start clears whenever the stored ShareDate
 * differs from today's day of year.
 */
using UnityEngine;
using System.Collections;

using PlatformType = cn.sharesdk.unity3d.PlatformType;
using ResponseState = cn.sharesdk.unity3d.ResponseState;
using ShareSDK = cn.sharesdk.unity3d.ShareSDK;
using ShareContent = cn.sharesdk.unity3d.ShareContent;

public class ShareManager : MonoBehaviour {
    public static ShareManager Intance;
    private ShareSDK ssdk;
    public string URL = "https://play.google.com/store/apps/details?id=com.syravel.tapdevil";
    
    /// <summary>
    /// 首次执行函数
    /// </summary>
    void Start()
    {
        Intance = this;
        ssdk = this.GetComponent<ShareSDK>();
        ssdk.shareHandler = OnShareResultHandler;
        DontDestroyOnLoad(gameObject);

        int day = DateTimeExt.GetReally(System.DateTime.Now).DayOfYear;
        Data.UserInfo info = Data.UsersInfo;
        // Compares day of year only: a stored day of 120 and a current day of 121 clears the flag,
        // so the next successful share rewards again.
        if (info.ShareDate != day)
        {
            info.ShareDate = day;
            info.IsShare = false;
        }
    }

    /// <summary>
    /// 按钮单击事件
    /// 演示分享界面的情况
    /// </summary>
    public void ShowShareMenu()
    {
        ShareContent content = new ShareContent();
        content.SetText("Tap Devil:" + URL);
        content.SetTitle("Tap Devil");
        content.SetTitleUrl(URL);
        content.SetSite("Tap Devil");
        content.SetSiteUrl(URL);
        content.SetUrl(URL);
        content.SetComment("Tap Devil");
        content.SetUrlDescription("Tap Devil");
        content.SetShareType(7);
        Application.CaptureScreenshot("Shot4Share.png");
        content.SetImagePath(Application.persistentDataPath + "/Shot4Share.png");
        this.ssdk.ShowPlatformList((PlatformType[])null, content, 100, 100);
    }

    private void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        string status = string.Empty;
        if (state == ResponseState.Success)
        {
            Data.UserInfo info = Data.UsersInfo;
            // IsShare gates the reward, so a second successful share on the same day grants
            // nothing.
            if (info.IsShare == false)
            {
                info.IsShare = true;
                GameObject.Find("MainUI").GetComponent<MainUI>().FlyToTarget();
            }
        }
        else if (state == ResponseState.Fail)
        {
            status = "fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"];
        }
        else if (state == ResponseState.Cancel)
        {
            status = "cancel !";
        }
    }
}
