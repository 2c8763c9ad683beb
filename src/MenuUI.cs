/*
 * Drives the pause panel. The constructor caches its widgets, sets the music button to match the
 * saved BGM flag, and binds the close, music and home buttons. ShowUI plays one clip forward to
 * open the panel and in reverse to close it. Before each play it swaps the clip's events: opening
 * calls SetTimeScale with 0 at 0.3333s, and closing calls SetActive with the panel at time 0, the
 * point that reverse playback reaches last. Both directions also switch the player's touch input.
 */
using UnityEngine;

/// <summary>
/// 遊戲暫停-訊息控制
/// </summary>
public class MenuUI
{
    private Transform UI;
    private GameObject mGo;
    private Animation Anim;
    private const string AnimName = "PauseMenu";

	private UISprite BtnMusic;
    private GameObject MusicIcon;

    private CutSceneUI CutScene;

    public MenuUI(Transform ui)
    {
        UI = ui;
        mGo = UI.gameObject;
        Anim = UI.GetComponent<Animation>();

        CutScene = UI.parent.Find("CutScene").GetComponent<CutSceneUI>();

        BtnMusic = UI.Find("Border/Btn_Music").GetComponent<UISprite>();
        MusicIcon = UI.Find("Border/Btn_Music/Icon").gameObject;

        // The music button shows the "Btn_2" sprite and the icon when BGM is on, and "Btn_Music"
        // with no icon when it is off; SwitchMusic repeats this after toggling.
        BtnMusic.spriteName = Data.UsersInfo.BGM ? "Btn_2" : "Btn_Music";
        MusicIcon.SetActive(Data.UsersInfo.BGM);
        UI.Find("Border/Title").GetComponent<UILabel>().text = Internation.GetProperty("TxtPause");

        //開關事件綁定
        UIEventListener.Get(UI.Find("Border/Btn_Close").gameObject).onClick = (go) =>
        {
            AudioManager.Play(AudioList.UI_Close);
            ShowUI(false);
        };

        UIController.RegisteredCallBack(UI.Find("Border/Btn_Music"), SwitchMusic, AudioList.UI_Clcik);
        UIController.RegisteredCallBack(UI.Find("Border/Btn_Home"), BackMenu, AudioList.UI_Clcik);
    }

    //加入顯示遊戲UI的事件
    private void AddShowEvent()
    {
        // Show and hide share one clip, so clearing the events first stops them piling up across
        // opens and closes.
        Anim.clip.events = null;

        AnimationEvent evt = new AnimationEvent();
        evt.time = 0.3333f;
        evt.functionName = "SetTimeScale";
        evt.floatParameter = 0;
        Anim.clip.AddEvent(evt);
    }

    //加入隱藏遊戲UI的事件
    private void AddHideEvent()
    {
        Anim.clip.events = null;

        AnimationEvent evt = new AnimationEvent();
        evt.time = 0;
        evt.functionName = "SetActive";
        evt.objectReferenceParameter = mGo;
        Anim.clip.AddEvent(evt);
    }

    /// <summary>
    /// 暫停UI開啟關閉
    /// </summary>
    public void ShowUI(bool isShow)
    {
        // Calls are ignored while the clip is still playing or the level is not in play, so a fast
        // double tap cannot start a second animation.
        if (Anim.isPlaying)
            return;
        if (!LevelManager.Instance.GamePlay)
            return;

        if (isShow)
        {
            mGo.SetActive(true);
            AddShowEvent();
            Anim[AnimName].normalizedTime = 0;
            Anim[AnimName].speed = 1;
            Anim.Play(AnimName);
            PlayerCtl.Instance.canTouch = false;
        }
        else
        {
            // Undoes the 0 that the opening event passed to SetTimeScale, before the reverse clip
            // starts.
            Time.timeScale = 1;
            AddHideEvent();
            // Starting at normalized time 1 with speed -1 plays the open animation backwards.
            Anim[AnimName].normalizedTime = 1;
            Anim[AnimName].speed = -1;
            Anim.Play(AnimName);
            PlayerCtl.Instance.canTouch = true;
        }
    }

    //切換音樂開關
    private void SwitchMusic()
    {
        // Sound and BGM are both set to the negated BGM value, so the two settings end up equal
        // even if they differed before.
        Data.UsersInfo.Sound = Data.UsersInfo.BGM = !Data.UsersInfo.BGM;
        AudioManager.SwitchBGM();
        AudioManager.SwitchSound();
        

        BtnMusic.spriteName = Data.UsersInfo.BGM? "Btn_2" : "Btn_Music";
        MusicIcon.SetActive(Data.UsersInfo.BGM);
        AudioManager.Play(AudioList.UI_Clcik);
    }

    //回主選單
    private void BackMenu()
    {
        // Ignored while the cut scene is locked.
        if (CutScene.isLock)
            return;

        LevelManager.Instance.StopGame();
        // Resets the time scale from the paused value of 0 before the scene change.
        Time.timeScale = 1;
        AudioManager.Play(AudioList.UI_Clcik);
        CutScene.Show("Menu");
    }
}
