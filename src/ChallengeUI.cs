/*
 * Drives the challenge panel. It builds one day slot per child of Days from the current
 * challenge's level rewards and marks the finished and current days. It opens by playing a single
 * Show animation forward and closes by playing the same clip in reverse. Start and close both set
 * LevelManager.LevelNumber as a flag and then run DelayBack, which waits for the reverse clip to
 * end before Main opens the team or home screen. GetReward sends the current day's reward icon
 * along a curved path, and on arrival iTween calls a named method on Main.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class ChallengeUI
{
    Transform UI;
    GameObject mGo;
    MainUI Main;        //界面脚本
    Animation Anim;

    /// <summary>
    /// One entry per child of Days, in child order. GetReward indexes into this array with the
    /// user's ChallengeLevel.
    /// </summary>
    DayItem[] DayItems; //天数项
    /// <summary>
    /// One day slot. It reads the reward of the challenge level with the same index, so the
    /// challenge must have at least as many levels as Days has children.
    /// </summary>
    class DayItem
    {
        public Transform UI;
        public Reward Reward;

        int Index;

        public DayItem(Transform ui, int index, Challenge cha)
        {
            UI = ui;

            Index = index;
            Reward = cha.Levels[Index].Reward;
            // The icon sprite is chosen by reward type, so each RewardType needs a matching Item_
            // sprite in the atlas.
            UI.Find("Icon").GetComponent<UISprite>().spriteName = "Item_" + Reward.Type.ToString();
            UI.Find("Icon/Value").GetComponent<UILabel>().text = "+ " + GHTool.ShowDoubleInShortString(Reward.Value);

            Data.UserInfo user = Data.UsersInfo;
            GameObject mask = UI.Find("Mask").gameObject;
            // Days before ChallengeLevel are masked as done. The current day gets an outline and
            // is masked only once the challenge is finished. Later days stay clear. Example: level
            // 2, not finished, masks slots 0 and 1 and outlines slot 2 unmasked.
            if (user.ChallengeLevel == index)
            {
                UI.Find("Outline").gameObject.SetActive(true);
                mask.SetActive(user.ChallengeFinish);
            }
            else mask.SetActive(user.ChallengeLevel > Index);
        }
    }

    public ChallengeUI(Transform ui, MainUI main)
    {
        UI = ui;
        mGo = UI.gameObject;
        Main = main;
        Anim = UI.GetComponent<Animation>();

        //初始化天数项
        Transform days = UI.Find("Days");
        DayItems = new DayItem[days.childCount];
        Challenge cha = ChallengeManager.GetChallenge();
        for (int i = 0; i < DayItems.Length; i++)
        {
            DayItems[i] = new DayItem(days.GetChild(i), i, cha);
        }

        // A finished challenge shows the lock sprite and never registers the start callback, so
        // the button does nothing.
        if (Data.UsersInfo.ChallengeFinish)
            UI.Find("Btn_Start").GetComponent<UISprite>().spriteName = "Btn_Lock";
        else
        {
            UI.Find("Btn_Start").GetComponent<UISprite>().spriteName = "Btn_2";
            UIController.RegisteredCallBack(UI.Find("Btn_Start"), StartChallenge);
        }

        UIEventListener.Get(UI.Find("Border/Btn_Close").gameObject).onClick = Close;

        // Subscribing keeps the title and day labels in step with a language change, and the
        // direct call fills them the first time.
        Internation.InitEvent += InitLanguage;
        InitLanguage();
    }

    void InitLanguage()
    {
        UI.Find("Border/Title").GetComponent<UILabel>().text = Internation.GetProperty("TitleChallenge");
        Transform days = UI.Find("Days");
        for (int i = 0; i < DayItems.Length; i++)
        {
            // Days count from 1, so slot 0 reads as day 1 through the localized TitleDay format.
            days.GetChild(i).Find("Day").GetComponent<UILabel>().text = string.Format(Internation.GetProperty("TitleDay"), i + 1);
        }
    }

    public void ShowUI(bool isShow)
    {
        // The request is ignored while any clip plays, so a second open or close during a running
        // animation is dropped rather than restarting it.
        if (Anim.isPlaying) return;

        if (isShow)
        {
            mGo.SetActive(true);
            Anim["Show"].normalizedTime = 0;
            Anim["Show"].speed = 1;
            Anim.Play("Show");
        }
        else
        {
            // Closing replays the Show clip backwards from its end instead of using a separate
            // hide clip, so both directions share one timing.
            Anim["Show"].normalizedTime = 1;
            Anim["Show"].speed = -1;
            Anim.Play("Show");
        }
        UILock.Lock(0.5f);
    }

    //开始挑战
    void StartChallenge()
    {
        if (Data.UsersInfo.ChallengeFinish) return;

        // LevelNumber 0 tells DelayBack to open the team screen. Close sets 1, which sends the
        // player home.
        LevelManager.LevelNumber = 0;
        Main.StartCoroutine(DelayBack());
        AudioManager.Play(AudioList.UI_Enter);
    }

    void Close(GameObject sender)
    {
        if (Anim.isPlaying) return;

        LevelManager.LevelNumber = 1;
        AudioManager.Play(AudioList.UI_Close);
        Main.StartCoroutine(DelayBack());
    }

    #region 领取奖励

    /// <summary>
    /// ChallengeLevel must be a valid slot index here. The panel is activated before the flying
    /// icon is parented under it.
    /// </summary>
    public void GetReward()
    {
        mGo.SetActive(true);
        DayItem item = DayItems[Data.UsersInfo.ChallengeLevel];
        FlyToTarget(item);
    }

    //奖励飞往目标
    void FlyToTarget(DayItem item)
    {
        Vector3 start = item.UI.localPosition;

        Reward reward = item.Reward;
        PrefabKey.UI key = PrefabKey.UI.IconGold;
        // If the type matches none of the cases, the gold icon is kept and the oncomplete name
        // stays empty.
        string method = string.Empty;
        switch (reward.Type)
        {
            case RewardType.Gold:
                key = PrefabKey.UI.IconGold;
                method = "GetGold";
                break;
            case RewardType.Chip:
                key = PrefabKey.UI.IconChip;
                method = "GetChip";
                break;
            case RewardType.Diamond:
                key = PrefabKey.UI.IconDiamond;
                method = "GetDiamond";
                break;
        }
        // The icon comes from the pool keyed by the enum value and is reset to unit scale at the
        // slot's local position, because earlier use may have left other values.
        GameObject chest = PoolManager.GetObject((int)key);
        chest.transform.parent = UI;
        chest.transform.localScale = Vector3.one;
        chest.transform.localPosition = start;
        chest.SetActive(true);

        Vector3 end = chest.GetComponent<GoldChest>().Target;
        Vector3 center = (end - start) / 2 + start;
        // The midpoint is pushed 60 to 120 units left or right, since Random.Range(0, 2) yields 0
        // or 1, and up to 50 units up or down, which bends the path. Example: start (0,0) and end
        // (200,100) give center (100,50), and x then lands in -20..40 or 160..220.
        center.x += UnityEngine.Random.Range(60f, 120f) * (UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1);
        center.y += UnityEngine.Random.Range(-50f, 50f);
        Vector3[] path = new Vector3[] { start, center, end };

        // Gold passes a double array holding the value, after GetShortInDouble has rewritten it
        // through ref, and the returned int. Other types pass the raw value. After a 1 s delay and
        // a 0.7 s flight, iTween sends the oncomplete method by name to Main's GameObject.
        if (reward.Type == RewardType.Gold)
        {
            double value = reward.Value;
            int hex = GHTool.GetShortInDouble(ref value);
            iTween.MoveTo(chest, iTween.Hash("path", path, "delay", 1f, "time", 0.7f, "easetype", iTween.EaseType.linear, "movetopath", false, "islocal", true, "oncomplete", method, "oncompletetarget", Main.gameObject, "oncompleteparams", new double[] { value, hex }));
        }
        else
            iTween.MoveTo(chest, iTween.Hash("path", path, "delay", 1f, "time", 0.7f, "easetype", iTween.EaseType.linear, "movetopath", false, "islocal", true, "oncomplete", method, "oncompletetarget", Main.gameObject, "oncompleteparams", reward.Value));
    }
    #endregion

    IEnumerator DelayBack()
    {
        ShowUI(false);

        // Waits out the reverse Show clip frame by frame, so the next screen opens only after the
        // panel has closed.
        while (Anim.isPlaying)
        {
            yield return 0;
        }

        if (LevelManager.LevelNumber == 0) Main.ShowTeam();
        else Main.ShowHome();
    }
}
