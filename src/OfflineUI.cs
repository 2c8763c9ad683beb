/*
 * Works out and pays out the gold earned while offline. Every construction refills the daily video
 * count on a new day. GoldReward is static and is computed only while it is zero and an offline
 * time is stored; the time is then cleared. The reward is minutes offline (capped at 1440) times
 * the level's offline gold rate times a curve multiplier. A chest pays 1x, 2x (15 diamonds) or 10x
 * (GoldChestCost diamonds). OpenChest zeroes GoldReward and runs GetGold on MainUI, which flies
 * gold icons whose iTween completion calls GetGold on Main's object. Flying blocks Back until the
 * icons finish.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class OfflineUI
{
    private Transform UI;
    private GameObject mGo;
    private MainUI Main;
    private Animation Anim;
    private UILabel Gold;
    /// <summary>
    /// Nonzero means an unclaimed reward; HomeUI shows its offline button only while this is above
    /// zero.
    /// </summary>
    public static double GoldReward;
    private Transform GoldMask;
    private Vector3 GoldTarget;
    private ParticleSystem Particle;
    private bool Flying; //飞行中不能关闭

    public OfflineUI(Transform ui, MainUI main)
    {
        UI = ui;
        mGo = UI.gameObject;
        Main = main;
        Gold = UI.Find("Gold/Value").GetComponent<UILabel>();
        GoldMask = UI.Find("GoldMask");
        GoldTarget = GoldMask.Find("Target").localPosition;

        Anim = UI.GetComponent<Animation>();

        AddEvent(0.5f, AudioList.UI_Notice01);
        AddEvent(0.9f, AudioList.UI_Notice03);
        AddEvent(1.2f, AudioList.UI_Notice03);
        AddEvent(1.8f, AudioList.UI_ShowChest);
        AddEvent(2.0f, AudioList.UI_ShowChest);
        AddEvent(2.2f, AudioList.UI_ShowChest);
        AddEvent(2.6f, AudioList.UI_Slide);

        Data.UserInfo user = Data.UsersInfo;

        // OfflineTime holds ticks; zero means no offline time is stored.
        DateTime off = new DateTime(user.OfflineTime);
        DateTime now = DateTimeExt.GetReally(DateTime.Now);

        //判断是否跨天
        if (now.DayOfYear != off.DayOfYear)
        {
            // A different day-of-year refills the video count to the configured maximum.
            user.VideoCount = Config.Instance.VideoMax;
        }

        //计算离线奖励, 因为每次进来都会创建对象, 所以这里要判断GoldReward等于0时才计算奖励
        if (GoldReward == 0 && user.OfflineTime != 0)
        {
            TimeSpan offlineTime = new TimeSpan(DateTimeExt.GetReally(DateTime.Now).Ticks - user.OfflineTime);
            // Minutes offline, capped at one day: 3000 minutes becomes 1440.
            int time = (int) Math.Min(offlineTime.TotalMinutes, 1440);
            float offlineParam = 0;
            if (time > 0)
            {
                Config config = Config.Instance;
                time = Mathf.Clamp(time, 0, 1440); //最大24小时
                //离线金币倍率由离线时的DPS除以主界面DPS取值计算
                if (user.OfflineDPS == 0)
                {
                    offlineParam = config.OfflineCurve.Evaluate(0);
                }
                else
                {
                    // The curve input is the stored offline DPS divided by the level's DSPOffline;
                    // zero DPS reads the curve at 0 and avoids that division.
                    offlineParam = config.OfflineCurve.Evaluate((float) (user.OfflineDPS/MainUI.Level.DSPOffline));
                }

                // E.g. 100 minutes, GoldOffline 5 and a multiplier of 1.5 give 750 gold.
                GoldReward = time*MainUI.Level.GoldOffline*offlineParam; //总金币数
            }

            Debug.Log(
                string.Format("离线时间[{0}]分钟 金币倍率[{1:f2}] 金币奖励[{2}] DPS:{3}", time, offlineParam,
                    GHTool.ShowDoubleInShortString(GoldReward), GHTool.ShowDoubleInShortString(Data.UsersInfo.OfflineDPS)));
        }
        // Clearing it means a later construction will not recompute unless a new offline time is
        // stored.
        user.OfflineTime = 0;

        UI.Find("Chest_2/Cost/Param").GetComponent<UILabel>().text = "15";
        UI.Find("Chest_3/Cost/Param").GetComponent<UILabel>().text = Config.Instance.GoldChestCost.ToString();

        // With no reward, no chest or back handlers and no language hook are attached.
        if (GoldReward > 0)
        {
            Gold.text = GHTool.ShowDoubleInShortString(GoldReward);
            //视屏宝箱
            UIEventListener.Get(UI.Find("Chest_1").gameObject).onClick = sender => { OpenChest(1); };
            //钻石购买 - 金币宝箱
            UIEventListener.Get(UI.Find("Chest_3").gameObject).onClick = sender => { ShowGoldChest(); };
            //钻石购买 - 银币宝箱
            UIEventListener.Get(UI.Find("Chest_2").gameObject).onClick = sender => { ShowGoldChest2(); };
            UIEventListener.Get(UI.Find("Btn_Back").gameObject).onClick = Back;

            Internation.InitEvent += InitLanguage;
            InitLanguage();
        }
    }

    //初始化语言
    private void InitLanguage()
    {
        UI.Find("Title").GetComponent<UILabel>().text = Internation.GetProperty("TitleOffline");
    }

    //关闭界面
    private void Back(GameObject sender)
    {
        //飞行中不关闭
        if (Flying == true) return;

        AudioManager.Play(AudioList.UI_Clcik);
        ShowUI(false);
        Main.ShowHome();
    }

    //显示视屏界面
    private void ShowSilverChest()
    {
        // Offers the video only while a reward is unclaimed and videos remain today.
        if (GoldReward > 0 && Data.UsersInfo.VideoCount > 0)
        {
            DialogUI.Instance.ShowDialog(Internation.GetProperty("GetSilverChest"), ShowRewardedAd, null);
        }
    }

    //显示广告
    private void ShowRewardedAd()
    {
        if (Advertisement.isSupported && Advertisement.IsReady("offlineAd"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = result =>
            {
                // Only a fully watched ad leads to GetSilverChest, which still needs 15 diamonds.
                if (result == ShowResult.Finished)
                {
                    GetSilverChest();
                }
            };
            Advertisement.Show("offlineAd", options);
        }
        else
        {
            DialogUI.Instance.ShowMessage(Internation.GetProperty("TxtLinkFailed"), null);
        }
    }

    //金币宝箱窗口
    private void ShowGoldChest()
    {
        if (GoldReward > 0)
        {
            DialogUI.Instance.ShowDialog(string.Format(Internation.GetProperty("GetGoldChest"), Config.Instance.GoldChestCost),
                GetGoldChest, null);
        }
    }

    //金币宝箱窗口
    private void ShowGoldChest2()
    {
        if (GoldReward > 0)
        {
            DialogUI.Instance.ShowDialog(string.Format(Internation.GetProperty("GetGoldChest"), 15), GetSilverChest, null);
        }
    }

    //显示/关闭界面
    public void ShowUI(bool isShow)
    {
        if (Anim.isPlaying == true)
        {
            return;
        }

        if (isShow)
        {
            mGo.SetActive(true);

            Anim["Show"].normalizedTime = 0;
            Anim["Show"].speed = 1;
            Anim.Play("Show");
        }
        else
        {
            // Hiding deactivates at once, with no reverse animation.
            mGo.SetActive(false);
        }

        UILock.Lock(0.5f);
    }

    //添加播放事件
    private void AddEvent(float time, AudioClip clip)
    {
        //动画片段是共用资源, 每次进来都会创建对象, 已有的事件不再添加
        foreach (AnimationEvent old in Anim.clip.events)
        {
            // A matching time and clip means this event was added by an earlier construction.
            if (old.time == time && old.objectReferenceParameter == clip)
            {
                return;
            }
        }
        AnimationEvent e = new AnimationEvent();
        e.time = time;
        // The event calls PlaySound on the animated object at that time.
        e.functionName = "PlaySound";
        e.objectReferenceParameter = clip;
        Anim.clip.AddEvent(e);
    }

    private void OpenChest(int times)
    {
        if (GoldReward <= 0)
        {
            return;
        }

        UISprite btn = null;
        int goldCount = 0;

        switch (times)
        {
            case 1:
                btn = UI.Find("Chest_1").GetComponent<UISprite>();
                // Range with ints excludes the max: 1x flies 2-3 icons, 2x flies 4-8, 10x flies
                // 15-19.
                goldCount = UnityEngine.Random.Range(2, 4);
                break;
            case 2:
                btn = UI.Find("Chest_2").GetComponent<UISprite>();
                goldCount = UnityEngine.Random.Range(4, 9);
                Gold.text += " x 2"; //替换数量
                break;
            case 10:
                btn = UI.Find("Chest_3").GetComponent<UISprite>();
                goldCount = UnityEngine.Random.Range(15, 20);
                Gold.text += " x 10"; //替换数量
                break;
        }

        //替换图标
        btn.spriteName += "2";
        // E.g. 750 x 10 = 7500; zeroing GoldReward makes later chest clicks return at the top.
        double totalGold = GoldReward*times;
        GoldReward = 0; //清空金币

        //播放动画
        Particle = btn.transform.Find("ChestParticle").GetComponent<ParticleSystem>();
        Particle.gameObject.SetActive(true);
        Particle.Play();

        AudioManager.Play(AudioList.UI_OpenChest);

        //统计
        GameStat.OfflineReward();

        // The coroutine runs on Main because this class has no MonoBehaviour to run it.
        Main.StartCoroutine(GetGold(btn.transform.localPosition, totalGold, goldCount));
    }

    //打开银币宝箱
    private void GetSilverChest()
    {
        if (Data.UsersInfo.Diamond >= 15)
        {
            Data.UsersInfo.Diamond -= 15;
            OpenChest(2);
        }
    }

    //打开金币宝箱
    private void GetGoldChest()
    {
        if (Data.UsersInfo.Diamond >= Config.Instance.GoldChestCost)
        {
            Data.UsersInfo.Diamond -= Config.Instance.GoldChestCost;
            OpenChest(10);
        }
    }

    //震颤宝箱并获得金币
    private IEnumerator GetGold(Vector3 start, double totalGold, int goldCount)
    {
        Flying = true;
        // Gold is split evenly: 7500 over 15 icons is 500 each.
        double getGold = totalGold/goldCount;

        // One icon every 0.15 s; afterwards the particles stop, and 0.8 s later Back works again.
        while (goldCount-- > 0)
        {
            yield return new WaitForSeconds(0.15f);
            FlyToTarget(start, getGold);
        }

        yield return new WaitForSeconds(0.2f);
        Particle.Stop();

        yield return new WaitForSeconds(0.8f);

        Flying = false;
    }

    private void FlyToTarget(Vector3 start, double gold)
    {
        // Icons come from the pool and are placed under GoldMask, in its local space.
        GameObject go = PoolManager.GetObject((int)PrefabKey.UI.IconGold);
        go.transform.parent = GoldMask;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);

        // The start moves randomly up to 50 units sideways and y is set to 0.
        start = new Vector3(start.x + UnityEngine.Random.Range(-50f, 50f), 0, 0);
        Vector3 end = GoldTarget;
        Vector3 center = (end - start)/2 + start;
        // Moving the midpoint randomly bends each icon's path.
        center.x += UnityEngine.Random.Range(-80f, 80f);
        center.y += UnityEngine.Random.Range(-50f, 50f);

        Vector3[] path = new[] {start, center, end};
        // Gold is passed by ref and may change; the returned int and the gold value go to Main's
        // GetGold when the move ends.
        int hex = GHTool.GetShortInDouble(ref gold);
        iTween.MoveTo(go,
            iTween.Hash("path", path, "time", UnityEngine.Random.Range(0.7f, 1f), "easetype", iTween.EaseType.easeOutSine, "movetopath",
                false, "islocal", true, "oncomplete", "GetGold", "oncompletetarget", Main.gameObject, "oncompleteparams",
                new double[] {gold, hex}));
    }
}
