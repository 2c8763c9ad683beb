/*
 * Builds the settings window: it caches the music and sound buttons, wires the clicks and sets the
 * localized labels. The music and sound toggles flip flags on Data.UsersInfo, notify AudioManager,
 * then redraw through UpdateUI, so each button's sprite and icon follow the stored flags. The
 * language button picks the other of Chinese and English, reloads the strings and raises
 * Internation.InitEvent, so every subscribed window, this one included, relabels itself. ShowUI
 * opens or closes the window by playing the Show clip forward or backward.
 */
using UnityEngine;

/// <summary>
/// 设置界面
/// </summary>
public class SettingUI
{
    private Transform UI;
    private GameObject mGo;
    private MainUI Main;
    private Animation Anim;

    private UISprite BtnMusic;
    private GameObject MusicIcon;
    private UISprite BtnSound;
    private GameObject SoundIcon;

    public SettingUI(Transform ui, MainUI main)
    {
        UI = ui;
        mGo = UI.gameObject;
        Main = main;
        Anim = UI.GetComponent<Animation>();

        BtnMusic = UI.Find("Btn_Music").GetComponent<UISprite>();
        MusicIcon = UI.Find("Btn_Music/Icon").gameObject;
        BtnSound = UI.Find("Btn_Sound").GetComponent<UISprite>();
        SoundIcon = UI.Find("Btn_Sound/Icon").gameObject;

        UIController.RegisteredCallBack(UI.Find("Btn_Music"), SwitchMusic);
        UIController.RegisteredCallBack(UI.Find("Btn_Sound"), SwitchSound);
        UIController.RegisteredCallBack(UI.Find("Btn_Language"), SwitchLanguage);

        // The close button gets its own listener rather than RegisteredCallBack, so it plays
        // UI_Close instead of the click sound, then returns to the home screen.
        UIEventListener.Get(UI.Find("Btn_Close").gameObject).onClick = (sender) =>
        {
            AudioManager.Play(AudioList.UI_Close);
            ShowUI(false);
            Main.ShowHome();
        };

        UpdateUI();
        // Subscribing keeps this window's labels in step with later language switches; the direct
        // call fills them now.
        Internation.InitEvent += InitLanguage;
        InitLanguage();
    }

    //初始化语言
    private void InitLanguage()
    {
        UI.Find("Title").GetComponent<UILabel>().text = Internation.GetProperty("TitleSetting");
        UI.Find("Btn_Music/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TxtMusic");
        UI.Find("Btn_Sound/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TxtSound");
        UI.Find("Btn_Language/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TxtLanguage");
    }

    //开关状态
    private void UpdateUI()
    {
        Data.UserInfo user = Data.UsersInfo;
        // With BGM on, the button uses Btn_2 and shows its Icon child; with it off, the button
        // reverts to Btn_Music and the icon is hidden.
        BtnMusic.spriteName = user.BGM ? "Btn_2" : "Btn_Music";
        MusicIcon.SetActive(user.BGM);
        BtnSound.spriteName = user.Sound ? "Btn_2" : "Btn_Sound";
        SoundIcon.SetActive(user.Sound);
    }

    //显示/关闭界面
    public void ShowUI(bool isShow)
    {
        // Calls made while any clip plays are ignored, so a second tap during a transition can't
        // restart or reverse it.
        if (Anim.isPlaying) return;

        if (isShow)
        {
            // Redraws before showing, so the toggles match flags that changed while the window was
            // closed.
            UpdateUI();

            mGo.SetActive(true);
            Anim["Show"].normalizedTime = 0;
            Anim["Show"].speed = 1;
            Anim.Play("Show");
            AudioManager.Play(AudioList.UI_ShowWin);
        }
        else
        {
            // Closing reuses the Show clip in reverse: it starts at normalizedTime 1 with speed -1
            // and plays back toward the start.
            Anim["Show"].normalizedTime = 1;
            Anim["Show"].speed = -1;
            Anim.Play("Show");
        }
        UILock.Lock(0.5f);
    }

    //切换音乐开关
    private void SwitchMusic()
    {
        // The flag is flipped first, so SwitchBGM, which takes no argument, runs after the stored
        // value has already changed.
        Data.UsersInfo.BGM = !Data.UsersInfo.BGM;
        AudioManager.SwitchBGM();
        UpdateUI();
    }

    //切换音效开关
    private void SwitchSound()
    {
        Data.UsersInfo.Sound = !Data.UsersInfo.Sound;
        AudioManager.SwitchSound();
        UpdateUI();
    }

    //切换语言, 各界面重新设置文字
    private void SwitchLanguage()
    {
        // The choice depends on the currently loaded language: Chinese moves to English, and any
        // other value moves to Chinese. The null check skips raising InitEvent when nothing has
        // subscribed.
        Data.UsersInfo.Language = (Internation.Language == Internation.Chinese ? Internation.English : Internation.Chinese);
        Internation.LoadLanguage();
        if (Internation.InitEvent != null)
        {
            Internation.InitEvent();
        }
    }
}
