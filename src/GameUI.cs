/*
 * Runs the in-game HUD. Start looks up the widgets under Main and builds helper objects for the
 * level bar, cooldown and paid skill buttons, enemy HP bar and buff slots. It also subscribes to
 * the player attack, broadcast and chest events. Each frame, Update refreshes currency, level
 * name, skills, buffs, the level bar, the HP bar and the debug window, and every 20th frame it
 * refreshes the DPS labels. Broadcast messages queue up and appear one at a time through the
 * billboard animation. A chest drop flies an icon to a fixed spot, after which a notice shows and
 * hides 3 s later.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameUI : MonoBehaviour
{
    /// <summary>
    /// Static delegate that any code can invoke to queue a billboard message. Start subscribes
    /// AddBillboard to it.
    /// </summary>
    public static Notice Notice;

    Transform UI;

    PlayerCtl PlayerCtl;
    HeroManager HeroMgr;
    LevelManager LevelMgr;

    /// <summary>
    /// Queued broadcast entry. LastTime counts down from During only after its show animation has
    /// finished.
    /// </summary>
    class Billboard
    {
        const float During = 1f;    //显示时间

        public string Message;      //信息
        public float LastTime;      //剩余时间

        public Billboard(string msg)
        {
            Message = msg;
            LastTime = During;
        }
    }
    Queue<Billboard> BillboardQueue = new Queue<Billboard>();

    string LevelName;
    UILabel LabLevel;
    UILabel LabGold;
    /// <summary>
    /// Being static, it is reachable without a GameUI reference.
    /// </summary>
    public static UIPlayTween TweenGold;
    /// <summary>
    /// Last gold value drawn. The label's short string is rebuilt only when the user's gold differs
    /// from it.
    /// </summary>
    double gold;
    UILabel LabDiamond;

    HUD HUD;
    HPBar HPUI;

    //逻辑窗口
    DebugUI DebugUI;
    ReportUI ReportUI;
    MenuUI MenuUI;
    DialogUI DialogUI;
    CutSceneUI CutScene;
    DescUI DescUI;

    LevelProgress LevelBar;
    /// <summary>
    /// Level progress bar. The player fill follows souls collected, the boss fill follows elapsed
    /// time, and each marker rides its own bar.
    /// </summary>
    class LevelProgress
    {
        const float Start = -175f;    //进度条 起点x坐标
        const float Length = 350f;    //进度条 长度
        const int Speed = 2;          //动画速度

        Transform UI;

        LevelManager LevelMgr;

        UISprite PlayerBar;   //角色进度
        UISprite BossBar;     //Boss进度
        Transform Player;     //角色标志
        Transform Boss;       //Boss标志
        UILabel CountTime;    //倒计时时间

        /// <summary>
        /// Eased fill shown for the player. It persists between frames so that Lerp can approach
        /// the real ratio gradually.
        /// </summary>
        float Progress;     //显示进度

        public LevelProgress(Transform ui)
        {
            UI = ui;

            LevelMgr = LevelManager.Instance;

            PlayerBar = UI.Find("PlayerBar").GetComponent<UISprite>();
            BossBar = UI.Find("BossBar").GetComponent<UISprite>();
            Player = UI.Find("Player");
            Boss = UI.Find("Boss");
            CountTime = UI.Find("CountTime").GetComponent<UILabel>();
        }

        public void ShowUI()
        {
            //角色进度
            LevelInfo level = LevelMgr.LevelCurrent;
            // The cast keeps the ratio in floating point. Lerp with factor smoothDeltaTime*2 eases
            // the shown value toward it. For example, moving from 0 toward 0.5 with
            // smoothDeltaTime 0.02 gives a factor of 0.04, so the bar shows 0.02 that frame.
            float progress = (float)level.Souls / level.SoulMax;
            Progress = Mathf.Lerp(Progress, progress, Time.smoothDeltaTime * Speed);
            PlayerBar.fillAmount = Progress;

            //Boss进度
            BossBar.fillAmount = level.TimeOver / level.TimeLimit;

            //标志
            Player.localPosition = new Vector3(Start + Progress * Length, -50, 0);
            // Markers map a fill of 0 to 1 onto x from -175 to 175 (Start plus fill times Length).
            // The player marker uses the eased Progress, and this one uses the boss fill.
            Boss.localPosition = new Vector3(Start + BossBar.fillAmount * Length, 35, 0);

            // Remaining seconds are printed with no decimals and blanked once they reach zero or
            // below.
            float second = level.TimeLimit - level.TimeOver;
            if (second > 0) CountTime.text = string.Format("{0:f0}s", second);
            else CountTime.text = string.Empty;
        }
    }

    SkillItem[] SkillItems;
    /// <summary>
    /// Cooldown skill button. Its index is both the SkillBar child position and the position in
    /// PlayInfo.Skills.
    /// </summary>
    class SkillItem
    {
        Transform UI;                           //技能物体
        UISprite SkillMask;                     //图片
        UILabel LabCD;                          //冷却CD
        SkillInfo Info;     //技能信息

        int Index;                              //技能下标
        bool isLock;                            //是否锁定

        public SkillItem(Transform ui, int index)
        {
            UI = ui;

            Info = PlayerManager.PlayInfo.Skills[index];
            Index = index;

            // A skill at level 0 is locked: it gets the lock sprite and a hidden CD label, and no
            // click handler. Because ShowUI returns at once for it, SkillMask and LabCD are never
            // needed.
            if (Data.UsersInfo.SkillLv[index] == 0)
            {
                UI.GetComponent<UISprite>().spriteName = "Skill_Lock";
                UI.Find("CD").gameObject.SetActive(false);
                isLock = true;
                return;
            }

            UI.GetComponent<UISprite>().spriteName = Info.SpriteName;
            SkillMask = UI.Find("Mask").GetComponent<UISprite>();
            SkillMask.gameObject.SetActive(true);
            LabCD = UI.Find("CD").GetComponent<UILabel>();

            UIEventListener.Get(UI.gameObject).onClick = UseSkill;
        }

        public void ShowUI()
        {
            if (isLock) return;

            // The mask fill is the remaining share of the cooldown. For example, LastTime 3 of CD
            // 10 gives 0.3, and the label reads 3s.
            SkillMask.fillAmount = Info.LastTime / Info.CD;
            if (Info.LastTime > 0) LabCD.text = string.Format("{0:f0}s", Info.LastTime);
            else LabCD.text = string.Empty;
        }

        //释放技能
        public void UseSkill(GameObject sender)
        {
            // The skill is used only when LastTime is exactly 0. Presses during the cooldown are
            // ignored.
            if (Info.LastTime == 0) SkillManager.Instance.UseSkill(Index);
        }
    }

    SkillItemCost SkillItemSuper;
    SkillItemCost SkillItemOk;
    /// <summary>
    /// Diamond-paid skill button with a fixed cost taken from Config. Start builds one for super
    /// attack and one for one-key kill.
    /// </summary>
    class SkillItemCost
    {
        DescUI DescUI;

        Transform UI;                           //技能物体
        SkillInfo Info;                         //技能信息

        UISprite Icon;                          //图片
        UISprite Diamond;                       //钻石图标
        UILabel CostLab;                        //花费

        int Index;                              //技能下标
        int Cost;                               //花费

        public SkillItemCost(Transform ui, int index, int cost, DescUI desc)
        {
            UI = ui;

            Info = PlayerManager.PlayInfo.Skills[index];
            Index = index;
            Cost = cost;

            DescUI = desc;

            Icon = UI.GetComponent<UISprite>();
            Icon.spriteName = Info.SpriteName;
            CostLab = UI.Find("Cost").GetComponent<UILabel>();
            CostLab.text = Cost.ToString();
            Diamond = UI.Find("Icon").GetComponent<UISprite>();

            UIEventListener.Get(UI.gameObject).onClick = UseSkill;
        }

        //释放技能
        public void UseSkill(GameObject sender)
        {
            Data.UserInfo user = Data.UsersInfo;
            // With too few diamonds the press does nothing.
            if (user.Diamond < Cost) return;

            // The first press of super attack or one-key kill only sets the guide flag and shows
            // the skill description. No diamonds are spent, and the next press uses the skill.
            if (!user.Guide_SuperAttack && Info.ID == (int)PrefabKey.Skill.SuperAttack)
            {
                user.Guide_SuperAttack = true;
                DescUI.ShowUI(Info);
                return;
            }

            if (!user.Guide_OneKeyKill && Info.ID == (int)PrefabKey.Skill.OneKill)
            {
                user.Guide_OneKeyKill = true;
                DescUI.ShowUI(Info);
                return;
            }

            // Diamonds are charged only when the skill is not still active (KeepTime 0 or less). A
            // press during an active effect does nothing.
            if (Info.KeepTime <= 0)
            {
                Data.UsersInfo.Diamond -= Cost;
                SkillManager.Instance.UseSkill(Index);
            }
        }

        public void ShowUI()
        {
            // Grey means the skill is active or unaffordable, which matches the cases where
            // UseSkill does nothing after the guide step.
            Color color = (Info.KeepTime <= 0 && Data.UsersInfo.Diamond >= Cost) ? Color.white : Color.gray;
            Icon.color = color;
            CostLab.color = color;
            Diamond.color = color;
        }
    }

    /// <summary>
    /// Enemy HP display. It follows the current enemy's pivot on screen and hides itself when there
    /// is no enemy.
    /// </summary>
    class HPBar
    {
        public Transform UI;
        GameObject mGo;
        LevelManager LevelMgr;

        UILabel LabHP;
        UISprite SpriteHP;
        GameObject TimeObj;
        UISprite SpriteTime;
        UILabel Name;

        public HPBar(Transform ui)
        {
            UI = ui;
            mGo = UI.gameObject;

            LevelMgr = LevelManager.Instance;

            LabHP = UI.Find("HP/Value").GetComponent<UILabel>();
            SpriteHP = UI.Find("HP/Bar").GetComponent<UISprite>();
            Name = UI.Find("HP/Name").GetComponent<UILabel>();

            TimeObj = UI.Find("Time").gameObject;
            SpriteTime = UI.Find("Time/Bar").GetComponent<UISprite>();
        }

        public void ShowUI()
        {
            Enemy enemy = LevelMgr.EnemyCurrent;
            if (enemy != null)
            {
                mGo.SetActive(true);
                HUD.Follow(UI, enemy.Pivot);

                // Below 1000 the HP is rounded up to a whole number, so 12.3 shows 13 and any
                // positive remainder shows at least 1. From 1000 up the short form is used.
                if (enemy.HP < 1000) {
                    int value = Mathf.CeilToInt((float)enemy.HP);
                    LabHP.text = value.ToString();
                }
                else LabHP.text = GHTool.ShowDoubleInShortString(enemy.HP);
                // The division is done in the HP type and then cast, so the fill is the share of
                // HP left.
                SpriteHP.fillAmount = (float)(enemy.HP / enemy.HPMax);
                Name.text = enemy.Name;

                // Goblins also show a timer fill of GoblinTime over the level's GoblinDuring.
                // Other enemies hide it.
                if (enemy.Type == EnemyType.Goblin)
                {
                    TimeObj.SetActive(true);
                    SpriteTime.fillAmount = LevelMgr.GoblinTime / LevelMgr.LevelCurrent.GoblinDuring;
                }
                else TimeObj.SetActive(false);
            }
            else mGo.SetActive(false);
        }
    }

    BuffItem[] BuffItems;
    /// <summary>
    /// Buff slot for one active skill effect. Passing null hides it.
    /// </summary>
    class BuffItem
    {
        GameObject mGo;
        UISprite Buff;
        UISprite Mask;

        public BuffItem(Transform ui)
        {
            mGo = ui.gameObject;

            Buff = ui.GetComponent<UISprite>();
            Mask = ui.Find("Mask").GetComponent<UISprite>();
        }

        public void ShowUI(SkillInfo info)
        {
            if (info != null)
            {
                Buff.spriteName = info.SpriteName;
                // The fill is the elapsed share of the effect. For example, KeepTime 3 of During
                // 10 gives 0.7.
                Mask.fillAmount = (1 - info.KeepTime / info.During);
                mGo.SetActive(true);
            }
            else mGo.SetActive(false);
        }
    }

    BoxCollider BtnPause;

    UILabel TotalDPS;
    UILabel HeroDPS;
    /// <summary>
    /// Plays the ShowBillboard and HideBillboard clips. ShowBillboard waits on its isPlaying flag.
    /// </summary>
    Animation BoardAnim;

    UILabel BoardLab;
    Billboard Bill;

    /// <summary>
    /// DescUI is created before the paid skill buttons, because they hold a reference to it for
    /// their first-use description.
    /// </summary>
    void Start()
    {
        UIUtility.AutoRotate();

        UI = transform.Find("Main");

        PlayerCtl = PlayerCtl.Instance;
        HeroMgr = HeroManager.Instance;
        LevelMgr = LevelManager.Instance;

        HPUI = new HPBar(UI.Find("HPBar"));
        TweenGold = UI.Find("GoldBar").GetComponent<UIPlayTween>();
        LabGold = UI.Find("GoldBar/Value").GetComponent<UILabel>();
        LabDiamond = UI.Find("DiamondBar/Value").GetComponent<UILabel>();
        LabLevel = UI.Find("SceneName").GetComponent<UILabel>();
        LevelName = Internation.GetProperty("LevelName");
        HUD = UI.Find("HUD").GetComponent<HUD>();

        BtnPause = UI.Find("BtnPause").GetComponent<BoxCollider>();

        LevelBar = new LevelProgress(UI.Find("LevelBar"));

        //逻辑页面
        DebugUI = new DebugUI(UI.Find("DebugWin"), this);
        ReportUI = new ReportUI(UI.Find("ReportWin"), this);
        MenuUI = new MenuUI(UI.Find("Menu"));
        DialogUI = new DialogUI(UI.Find("Dialog"));
        CutScene = UI.Find("CutScene").GetComponent<CutSceneUI>();
        DescUI = new DescUI(UI.Find("Desc"), this);

        Transform skills = UI.Find("SkillBar");
        // The last two SkillBar children are the paid skills, so only the rest become cooldown
        // buttons. With 6 children, slots 0 to 3 are cooldown skills, 4 is super attack and 5 is
        // one-key kill.
        SkillItems = new SkillItem[skills.childCount - 2];
        for (int i = 0; i < SkillItems.Length; i++)
        {
            SkillItems[i] = new SkillItem(skills.GetChild(i), i);
        }

        //超级攻击
        int index = skills.childCount - 2;
        Transform ui = skills.GetChild(index);
        // The child index is also passed as the skill index, so PlayInfo.Skills must line up with
        // the SkillBar order.
        SkillItemSuper = new SkillItemCost(ui, index, Config.Instance.SuperAttackCost, DescUI);

        index = skills.childCount - 1;
        ui = skills.GetChild(index);
        SkillItemOk = new SkillItemCost(ui, index, Config.Instance.OneKillCost, DescUI);

        //Buffs
        Transform buffs = UI.Find("Buffs");
        BuffItems = new BuffItem[buffs.childCount];
        for (int i = 0; i < BuffItems.Length; i++)
        {
            BuffItems[i] = new BuffItem(buffs.GetChild(i));
        }

        //Board
        UI.Find("DPS/Total/Title").GetComponent<UILabel>().text = Internation.GetProperty("TotalDPS");
        UI.Find("DPS/Hero/Title").GetComponent<UILabel>().text = Internation.GetProperty("HeroDPS");
        TotalDPS = UI.Find("DPS/Total/Value").GetComponent<UILabel>();
        HeroDPS = UI.Find("DPS/Hero/Value").GetComponent<UILabel>();
        BoardAnim = UI.Find("Billboard").GetComponent<Animation>();
        BoardLab = UI.Find("Billboard/Notice").GetComponent<UILabel>();

        NoticeUI = UI.Find("Notice").GetComponent<UIWidget>();
        NoticeAnim = UI.Find("Notice").GetComponent<Animation>();
        NoticeSprite = UI.Find("Notice/Icon").GetComponent<UISprite>();
        NoticeLab = UI.Find("Notice/Notice").GetComponent<UILabel>();

        //按钮事件
        UIController.RegisteredCallBack(BtnPause.transform, () => { MenuUI.ShowUI(true); }, AudioList.UI_Clcik);

        //事件注册
        PlayerCtl.AttackEvent += AttackEvent;       //角色攻击回调
        // Broadcasts and chest notices reach this HUD only through these static events.
        GameUI.Notice += AddBillboard;              //添加广播消息
        LevelManager.ShowChest += NoticeChest;      //宝箱通知

        // The level starts from the cutscene's hide callback.
        CutScene.Hide(() => { LevelMgr.StartGame(); });
    }

    void Update()
    {
        Data.UserInfo user = Data.UsersInfo;
        // Pause is disabled while a guide step is running.
        BtnPause.enabled = GuideManager.CurrentGuide == null;

        if (gold != user.Gold)
        {
            gold = user.Gold;
            LabGold.text = GHTool.ShowDoubleInShortString(gold);
        }
        LabDiamond.text = user.Diamond.ToString();
        LabLevel.text = string.Format(LevelName, LevelManager.LevelNumber);

        //技能栏显示
        for (int i = 0; i < SkillItems.Length; i++)
        {
            SkillItems[i].ShowUI();
        }
        SkillItemOk.ShowUI();
        SkillItemSuper.ShowUI();

        //技能效果显示
        List<Skill> usings = SkillManager.Instance.UsingSkills;
        // Buff slots mirror UsingSkills in order. Slots beyond the active count are hidden, and
        // skills beyond the slot count are not shown.
        for (int i = 0; i < BuffItems.Length; i++)
        {
            if (usings.Count > i) BuffItems[i].ShowUI(usings[i].Info);
            else BuffItems[i].ShowUI(null);
        }

        // DPS is summed from heroes, player and avatar AI every 20th frame, shown in short form
        // and reported to GameStat.
        if (Time.frameCount % 20 == 0)   //降低刷新频率
        {
            //更新DPS显示
            double hero = HeroMgr.GetHeroTotalDPS();
            double play = PlayerCtl.DPS;
            double ava = AvatarAI.Instance.DPS;
            double total = hero + play + ava;

            TotalDPS.text = GHTool.ShowDoubleInShortString(total);
            HeroDPS.text = GHTool.ShowDoubleInShortString(hero);

            GameStat.DPS(total);
        }

        //显示广播
        ShowBillboard();

        LevelBar.ShowUI();
        HPUI.ShowUI();

        DebugUI.ShowUI();
    }

    #region 逻辑方法

    void AttackEvent(Transform hud, bool isCrit, double damage)
    {
        Vector2 v = new Vector2(UnityEngine.Random.Range(-20, 20), 0);
        if (isCrit) HUD.Display(hud, HUDType.Rise, "Crit", GHTool.ShowDoubleInShortString(damage), v);
        else HUD.Display(hud, HUDType.Rise, "Damage", GHTool.ShowDoubleInShortString(damage), v);
    }

    //显示广播消息
    void ShowBillboard()
    {
        // Nothing changes while a show or hide clip is playing.
        if (BoardAnim.isPlaying) return;

        // With no message on screen, the next queued one is shown. A level 0 game over clears its
        // flag and plays the Menu cutscene only when the queue is empty and nothing is shown, so
        // pending messages appear first.
        if (Bill == null && BillboardQueue.Count > 0)
        {
            Bill = BillboardQueue.Dequeue();
            BoardLab.text = Bill.Message;
            BoardAnim.Play("ShowBillboard");
            AudioManager.Play(AudioList.UI_Notice01);
        }
        else if (Bill == null && LevelManager.LevelNumber == 0 && LevelMgr.GameOver)
        {
            LevelMgr.GameOver = false;
            CutScene.Show("Menu");
        }

        // Returns if a show clip was just started, so the countdown begins only after that clip
        // finishes.
        if (BoardAnim.isPlaying) return;

        if (Bill != null)
        {
            if (Bill.LastTime > 0)
            {
                // A waiting message cuts the current one short by zeroing its time. Otherwise the
                // current message stays for During (1 s) after its show clip.
                if (BillboardQueue.Count > 0) Bill.LastTime = 0;
                else Bill.LastTime -= Time.deltaTime;
            }

            if (Bill.LastTime <= 0)
            {
                BoardAnim.Play("HideBillboard");
                AudioManager.Play(AudioList.UI_Notice01);
                // Clearing Bill lets the next message show once the hide clip ends.
                Bill = null;
            }
        }
    }
    //添加广播消息
    void AddBillboard(string msg)
    {
        BillboardQueue.Enqueue(new Billboard(msg));
    }

    /// <summary>
    /// State shared by NoticeChest, ShowNotice and HideNotice: the widget parts, the sound chosen
    /// at drop time and the running hide coroutine.
    /// </summary>
    UIWidget NoticeUI;
    Animation NoticeAnim;
    UISprite NoticeSprite;
    UILabel NoticeLab;
    AudioClip NoticeClip;
    Coroutine HideNoticeCor;

    /// <summary>
    /// 宝箱飞行至顶部后，通知展示
    /// </summary>
    void NoticeChest(Transform chest, DropInfo info)
    {
        string icon = string.Empty;
        string notice = string.Empty;
        int skillID = 0;

        // The equip sound is the default, kept for buff drops.
        NoticeClip = AudioList.UI_Equip;

        switch (info.Type)
        {
            case DropInfo.DropType.Gold:
                icon = "Item_Gold";
                NoticeClip = AudioList.UI_GetGold;
                // Gold shows Param times the level's EnemyGolds in short form. The format places
                // the amount before the localized word, and chips and diamonds print whole
                // numbers.
                notice = string.Format("+ {1} {0}", Internation.GetProperty("TxtGold"), GHTool.ShowDoubleInShortString(info.Param * LevelManager.Instance.LevelCurrent.EnemyGolds));
                break;
            case DropInfo.DropType.Chip:
                icon = "Item_Chip";
                NoticeClip = AudioList.UI_GetChip;
                notice = string.Format("+ {1:f0} {0}", Internation.GetProperty("TxtChip"), info.Param);
                break;
            case DropInfo.DropType.Diamond:
                icon = "Item_Diamond";
                NoticeClip = AudioList.UI_GetDiamond;
                notice = string.Format("+ {1:f0} {0}", Internation.GetProperty("TxtDiamond"), info.Param);
                break;
            case DropInfo.DropType.Avatar:
                skillID = (int)PrefabKey.Skill.BuffAvatar;
                break;
            case DropInfo.DropType.CritPowerUp:
                skillID = (int)PrefabKey.Skill.BuffCritPowerUp;
                break;
            case DropInfo.DropType.CritUp:
                skillID = (int)PrefabKey.Skill.BuffCritUp;
                break;
            case DropInfo.DropType.PowerUp:
                skillID = (int)PrefabKey.Skill.BuffPowerUp;
                break;
            case DropInfo.DropType.SpeedUp:
                skillID = (int)PrefabKey.Skill.BuffSpeedUp;
                break;
        }

        // Buff drops take the icon and localized name of the first skill with that ID. If none
        // matches, the icon and text stay empty.
        if (skillID > 0)  //获取技能
        {
            List<SkillInfo> skills = PlayerManager.PlayInfo.Skills;
            for (int i = 0; i < skills.Count; i++)
            {
                SkillInfo skill = skills[i];
                if (skill.ID == skillID)
                {
                    icon = skill.SpriteName;
                    notice = string.Format("{0} {1}", Internation.GetProperty("TxtGet"), Internation.GetProperty("SkillName-" + skill.SpriteName));
                    break;
                }
            }
        }

        // Alpha is reset to 1 because the previous hide animation may have faded the notice out.
        NoticeUI.alpha = 1;
        NoticeSprite.spriteName = icon;
        Transform NoticeTrans = NoticeSprite.transform;
        // The icon starts at the chest's spot, then flies to (-260, 0) in 0.5 s. When it arrives,
        // iTween calls ShowNotice by that method name on this GameObject.
        HUD.Follow(NoticeTrans, chest);
        NoticeTrans.localScale = Vector3.one;
        NoticeLab.text = notice;
        NoticeAnim.gameObject.SetActive(true);

        Vector3 start = NoticeTrans.localPosition;
        Vector3 end = new Vector3(-260, 0, 0);
        Vector3[] path = new Vector3[] { start, end };
        iTween.MoveTo(NoticeSprite.gameObject, iTween.Hash("path", path, "time", 0.5f, "easetype", iTween.EaseType.linear, "movetopath", false, "islocal", true, "oncomplete", "ShowNotice", "oncompletetarget", this.gameObject));
    }

    public void ShowNotice()
    {
        NoticeAnim.Play("ShowNotice");
        AudioManager.Play(NoticeClip);       //播放音效
        // Restarting the hide coroutine gives each new notice its full 3 s, even if an earlier one
        // was still counting.
        if (HideNoticeCor != null)
            StopCoroutine(HideNoticeCor);
        HideNoticeCor = StartCoroutine(HideNotice());
    }

    IEnumerator HideNotice()
    {
        yield return new WaitForSeconds(3);
        NoticeAnim.Play("HideNotice");
    }

    #endregion
}
