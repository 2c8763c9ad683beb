/*
 * Builds and runs the home screen. The constructor spawns two matching rows of level items, 150
 * units apart: one row in the scrolling list and one in the centre circle. It also wires each
 * button so it hides this screen and asks MainUI to show another one. ShowUI() is the per-refresh
 * update: it copies the list's scroll onto the circle row and springs the list back past the last
 * unlocked level. It also moves each item's number, tracks the centred level in LevelIndex and
 * refreshes notice markers. ChoiseLevel turns LevelIndex into the level to play, and ShowUI(bool)
 * plays the Show animation forwards or backwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeUI
{
    private Transform UI;
    public GameObject mGo;
    private MainUI MainUI;
    /// <summary>
    /// Entry i is level i+1, so LevelIndex is zero-based and ChoiseLevel adds one.
    /// </summary>
    private List<LevelItem> Items = new List<LevelItem>();
    private int LevelIndex = 0;
    private Transform ListTran;
    private Transform CenterTran;
    private UIPanel ListPanel;
    private UIPanel CenterPanel;
    private SpringPanel Spring;
    /// <summary>
    /// Most negative list x allowed, which centres the last unlocked level; e.g. currLevel 3,
    /// LayerMax 2 gives -(3+2-1)*150 = -600, centring level 5 at x 600.
    /// </summary>
    private int SpringMax;
    private Animation Anim;
    private GameObject TaskNotice;
    private GameObject EquipNotice;
    private GameObject BtnOffline;
    private GameObject FxChallenge;

    #region ==========创建UI==========

    public HomeUI(Transform ui, MainUI main)
    {
        UI = ui;
        mGo = UI.gameObject;
        MainUI = main;
        Anim = UI.GetComponent<Animation>();

        TaskNotice = UI.Find("Btn_Task/Notice").gameObject;
        EquipNotice = UI.Find("Btn_Player/Notice").gameObject;
        BtnOffline = UI.Find("Btn_Offline").gameObject;
        FxChallenge = UI.Find("Btn_Boss/FX").gameObject;

        ListTran = UI.Find("LevelList/ScrollView");
        CenterTran = UI.Find("LevelCircle/ScrollView");

        ListPanel = ListTran.GetComponent<UIPanel>();
        CenterPanel = CenterTran.GetComponent<UIPanel>();

        Spring = ListTran.GetComponent<SpringPanel>();

        Transform levelCenter = ListTran.Find("Center");
        Transform levelCenter2 = CenterTran.Find("Center");
        int currLevel = Data.UsersInfo.LevelLayer;
        // With currLevel 3 and LayerMax 2 this spawns 10 items, and levels 6 to 10 are the greyed
        // ones.
        int levelCount = currLevel + Config.Instance.LayerMax + 5; //没打开的战关前面也生成几个
        SpringMax = -(currLevel + Config.Instance.LayerMax - 1) * 150;

        //生成战关列表
        for (int i = 1; i <= levelCount; i++)
        {
            //生成列表
            GameObject item = MonoBehaviour.Instantiate(PrefabList.UI.LevelItem);
            Transform t = item.transform;
            t.parent = levelCenter;
            t.localScale = Vector3.one;
            // Both rows share the 150 spacing, so ShowUI can copy the list position onto the
            // circle row and the numbers stay lined up.
            t.localPosition = new Vector3((i - 1)*150, 0, 0);
            item.name = string.Format("Level{0:000}", i);

            //生成滚动列表
            GameObject item2 = MonoBehaviour.Instantiate(PrefabList.UI.LevelItemCenter);
            Transform t2 = item2.transform;
            t2.parent = levelCenter2;
            t2.localScale = Vector3.one;
            t2.localPosition = new Vector3((i - 1)*150, -50, 0);
            item2.name = string.Format("Level{0:000}", i);

            //超过解锁战关数量的战关
            if (i > currLevel + Config.Instance.LayerMax)
            {
                //变灰
                t.GetChild(0).GetComponent<UILabel>().color = ColorTool.Gray;
                t.GetChild(0).GetChild(0).GetComponent<UILabel>().color = ColorTool.Gray;
                // With its collider gone, LevelItem finds no BoxCollider, so SetX never resizes a
                // locked item and it gets no press handler.
                MonoBehaviour.DestroyImmediate(t.GetComponent<BoxCollider>());

                t2.GetChild(0).GetComponent<UILabel>().color = ColorTool.Gray;
                t2.GetChild(0).GetChild(0).GetComponent<UILabel>().color = ColorTool.Gray;

                t.parent = levelCenter.parent; //不滚动

                //置灰的未开放战关不添加滑动事件
            }
            else
            {
                //设置选中事件
                UIEventListener.Get(item).onPress = onPress;
            }

            if (i == currLevel)
            {
                // Starts the list centred on the player's current level.
                item.GetComponent<UICenterOnClick>().OnClick();
            }

            Items.Add(new LevelItem(i, t, t2));
        }

        UIEventListener.Get(UI.Find("Btn_Boss").gameObject).onClick = sender =>
            {
                AudioManager.Play(AudioList.UI_Clcik);
                ShowUI(false);
                MainUI.ShowChallenge();
            };
        UIEventListener.Get(UI.Find("Btn_Task").gameObject).onClick = sender =>
            {
                AudioManager.Play(AudioList.UI_Clcik);
                ShowUI(false);
                MainUI.ShowTask();
            };
        UIEventListener.Get(UI.Find("Btn_Player").gameObject).onClick = sender =>
            {
                AudioManager.Play(AudioList.UI_Clcik);
                ShowUI(false);
                MainUI.ShowPlayer();
            };
        UIEventListener.Get(UI.Find("Btn_Hero").gameObject).onClick = sender =>
            {
                AudioManager.Play(AudioList.UI_Clcik);
                ShowUI(false);
                MainUI.ShowHero();
            };
        UIEventListener.Get(UI.Find("Btn_Rank").gameObject).onClick = sender =>
            {
                //验证排行是否正常
                if (RankManager.Ranks.Count == 0 || RankManager.Player == null)
                {
                    DialogUI.Instance.ShowMessage(Internation.GetProperty("TxtLinkFailed"), null);
                    return;
                }

                AudioManager.Play(AudioList.UI_Clcik);
                ShowUI(false);
                MainUI.ShowRank();
            };
        UIEventListener.Get(UI.Find("Btn_Setting").gameObject).onClick = sender =>
            {
                AudioManager.Play(AudioList.UI_Clcik);
                ShowUI(false);
                MainUI.ShowSetting();
            };
        UIEventListener.Get(BtnOffline).onClick = sender =>
            {
                AudioManager.Play(AudioList.UI_Clcik);
                ShowUI(false);
                MainUI.ShowOffline();
            };
        // Clicking the circle enters whichever level is centred now, with no drag check.
        UIEventListener.Get(UI.Find("LevelCircle").gameObject).onClick = sender => { ChoiseLevel(); };

        // InitLanguage reruns on every language change, which also re-reads the player name.
        Internation.InitEvent += InitLanguage;
        InitLanguage();
    }

    //初始化语言
    private void InitLanguage()
    {
        UI.Find("Btn_Boss/Title/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TitleBoss");
        UI.Find("Btn_Task/Title/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TitleTask");
        UI.Find("Btn_Player/Title/Txt").GetComponent<UILabel>().text = Data.UsersInfo.PlayerName;
        UI.Find("Btn_Hero/Title/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TitleHero");
        UI.Find("Btn_Rank/Title/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TitleRank");
        UI.Find("Btn_Setting/Title/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TitleSetting");
    }

    #endregion

    #region ==========关操作==========

    private float startPos;
    private bool pressCenter;

    //由于ScrollView里面的BoxCollider会挡住push事件, 所以这里通过记录坐标来判断
    private void onPress(GameObject sender, bool press)
    {
        if (press)
        {
            startPos = ListTran.localPosition.x;
            // True only when the item's x exactly cancels the list offset, i.e. the press landed
            // on the item sitting precisely in the centre.
            pressCenter = (startPos + sender.transform.localPosition.x == 0);
        }
        else
        {
            float delta = Mathf.Abs(ListTran.localPosition.x - startPos);
            // A release counts as a click only if the item was centred at press time and the list
            // moved under 3 units, so drags do not enter a level.
            if (pressCenter && delta < 3)
            {
                ChoiseLevel();
            }
        }
    }

    //选择关卡
    private void ChoiseLevel()
    {
        ShowUI(false);
        LevelManager.LevelNumber = LevelIndex + 1;
        AudioManager.Play(AudioList.UI_Clcik);
        MainUI.ShowTeam();
    }

    #endregion

    #region ==========显示UI==========

    //纯粹更新UI
    public void ShowUI()
    {
        // Refreshing is skipped while the screen is hidden, so LevelIndex and notices only change
        // when it is visible.
        if (mGo.activeSelf == false)
        {
            return;
        }

        CenterTran.localPosition = ListTran.localPosition;
        CenterPanel.clipOffset = new Vector2(ListPanel.clipOffset.x, -55);

        // Past the last unlocked level the spring is started, or retargeted if it was heading
        // further out; otherwise a running spring is left alone.
        if (ListTran.localPosition.x < SpringMax)
        {
            if (Spring.enabled == false || Spring.target.x < SpringMax)
            {
                Spring.enabled = true;
                Spring.target = new Vector3(SpringMax, 0, 0);
            }
        }

        float pos = -ListTran.localPosition.x;
        for (int i = 0; i < Items.Count; i++)
        {
            LevelItem item = Items[i];
            // Distance from centre in item widths: with pos 600, the item at 450 gives -1 and the
            // item at 630 gives 0.2; clamping keeps far items at ±1.
            float offsetX = (item.X - pos)/150;
            offsetX = Mathf.Clamp(offsetX, -1, 1);
            item.SetX(offsetX);

            // An item within 0.2 widths (30 units) of centre becomes selected; the slide sound
            // plays once per change, not every frame.
            if (i != LevelIndex && Mathf.Abs(offsetX) <= 0.2f)
            {
                LevelIndex = i;
                AudioManager.Play(AudioList.UI_Slide);
            }
        }

        TaskNotice.SetActive(TaskManager.HaveNotice());
        EquipNotice.SetActive(Data.UsersInfo.NewEquip || Data.UsersInfo.NewArtifact);

        //离线按钮状态
        BtnOffline.SetActive(OfflineUI.GoldReward > 0);

        //魔王挑战
        FxChallenge.SetActive(!ChallengeManager.IsFinish);
    }

    //显示/关闭界面
    public void ShowUI(bool isShow)
    {
        // Calls during any playing animation are dropped, so repeated clicks mid-transition do
        // nothing; hiding plays Show in reverse without deactivating mGo.
        if (Anim.isPlaying == true) return;

        if (isShow)
        {
            mGo.SetActive(true);

            Anim["Show"].normalizedTime = 0;
            Anim["Show"].speed = 1;
            Anim.Play("Show");
        }
        else
        {
            Anim["Show"].normalizedTime = 1;
            Anim["Show"].speed = -1;
            Anim.Play("Show");
        }

        // Input is locked for 0.5 s to cover the transition.
        UILock.Lock(0.5f);
    }

    #endregion

    //战关列表中的战关对象
    private class LevelItem
    {
        /// <summary>
        /// Holds one level's list and circle items; SetX shifts both numbers by up to 70 units and
        /// resizes the list item's collider.
        /// </summary>
        private const int OffsetX = 70; //每关数字的偏移量
        private const int NumY = -20; //居中时数字的高度
        private const int NumY2 = -50;
        private Transform mTran;
        private Transform NumTran; //数字对象
        private BoxCollider Box; //触发点击对象
        private Transform NumTranCenter; //居中里面的数字

        public LevelItem(int lv, Transform tran, Transform center)
        {
            mTran = tran;
            NumTran = mTran.Find("Number");
            NumTran.GetComponent<UILabel>().text = lv.ToString();
            Box = mTran.GetComponent<BoxCollider>();

            NumTranCenter = center.Find("Number");
            NumTranCenter.GetComponent<UILabel>().text = lv.ToString();
        }

        //设置偏移
        public void SetX(float offset)
        {
            float newX = offset*OffsetX;
            NumTran.localPosition = new Vector3(newX, NumY, 0);
            // The circle number sits lower (-50) than the list number (-20), but both get the same
            // horizontal shift.
            NumTranCenter.localPosition = new Vector3(newX, NumY2, 0);

            //计算BosCollider范围, 这里为了让相邻的范围部重叠, 宽度是150+偏移
            if (Box != null && Box.enabled)
            {
                Box.center = new Vector3(newX, 0, 0);
                // Offset 0 gives width 300, offset ±1 gives 150, so the centred item has the
                // largest hit area.
                float size = 150 + (1 - Mathf.Abs(offset))*150;
                Box.size = new Vector3(size, 300, 1);
            }
        }

        public float X
        {
            // The item's local x inside its parent, (i-1)*150 at creation, compared by ShowUI with
            // the scroll position.
            get { return mTran.localPosition.x; }
        }
    }
}
