/*
 * Drives the hero panel. It binds NGUI widgets found by fixed child paths under the given root and
 * shows the player's name, damage, level and evolution crowns. It also handles player level-ups,
 * renaming, and a three-tab list of skills, storage equipment and artifacts. The constructor
 * builds every nested row helper (skill rows, equipped slots, storage grid, artifact rows,
 * evolution dialog), then calls UpdateEquipList and UpdateUI, so labels and the cached one-level
 * cost exist before the panel first opens. UpdateUI rewrites text and stores the cost that
 * ShowUI() later compares with gold to lock or unlock buttons. Most game state is read from or
 * written to Data.UsersInfo, PlayerManager and EquipManager; this class keeps only the current
 * tab, the cached cost and the list of storage cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plain class, not a MonoBehaviour: it is constructed with the panel's root transform and the main
/// screen, and works entirely through the references it finds there.
/// </summary>
public class PlayerUI
{
    #region Static Members
    /// <summary>
    /// 升级事件
    /// </summary>
    public static HeroLvUpEvent HeroLvUpEvent;
    #endregion

    /// <summary>
    /// Reference taken from PlayerManager.PlayInfo at construction; the skill list, damage and the
    /// four equipped pieces are read through it on each refresh.
    /// </summary>
    private PlayerInfo PlayInfo;
    /// <summary>
    /// Ui 根节点
    /// </summary>
    private Transform UI;
    /// <summary>
    /// Ui GameObject
    /// </summary>
    private GameObject mGo;
    /// <summary>
    /// 主界面
    /// </summary>
    private MainUI Main;
    private EquipUI EquipUI;
    /// <summary>
    /// Its "Show" clip is played forward to open the panel and backward to close it; while any clip
    /// plays, ShowUI(bool) ignores new requests.
    /// </summary>
    private Animation Anim;

    #region Hero
    /// <summary>
    /// 皇冠列表
    /// </summary>
    private GameObject[] Crowns;
    /// <summary>
    /// 进化数量 > 5
    /// </summary>
    private UILabel EvolutionCount;
    /// <summary>
    /// 进化对话框
    /// </summary>
    private EvolutionDialog EvoDialog;
    /// <summary>
    /// 名字
    /// </summary>
    private UILabel LabName;
    /// <summary>
    /// 伤害
    /// </summary>
    private UILabel LabDMG;
    /// <summary>
    /// 等级
    /// </summary>
    private UILabel LabLv;
    /// <summary>
    /// 升级后 增加伤害
    /// </summary>
    private UILabel LabNextDMG;
    /// <summary>
    /// 升级1 级消耗黄金
    /// </summary>
    private UILabel LabLv1Gold;
    /// <summary>
    /// 升级10级消耗金币
    /// </summary>
    private UILabel LabLv10Gold;
    /// <summary>
    /// 升级100级消耗金币
    /// </summary>
    private UILabel LabLv100Gold;
    /// <summary>
    /// 升级按钮
    /// </summary>
    private UISprite BtnLv;
    /// <summary>
    /// Disabling this collider is what actually blocks clicks on the one-level button when gold is
    /// short; the sprite swap is only visual.
    /// </summary>
    private Collider BtnLvCollider;
    /// <summary>
    /// 升级10级按钮
    /// </summary>
    private GameObject BtnLv10;
    /// <summary>
    /// 升级100级按钮
    /// </summary>
    private GameObject BtnLv100;
    /// <summary>
    /// 升级特效
    /// </summary>
    private ParticleSystem LvUpFx;
    /// <summary>
    /// 等级升级所需黄金
    /// </summary>
    private double LvUpGold = 0;
    /// <summary>
    /// 新装备提示
    /// </summary>
    private GameObject NewEquip;
    /// <summary>
    /// 新法器提示
    /// </summary>
    private GameObject NewArtifact;

    //TweenEnterName
    private UIPlayTween TweenEnterName;
    //Ui 提示名字
    private UILabel LabEnterName;
    /// <summary>
    /// Text of the rename dialog's confirm button, localized in UpdateUI.
    /// </summary>
    private UILabel LadBtnName;
    /// <summary>
    /// Prefilled with the current name each time the rename dialog opens; its value is saved only
    /// when it is not empty.
    /// </summary>
    private UIInput PlayerName;
    #endregion

    #region Tab Skill Equipment Artifact
    /// <summary>
    /// 当前Tab
    /// </summary>
    private int TabIndex = 0;
    //Tab Btn (Skill, Equipment, Artifact)
    private GameObject SkillList;
    private GameObject EquipList;
    private GameObject ArtifactList;
    /// <summary>
    /// Each tab sprite switches between an active name and the same name with a "2" suffix in
    /// ChoiseTab.
    /// </summary>
    private UISprite TabSkill;
    private UISprite TabEquip;
    private UISprite TabArtifact;
    #endregion

    #region Skill
    /// <summary>
    /// Seven rows: indices 0 to 5 upgrade skills, while index 6 opens the evolution dialog instead
    /// of upgrading.
    /// </summary>
    private SKillItemUI[] SkillItems;
    #endregion

    #region Equip
    /// <summary>
    /// Slots in the order weapon, chest, hat, shoe, taken from the first four children of
    /// Role/Equips.
    /// </summary>
    private EquipItem[] EquipItems;
    /// <summary>
    /// 仓库装备
    /// </summary>
    private List<InventoryItem> InventoryItems = new List<InventoryItem>();
    #endregion

    #region Artifact
    /// <summary>
    /// Stays null when EquipManager.ArtifactList was empty at construction, which is why ShowUI()
    /// tests it before looping.
    /// </summary>
    private ArtifactItem[] ArtifactItems;
    #endregion

    #region Constructors
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="ui">根节点</param>
    /// <param name="main">主界面</param>
    public PlayerUI(Transform ui, MainUI main)
    {
        PlayInfo = PlayerManager.PlayInfo;

        UI = ui;
        mGo = UI.gameObject;
        Main = main;
        Anim = UI.GetComponent<Animation>();

        #region Hero
        // Built before the skill rows because the seventh skill row receives this dialog and opens
        // it on click.
        EvoDialog = new EvolutionDialog(UI.Find("Evolute"));

        
        #region Lable
        LabName = UI.Find("Role/Name").GetComponent<UILabel>();
        LabDMG = UI.Find("Role/DMG").GetComponent<UILabel>();
        LabLv = UI.Find("Role/Lv").GetComponent<UILabel>();
        LabNextDMG = UI.Find("Role/Btn_LvUp/Param").GetComponent<UILabel>();
        LabLv1Gold = UI.Find("Role/Btn_LvUp/Cost").GetComponent<UILabel>();
        LabLv10Gold = UI.Find("Role/Btn_LvUp10/Cost").GetComponent<UILabel>();
        LabLv100Gold = UI.Find("Role/Btn_LvUp100/Cost").GetComponent<UILabel>();
        // Role/Evolute needs at least six children: the first five are crown icons and the sixth
        // is the count label used once evolution reaches six.
        Crowns = new GameObject[5];
        var hEvolute = UI.Find("Role/Evolute");
        for (int i = 0; i < Crowns.Length; i++)
        {
            Crowns[i] = hEvolute.GetChild(i).gameObject;
        }
        EvolutionCount = hEvolute.GetChild(5).GetComponent<UILabel>();
        #endregion

        
        #region Button
        BtnLv = UI.Find("Role/Btn_LvUp").GetComponent<UISprite>();
        BtnLvCollider = UI.Find("Role/Btn_LvUp").GetComponent<Collider>();
        BtnLv10 = UI.Find("Role/Btn_LvUp10").gameObject;
        BtnLv100 = UI.Find("Role/Btn_LvUp100").gameObject;
        // The x10 and x100 buttons start hidden; only LevelUp shows them, based on
        // PlayerManager.LevelUpCount, and ShowUI() hides them again when gold runs short.
        BtnLv10.SetActive(false);
        BtnLv100.SetActive(false);
        LvUpFx = UI.Find("Role/LvUpFx").GetComponent<ParticleSystem>();
        #endregion

        #region Call Back
        Main.RoleToNGUI(UI.Find("Role/LiYa").gameObject);
        // Each level-up button passes the number of levels to buy; whether the purchase succeeds
        // is decided by PlayerManager.LevelUp.
        UIController.RegisteredCallBack(BtnLv.transform, () =>
        {
            LevelUp(1);
        });
        UIController.RegisteredCallBack(BtnLv10.transform, () =>
        {
            LevelUp(10);
        });
        UIController.RegisteredCallBack(BtnLv100.transform, () =>
        {
            LevelUp(100);
        });
        #endregion

        #endregion

        #region Tab Skill Equipment Artifact
        // Closing plays the close sound, runs the reverse open animation through ShowUI(false) and
        // returns to the home screen through MainUI.
        UIEventListener.Get(UI.Find("ListPanel/Btn_Close").gameObject).onClick = (sender) =>
        {
            AudioManager.Play(AudioList.UI_Close);
            ShowUI(false);
            Main.ShowHome();
        };
        //Skill list
        SkillList = UI.Find("ListPanel/SkillList").gameObject;
        //Equip list 
        EquipList = UI.Find("ListPanel/EquipList").gameObject;
        //Artifact list 
        ArtifactList = UI.Find("ListPanel/ArtifactList").gameObject;
        //Tab Skill
        TabSkill = UI.Find("ListPanel/Tab_Skill").GetComponent<UISprite>();
        //Tab Equipment
        TabEquip = UI.Find("ListPanel/Tab_Equipment").GetComponent<UISprite>();
        // The notice badges are children of their tabs and are switched from user.NewEquip and
        // user.NewArtifact in ShowUI().
        NewEquip = TabEquip.transform.Find("Notice").gameObject;
        //Tab Artifact
        TabArtifact = UI.Find("ListPanel/Tab_Artifact").GetComponent<UISprite>();
        NewArtifact = TabArtifact.transform.Find("Notice").gameObject;

        #region CallBack
        // Tab indices 0, 1 and 2 must match the list checks in ChoiseTab.
        UIEventListener.Get(TabSkill.gameObject).onClick = (s) =>
        {
            ChoiseTab(0);
        };
        UIEventListener.Get(TabEquip.gameObject).onClick = (s) =>
        {
            ChoiseTab(1);
        };
        UIEventListener.Get(TabArtifact.gameObject).onClick = (s) =>
        {
            ChoiseTab(2);
        };
        #endregion

        #endregion

        #region Skill
        var skills = PlayInfo.Skills;
        // PlayInfo.Skills needs at least six entries. Rows 0 to 5 take skills[0] to skills[5] and
        // row 6 takes the last entry, so with seven entries row 6 gets skills[6], and with six
        // entries rows 5 and 6 share skills[5].
        this.SkillItems = new SKillItemUI[7];
        var skillCenter = UI.Find("ListPanel/SkillList/ScrollView/Center");
        for (int i = 0; i < 6; i++)
        {
            SkillItems[i] = new SKillItemUI(skillCenter, i, skills[i]);
        }
        SkillItems[6] = new SKillItemUI(skillCenter, 6, skills[skills.Count - 1], EvoDialog);
        #endregion

        #region Equip
        var equList = UI.Find("Role/Equips");
        EquipItems = new EquipItem[4]; // (武器, 衣服, 帽子, 鞋子)
        for (int i = 0; i < EquipItems.Length; i++)
        {
            EquipItems[i] = new EquipItem(equList.GetChild(i), Main);
        }
        #endregion

        #region Artifact
        var artifactCenter = UI.Find("ListPanel/ArtifactList/ScrollView/Center");
        var artifactList = EquipManager.ArtifactList;
        // With an empty artifact list no rows are created and ArtifactItems remains null.
        if (artifactList.Count > 0)
        {
            this.ArtifactItems = new ArtifactItem[artifactList.Count];
            for (int i = 0; i < this.ArtifactItems.Length; i++)
            {
                // The panel's damage label is handed to every row so an artifact upgrade can
                // rewrite the displayed damage directly.
                ArtifactItems[i] = new ArtifactItem(artifactCenter, i, Main, artifactList[i], LabDMG);
            }
        }
        #endregion

        #region PlayName
        TweenEnterName = UI.Find("Role/EnterName").GetComponent<UIPlayTween>();
        LabEnterName = UI.Find("Role/EnterName/Name").GetComponent<UILabel>();
        LadBtnName = UI.Find("Role/EnterName/Btn_Yes/Text").GetComponent<UILabel>();
        PlayerName = UI.Find("Role/EnterName/PlayerName").GetComponent<UIInput>();

        #region CallBack
        // The rename button opens the dialog, a click on the mask cancels it, and the yes button
        // confirms.
        UIEventListener.Get(UI.Find("Role/Btn_ChangeName").gameObject).onClick = (sender) =>
        {
            ShowChangeName();
        };
        UIEventListener.Get(UI.Find("Role/EnterName/Mask").gameObject).onClick = (sender) =>
        {
            CancelName();
        };
        UIEventListener.Get(UI.Find("Role/EnterName/Btn_Yes").gameObject).onClick = (sender) =>
        {
            ChangeName();
        };
        #endregion

        #endregion

        // Storage is filled first and UpdateUI runs second; UpdateUI sets LvUpGold, which ShowUI()
        // compares with gold.
        UpdateEquipList();

        UpdateUI();
        // Re-runs UpdateUI whenever the localization event fires, so translated labels follow a
        // language change.
        Internation.InitEvent += UpdateUI;
    }
    #endregion

    /// <summary>
    /// Opens or closes the panel by playing the same clip forward or backward, and locks input
    /// briefly either way.
    /// </summary>
    public void ShowUI(bool isShow)
    {
        // A request arriving while a clip is still playing is dropped, not queued, so quick taps
        // cannot interleave opening and closing.
        if (Anim.isPlaying)
        {
            return;
        }
        if (isShow)
        {
            mGo.SetActive(true);
            // Rewinding to time 0 at speed 1 makes the clip always play the full opening from the
            // start.
            Anim["Show"].normalizedTime = 0;
            Anim["Show"].speed = 1;
            Anim.Play("Show");
            // Storage is rebuilt on every opening because the bag may have changed while the panel
            // was hidden.
            UpdateEquipList();
        }
        else
        {
            // Closing starts the clip at its end with speed -1 so it plays in reverse; this method
            // itself does not deactivate mGo.
            Anim["Show"].normalizedTime = 1;
            Anim["Show"].speed = -1;
            Anim.Play("Show");

            // After closing, the hero-unlock guide starts once the first hero's level is above
            // zero and that guide has not been completed.
            if(!Data.UsersInfo.Guide_UnlockHero && Data.UsersInfo.HerosLv[0] > 0)
            {
                GuideManager.Instance.BeginGuide(Guide.GuideType.UnlockHero);
            }
        }

        // Input is locked for half a second in both directions.
        UILock.Lock(.5f);
    }

    /// <summary>
    /// Resizes the storage grid to whole rows of five, fills cells from EquipManager.EquipsBag,
    /// then redraws the four equipped slots and the damage label.
    /// </summary>
    public void UpdateEquipList()
    {
        //装备列表
        Transform Warehouse = UI.Find("ListPanel/EquipList/ScrollView/Center");
        List<Equip> EquipsBag = EquipManager.EquipsBag;
        // Rounds the bag count up to whole rows of five: 17 items give 3 full rows plus 1 partial,
        // so 4 rows; 23 items give 5 rows and 25 cells.
        int row = EquipsBag.Count / 5 + ((EquipsBag.Count % 5 == 0) ? 0 : 1);
        // At least four rows, 20 cells, are always shown, even for an empty bag.
        if (row < 4) row = 4;
        int sum = row * 5;
        //仓库物品不够多
        int invCount = InventoryItems.Count;
        if (invCount < sum)
        {
            // Each new cell gets the current count as its index, which InventoryItem turns into
            // its grid position, so cells are appended in reading order.
            while (invCount < sum)
            {
                InventoryItems.Add(new InventoryItem(Warehouse, invCount, Main));
                invCount++;
            }
        }
        else if (invCount > sum)//仓库物品过多
        {
            // The post-decrement runs once per surplus cell: with 25 cells and sum 20 the test
            // sees 25 to 21, five passes, each hiding and removing the first surplus element at
            // index sum.
            while (invCount-- > sum)
            {
                InventoryItems[sum].mGo.SetActive(false);
                InventoryItems.RemoveAt(sum);
            }
        }

        //设置仓库装备
        for (int i = 0; i < InventoryItems.Count; i++)
        {
            // Cells past the end of the bag receive null and show as empty.
            InventoryItems[i].ShowUI(i < EquipsBag.Count ? EquipsBag[i] : null);
        }


        //装备
        this.EquipItems[0].ShowUI(PlayInfo.Weapon);
        this.EquipItems[1].ShowUI(PlayInfo.Chest);
        this.EquipItems[2].ShowUI(PlayInfo.Hat);
        this.EquipItems[3].ShowUI(PlayInfo.Shoe);
        //伤害
        LabDMG.text = string.Format("DGM:{0}", GHTool.ShowDoubleInShortString(PlayInfo.Damage));
    }

    /// <summary>
    /// Refreshes button lock states and notice badges; it does nothing while the panel is inactive,
    /// so it must follow UpdateUI, which caches LvUpGold.
    /// </summary>
    public void ShowUI()
    {
        if (!mGo.activeSelf)
        {
            return;
        }
        Data.UserInfo user = Data.UsersInfo;
        //更新Lv按钮状态
        if (user.Gold >= LvUpGold)
        {
            // Gold covers the cached one-level cost, so the button becomes clickable.
            BtnLv.spriteName = "Btn_2";
            BtnLvCollider.enabled = true;
        }
        else
        {
            // When one level is unaffordable, the x10 and x100 buttons are hidden as well; they
            // are not shown again here, only by the next successful LevelUp.
            BtnLv.spriteName = "Btn_Lock";
            BtnLvCollider.enabled = false;
            BtnLv10.SetActive(false);
            BtnLv100.SetActive(false);
        }
        //技能
        for (int i = 0; i < SkillItems.Length; i++)
        {
            // Each skill row re-checks its unlock level and upgrade cost against current gold.
            SkillItems[i].ShowUI();
        }
        if (ArtifactItems != null)
        {
            for (int i = 0; i < ArtifactItems.Length; i++)
            {
                ArtifactItems[i].ShowUI();
            }
        }
        // Badges mirror the user flags that ChoiseTab clears when a tab is opened.
        NewEquip.SetActive(user.NewEquip);
        NewArtifact.SetActive(user.NewArtifact);
    }

    /// <summary>
    /// Rewrites every hero text from current data and caches the one-level cost; called at
    /// construction, after each level-up and on every language change.
    /// </summary>
    public void UpdateUI()
    {
        Data.UserInfo user = Data.UsersInfo;
        #region 更新英雄信息
        LabName.text = user.PlayerName;
        LabDMG.text = string.Format("DGM:{0}", GHTool.ShowDoubleInShortString(PlayInfo.Damage));
        // PlayerLevel is stored zero-based and shown one higher, so a stored 0 appears as "Lv.1".
        LabLv.text = string.Format("Lv.{0}", user.PlayerLevel + 1);
        LabNextDMG.text = string.Format("+{0} DMG", GHTool.ShowDoubleInShortString(PlayerManager.GetNextDMG(user.PlayerLevel)));
        // Cached for ShowUI(), which compares it with gold to lock or unlock the one-level button.
        LvUpGold = PlayerManager.GetLvUpGold(1);
        LabLv1Gold.text = GHTool.ShowDoubleInShortString(LvUpGold);
        // The x10 and x100 costs are computed only when each label's own active flag is set;
        // activeSelf ignores whether the parent button is hidden.
        if (LabLv10Gold.gameObject.activeSelf)
            LabLv10Gold.text = GHTool.ShowDoubleInShortString(PlayerManager.GetLvUpGold(10));
        if (LabLv100Gold.gameObject.activeSelf)
            LabLv100Gold.text = GHTool.ShowDoubleInShortString(PlayerManager.GetLvUpGold(100));
        #endregion
        #region 更新进化信息
        // Below six evolutions one crown shows per evolution, e.g. 3 lights crowns 0 to 2 and 5
        // lights all five; from six on only the first crown shows, beside an "x 6" style counter.
        if (user.EvolutionCount < 6)
        {
            for (int i = 0; i < Crowns.Length; i++)
            {
                Crowns[i].SetActive(i + 1 <= user.EvolutionCount);
            }
            EvolutionCount.gameObject.SetActive(false);
        }
        else
        {
            Crowns[0].SetActive(true);
            for (int i = 1; i < Crowns.Length; i++)
            {
                Crowns[i].SetActive(false);
            }
            EvolutionCount.gameObject.SetActive(true);
            EvolutionCount.text = string.Format("x {0}", user.EvolutionCount);
        }
        #endregion

        // Skill rows rebuild their level, cost and description text.
        for (int i = 0; i < SkillItems.Length; i++)
        {
            SkillItems[i].UpdateUI();
        }

        // Rename dialog texts are localized here so they follow the InitEvent subscription.
        LabEnterName.text = Internation.GetProperty("TxtEnterName");
        LadBtnName.text = Internation.GetProperty("TxtOk");
    }

    /// <summary>
    /// 选中Tab
    /// </summary>
    /// <param name="tab"></param>
    void ChoiseTab(int tab)
    {
        // Clicking the tab already selected does nothing, including no click sound; TabIndex
        // starts at 0, so the skill tab is treated as selected from the start.
        if (tab != TabIndex)
        {
            TabIndex = tab;
            AudioManager.Play(AudioList.UI_Clcik);
            // Exactly one of the three lists is active after a change.
            SkillList.SetActive(TabIndex == 0);
            EquipList.SetActive(TabIndex == 1);
            ArtifactList.SetActive(TabIndex == 2);

            // The selected tab uses its base sprite and the others use the "2" variant.
            TabSkill.spriteName = TabIndex == 0 ? "Tab_Skill" : "Tab_Skill2";
            TabEquip.spriteName = TabIndex == 1 ? "Tab_Equipment" : "Tab_Equipment2";
            TabArtifact.spriteName = TabIndex == 2 ? "Tab_Artifact" : "Tab_Artifact2";

            //每次进入清除新装备/法宝 通知
            if(EquipList.activeSelf)
            {
                // Opening a list clears its new-item flag in user data; the badge object itself
                // updates on the next ShowUI() call.
                Data.UsersInfo.NewEquip = false;
            }
            if(ArtifactList.activeSelf)
            {
                Data.UsersInfo.NewArtifact = false;
            }
        }
    }

    /// <summary>
    /// 升级
    /// </summary>
    void LevelUp(int level)
    {
        // PlayerManager.LevelUp decides whether the requested number of levels can be bought; on
        // failure nothing on the panel changes.
        if (PlayerManager.LevelUp(level))
        {
            // The multi-level buttons depend on LevelUpCount: 10 or more shows x10 and 20 or more
            // also shows x100, so a count of 15 shows x10 only.
            int count = PlayerManager.LevelUpCount();
            BtnLv10.SetActive(count >= 10);
            BtnLv100.SetActive(count >= 20);
            // Labels and the cached cost are refreshed before the static event is raised and the
            // effect plays.
            UpdateUI();
            //升级事件
            if(HeroLvUpEvent != null)
            {
                // The event is static, so one subscriber list is shared by every instance; it is
                // null when nothing has subscribed.
                HeroLvUpEvent();
            }

            LvUpFx.Play();
            AudioManager.Play(AudioList.UI_LevelUp);
        }
    }


    /// <summary>
    /// 修改名字
    /// </summary>
    void ShowChangeName()
    {
        // The input starts from the saved name, so text typed and then cancelled earlier is
        // discarded.
        PlayerName.value = Data.UsersInfo.PlayerName;
        UIController.Show(TweenEnterName);
    }

    /// <summary>
    /// 改名
    /// </summary>
    void ChangeName()
    {
        // An empty name is rejected: the dialog stays open and the enter-name prompt is shown
        // through DialogUI.
        if (PlayerName.value.Length > 0)
        {
            Data.UsersInfo.PlayerName = PlayerName.value;
            LabName.text = PlayerName.value;
            // MainUI is told to redraw its own copy of the name after the saved value changes.
            Main.UpdateName();
            UIController.Hide(TweenEnterName);
        }
        else
        {
            DialogUI.Instance.ShowMessage(Internation.GetProperty("TxtEnterName"),null);
        }
        // The click sound plays whether or not the name was accepted.
        AudioManager.Play(AudioList.UI_Clcik);
    }

    /// <summary>
    /// 取消Name
    /// </summary>
    void CancelName()
    {
        // Cancelling hides the dialog without saving; the input is reset the next time
        // ShowChangeName runs.
        UIController.Hide(TweenEnterName);
    }

    #region Skill
    /// <summary>
    /// One row of the skill list, instantiated from the SkillItem prefab; Info holds the SkillInfo
    /// for the current level and is replaced after each upgrade.
    /// </summary>
    class SKillItemUI
    {
        /// <summary>
        /// Vertical spacing between rows: row i sits at y = i * -125, so row 3 is at -375.
        /// </summary>
        const int Offset = -125;
        /// <summary>
        /// 技能下标
        /// </summary>
        private int Index;
        /// <summary>
        /// 根节点
        /// </summary>
        private Transform UI;
        /// <summary>
        /// 等级
        /// </summary>
        private UILabel Lv;
        /// <summary>
        /// 升级按钮
        /// </summary>
        private GameObject BtnLvUp;
        /// <summary>
        /// 升级最大按钮
        /// </summary>
        private GameObject BtnMax;
        /// <summary>
        /// 升级按钮背景图
        /// </summary>
        private UISprite BtnSprite;
        private Collider BtnCollider;
        /// <summary>
        /// 解锁等级
        /// </summary>
        private UILabel UnlockLv;
        /// <summary>
        /// 参数
        /// </summary>
        private UILabel Param;
        /// <summary>
        /// 升级消耗
        /// </summary>
        private UILabel Cost;
        private double LvUpCost;
        /// <summary>
        /// 最大等级
        /// </summary>
        private UILabel Max;
        /// <summary>
        /// Skill 信息
        /// </summary>
        private SkillInfo Info;
        /// <summary>
        /// 技能名字
        /// </summary>
        private UILabel Name;
        /// <summary>
        /// 技能描述
        /// </summary>
        private UILabel Desc;
        /// <summary>
        /// 技能图标
        /// </summary>
        private UISprite Icon;
        /// <summary>
        /// 进化对话框
        /// </summary>
        private EvolutionDialog EvoDialog;
        /// <summary>
        /// 等级提升后的特效
        /// </summary>
        private ParticleSystem LvUpFx;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="ListView"></param>
        /// <param name="index"></param>
        public SKillItemUI(Transform ListView, int index, SkillInfo info, EvolutionDialog evo = null)
        {
            this.Index = index;
            this.Info = info;
            this.EvoDialog = evo;
            // Each row is a fresh prefab instance rather than a pooled object.
            var go = UnityEngine.Object.Instantiate(PrefabList.UI.SkillItem);
            UI = go.transform;
            UI.parent = ListView;
            UI.localScale = Vector3.one;
            UI.localPosition = new Vector3(0, Index * Offset, 0f);
            Icon = UI.Find("Icon").GetComponent<UISprite>();
            Lv = UI.Find("Icon/Lv").GetComponent<UILabel>();
            Name = UI.Find("Name").GetComponent<UILabel>();
            Desc = UI.Find("Desc").GetComponent<UILabel>();
            BtnLvUp = UI.Find("Btn_LvUp").gameObject;
            BtnSprite = BtnLvUp.GetComponent<UISprite>();
            BtnCollider = BtnLvUp.GetComponent<Collider>();
            BtnMax = UI.Find("Btn_Max").gameObject;
            Max = UI.Find("Btn_Max/Text").GetComponent<UILabel>();
            UnlockLv = UI.Find("Btn_LvUp/Lv").GetComponent<UILabel>();
            Param = UI.Find("Btn_LvUp/Param").GetComponent<UILabel>();
            Cost = UI.Find("Btn_LvUp/Cost").GetComponent<UILabel>();
            LvUpFx = UI.Find("LvUpFx").GetComponent<ParticleSystem>();
            //CallBack
            UIController.RegisteredCallBack(BtnLvUp.transform, SkillUp);
        }

        /// <summary>
        /// 初始化只显示物体
        /// </summary>
        public void ShowUI()
        {
            // Upgrading is allowed only when the displayed player level (stored level + 1) reaches
            // Info.Unlock and gold covers Info.UpgradeCost; a stored level of 9 with Unlock 10
            // passes the level check.
            var user = Data.UsersInfo;
            //设置升级按钮颜色及是否可用
            if (user.PlayerLevel + 1 >= Info.Unlock && user.Gold >= Info.UpgradeCost)
            {
                BtnSprite.spriteName = "Btn_2";
                BtnCollider.enabled = true;
            }
            else
            {
                BtnSprite.spriteName = "Btn_Lock";
                BtnCollider.enabled = false;
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void UpdateUI()
        {
            var user = Data.UsersInfo;
            // SkillLv holds one level per row index; 0 means the skill is still locked.
            var level = user.SkillLv[Index];
            // The skill is at its maximum when its level is the last index of Info.Skills; a null
            // Skills list is never treated as maximum.
            if (Info.Skills != null && level >= Info.Skills.Count - 1)
            {
                //等级已经最高
                BtnLvUp.SetActive(false);
                BtnMax.SetActive(true);
            }
            else
            {
                BtnLvUp.SetActive(true);
                BtnMax.SetActive(false);

                // A locked skill shows the localized "Unlock" text instead of a next-level
                // preview.
                if (level == 0)
                {
                    Param.text = Internation.GetProperty("Unlock");
                }
                else
                {
                    // The preview reads the entry one above the current level; the max check above
                    // keeps level + 1 inside the list.
                    var nextLevelInfo = Info.Skills[level + 1];
                    Lv.gameObject.SetActive(true);
                    // The localization key is built from the "SkillParam-" prefix plus the skill's
                    // sprite name, so each skill needs its own key.
                    Param.text = string.Format(Internation.GetProperty("SkillParam-" + Info.SpriteName), nextLevelInfo.Param);
                }
            }
            // The icon is replaced only once the skill is unlocked, so level 0 keeps the prefab's
            // icon.
            if (level > 0)
            {
                Icon.spriteName = Info.SpriteName;
            }
            Lv.text = string.Format("Lv.{0}", level);
            UnlockLv.text = string.Format("Lv.{0}", Info.Unlock);
            Cost.text = GHTool.ShowDoubleInShortString(Info.UpgradeCost);
            Name.text = Internation.GetProperty("SkillName-" + Info.SpriteName);

            string desc = string.Empty;
            // Skills with a positive duration use a template that takes the duration as a second
            // argument.
            if (Info.During > 0)
            {
                desc = string.Format(Internation.GetProperty("SkillDesc-" + Info.SpriteName), Info.Param, Info.During);
            }
            else
            {
                desc = string.Format(Internation.GetProperty("SkillDesc-" + Info.SpriteName), Info.Param);
            }

            Desc.text = desc;
            Max.text = Internation.GetProperty("TxtMaxLv");
        }

        /// <summary>
        /// 技能升级
        /// </summary>
        void SkillUp()
        {
            // Row 6 is the evolution entry: its button opens the evolution dialog and never
            // upgrades.
            if (Index == 6)
            {
                EvoDialog.ShowUI(true);
            }
            else if (PlayerManager.SkillUp(Index, Info))
            {
                // After a successful upgrade, Info is replaced by the new level's entry from the
                // current Info.Skills, so the cost, parameter and unlock read later come from that
                // entry.
                int level = Data.UsersInfo.SkillLv[Index];
                Info = Info.Skills[level];
                UpdateUI();
                LvUpFx.Play();
                AudioManager.Play(AudioList.UI_LevelUp);
            }
        }
    }
    #endregion

    #region Equip
    /// <summary>
    /// One storage cell, taken from the object pool and placed on a five-column grid by its index.
    /// </summary>
    class InventoryItem
    {
        /// <summary>
        /// With five columns, index 7 gives row 1, column 2, so the cell sits at (-230 + 2*115,
        /// -120) = (0, -120).
        /// </summary>
        const int StartX = -230,
                  OffsetX = 115,
                  OffsetY = -120;
        /// <summary>
        /// 根节点
        /// </summary>
        private Transform UI;
        /// <summary>
        /// Public so UpdateEquipList can hide surplus cells when shrinking the grid.
        /// </summary>
        public GameObject mGo;
        /// <summary>
        /// 主界面
        /// </summary>
        private MainUI Main;
        private UISprite Icon;
        private UISprite Lv;
        private GameObject[] Stars;
        private Equip Equip;

        public InventoryItem(Transform ListView, int index, MainUI main)
        {
            Main = main;
            // A pooled object may arrive inactive, so it is activated before use.
            mGo = PoolManager.GetObject(GameObjectType.Equipment);
            mGo.SetActive(true);
            UI = mGo.transform;
            UI.parent = ListView;
            UI.localScale = Vector3.one;
            int row = index / 5;
            int column = index % 5;
            UI.localPosition = new Vector3(StartX + column * OffsetX, row * OffsetY, 0);
            Icon = UI.Find("Icon").GetComponent<UISprite>();
            Lv = UI.Find("Icon/Lv").GetComponent<UISprite>();
            Stars = new GameObject[5];
            var stars = UI.Find("Icon/Stars");
            for (int i = 0; i < Stars.Length; i++)
            {
                Stars[i] = stars.GetChild(i).gameObject;
            }

            UIEventListener.Get(mGo).onClick = ShowEquip;
        }

        public void ShowUI(Equip equ)
        {
            this.Equip = equ;
            if (this.Equip != null)
            {
                Icon.gameObject.SetActive(true);
                Icon.spriteName = equ.Icon;
                // The level badge sprite name is "ItemLv" followed by the equipment level.
                Lv.spriteName = "ItemLv" + equ.Lv;
                for (int i = 0; i < Stars.Length; i++)
                {
                    // Star i shows when Lv >= i, so level 0 lights one star, level 2 lights three,
                    // and level 4 or above lights all five.
                    Stars[i].SetActive(equ.Lv >= i);
                }
            }
            else
            {
                // An empty cell hides only the icon and its level and stars; the cell stays
                // clickable but ShowEquip ignores it.
                Icon.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 装备详细
        /// </summary>
        /// <param name="sender"></param>
        public void ShowEquip(GameObject sender)
        {
            if (this.Equip != null)
            {
                // The current player info is passed along with the clicked piece to MainUI.
                Main.ShowEquip(this.Equip, PlayerManager.PlayInfo);
            }
        }
    }
    /// <summary>
    /// One equipped slot; unlike storage cells it wraps an existing child of Role/Equips rather
    /// than a pooled object.
    /// </summary>
    class EquipItem
    {
        const int StartX = -230,
                  OffsetX = 115,
                  OffsetY = -120;
        /// <summary>
        /// 根节点
        /// </summary>
        private Transform UI;
        /// <summary>
        /// 主界面
        /// </summary>
        private MainUI Main;
        private UISprite Icon;
        private UISprite Lv;
        private GameObject[] Stars;
        private Equip Equip;

        public EquipItem(Transform ui, MainUI main)
        {
            UI = ui;
            Main = main;
            Icon = UI.Find("Icon").GetComponent<UISprite>();
            Lv = UI.Find("Icon/Lv").GetComponent<UISprite>();
            Stars = new GameObject[5];
            var stars = UI.Find("Icon/Stars");
            for (int i = 0; i < Stars.Length; i++)
            {
                Stars[i] = stars.GetChild(i).gameObject;
            }

            // Clicking an empty slot does nothing because ShowEquip tests for null.
            UIEventListener.Get(UI.gameObject).onClick = ShowEquip;
        }

        public void ShowUI(Equip equ)
        {
            this.Equip = equ;
            if (this.Equip != null)
            {
                Icon.gameObject.SetActive(true);
                Icon.spriteName = equ.Icon;
                Lv.spriteName = "ItemLv" + equ.Lv;
                for (int i = 0; i < Stars.Length; i++)
                {
                    // Same star rule as the storage cells: star i shows when Lv >= i.
                    Stars[i].SetActive(equ.Lv >= i);
                }
            }
            else 
            {
                Icon.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 装备详细
        /// </summary>
        /// <param name="sender"></param>
        public void ShowEquip(GameObject sender)
        {
            if (this.Equip != null)
            {
                Main.ShowEquip(this.Equip, PlayerManager.PlayInfo);
            }
        }
    }
    #endregion
    
    #region Artifact
    /// <summary>
    /// One artifact row, taken from the pool; it shows the artifact's level, chip cost and up to
    /// three stat lines, and upgrades it with chips.
    /// </summary>
    class ArtifactItem
    {
        const int OffsetY = -125;
        /// <summary>
        /// Upper bound on the stat lines GetInfo writes.
        /// </summary>
        const int MaxLine = 3;
        /// <summary>
        /// 根节点
        /// </summary>
        private Transform UI;
        public GameObject mGo;
        /// <summary>
        /// 主界面
        /// </summary>
        private MainUI Main;
        private UILabel Lv;
        /// <summary>
        /// 升级按钮
        /// </summary>
        private UISprite BtnLvUp;
        private Collider BtnCollider;
        private Equip Equip;
        private UILabel Cost;
        private UILabel LvUpLab;
        private UILabel MaxLab;
        private UILabel DescLab;
        private UILabel LabDMG;

        /// <summary>
        /// 初始化
        /// </summary>
        public ArtifactItem(Transform ListView, int index, MainUI main, Equip equ, UILabel dmg)
        {
            Main = main;
            Equip = equ;
            LabDMG = dmg;
            mGo = PoolManager.GetObject(GameObjectType.Artifact);
            mGo.SetActive(true);
            UI = mGo.transform;
            UI.parent = ListView;
            UI.localScale = Vector3.one;
            // Rows stack downward, 125 units apart, by index.
            UI.localPosition = new Vector3(0, index * OffsetY, 0);
            Lv = UI.Find("Icon/Lv").GetComponent<UILabel>();
            BtnLvUp = UI.Find("Btn_LvUp").GetComponent<UISprite>();
            BtnCollider = UI.Find("Btn_LvUp").GetComponent<Collider>();
            // Icon and name are set once here because each row is bound to one artifact for its
            // whole life.
            UI.Find("Icon").GetComponent<UISprite>().spriteName = equ.Icon;
            UI.Find("Name").GetComponent<UILabel>().text = Internation.GetProperty(equ.Name);
            DescLab = UI.Find("Desc").GetComponent<UILabel>();
            Cost = UI.Find("Btn_LvUp/Cost").GetComponent<UILabel>();
            LvUpLab = UI.Find("Btn_LvUp/Text").GetComponent<UILabel>();
            MaxLab = UI.Find("Btn_Max/Text").GetComponent<UILabel>();
            #region Callback
            // Update fills cost, description, level and buttons right away; the lock state of the
            // upgrade button waits for ShowUI().
            Update();
            UIController.RegisteredCallBack(UI.Find("Btn_LvUp"), LevelUp);
            UIEventListener.Get(UI.Find("Icon").gameObject).onClick = ShowEquip;
            // The upgrade and max button texts are filled when the localization event fires.
            Internation.InitEvent += InitLanguage;
            #endregion
        }

        void InitLanguage()
        {
            LvUpLab.text = Internation.GetProperty("TxtLvUp");
            MaxLab.text = Internation.GetProperty("TxtMaxLv");
        }

        /// <summary>
        /// 更新
        /// </summary>
        void Update()
        {
            // Cost shows the ChipCost of the artifact's current level.
            Cost.text = Equip.Level.ChipCost.ToString();
            DescLab.text = GetInfo();
            // Equip.Lv is zero-based, so it is shown one higher.
            Lv.text = string.Format("Lv.{0}", Equip.Lv + 1);
            // Rewrites the panel's shared damage label, so it follows each artifact change.
            LabDMG.text = string.Format("DGM:{0}", GHTool.ShowDoubleInShortString(PlayerManager.PlayInfo.Damage));
            // The upgrade button shows while another level exists: with 5 levels, Lv 3 gives 4 < 5
            // and may upgrade, while Lv 4 shows the max button.
            if (Equip.Lv + 1 < Equip.Levels.Count)
            {
                UI.Find("Btn_LvUp").gameObject.SetActive(true);
                UI.Find("Btn_Max").gameObject.SetActive(false);
            }
            else
            {
                UI.Find("Btn_LvUp").gameObject.SetActive(false);
                UI.Find("Btn_Max").gameObject.SetActive(true);
            }
        }

        public void ShowUI()
        {
            var user = Data.UsersInfo;
            // Chips, not gold, pay for artifact levels.
            if (user.Chip >= Equip.Level.ChipCost)
            {
                BtnLvUp.spriteName = "Btn_2";
                BtnCollider.enabled = true;
            }
            else
            {
                BtnLvUp.spriteName = "Btn_Lock";
                BtnCollider.enabled = false;
            }
            Update();
        }

        /// <summary>
        /// 装备详细
        /// </summary>
        /// <param name="sender"></param>
        public void ShowEquip(GameObject sender)
        {
            // Unlike the equipment cells, no player info is passed with the artifact.
            Main.ShowEquip(this.Equip);
        }

        /// <summary>
        /// 升级
        /// </summary>
        void LevelUp()
        {
            // Equip.LevelUp decides success; GlobalState.UpdateState runs before Update rereads
            // cost, description and damage.
            if (Equip.LevelUp())
            {
                GlobalState.UpdateState();
                Update();
                AudioManager.Play(AudioList.UI_EquipLvUp);
            }
        }

        /// <summary>
        /// 获取技能信息
        /// </summary>
        string GetInfo()
        {
            var level = Equip.Level;
            var des = new StringBuilder();
            int line = 0;
            // Stats are checked in a fixed order and only positive ones are written, stopping
            // after three lines; if DMG, Crit, Gold and Soul are all positive, Soul is dropped.
            if (level.Damge > 0 && line < MaxLine)
            {
                des.AppendLine(AddParam(ref line, "DMG", GHTool.ShowDoubleInShortString(level.Damge)));
            }
            if (level.DamageIncrease > 0 && line < MaxLine)
            {
                // The "p1" format shows a fraction as a percentage with one decimal, so 0.125 is
                // shown as 12.5 percent.
                des.AppendLine(AddParam(ref line, "DPS", level.DamageIncrease.ToString("p1")));
            }
            if (level.Crit > 0 && line < MaxLine)
            {
                des.AppendLine(AddParam(ref line, "Crit", level.Crit.ToString("p1")));
            }
            if (level.CritDamage > 0 && line < MaxLine)
            {
                des.AppendLine(AddParam(ref line, "CritDamage", level.CritDamage.ToString("p1")));
            }
            if (level.TeamDMG > 0 && line < MaxLine)
            {
                des.AppendLine(AddParam(ref line, "HeroDPS", level.TeamDMG.ToString("p1")));
            }
            if (level.TeamSpeed > 0 && line < MaxLine)
            {
                des.AppendLine(AddParam(ref line, "HeroSpeed", level.TeamSpeed.ToString("p1")));
            }
            if (level.GoldIncrease > 0 && line < MaxLine)
            {
                des.AppendLine(AddParam(ref line, "Gold", level.GoldIncrease.ToString("p1")));
            }
            if (level.ChipIncrease > 0 && line < MaxLine)
            {
                des.AppendLine(AddParam(ref line, "Chip", level.ChipIncrease.ToString("p1")));
            }
            if (level.SoulIncrease > 0 && line < MaxLine)
            {
                des.AppendLine(AddParam(ref line, "Soul", level.SoulIncrease.ToString("p1")));
            }
            if (level.SkillCD > 0 && line < MaxLine)
            {
                // Cooldown uses AddParam2, which prints a minus sign, so the value reads as a
                // reduction.
                des.AppendLine(AddParam2(ref line, "SkillCD", level.SkillCD.ToString("p1")));
            }
            if (level.SkillDuring > 0 && line < MaxLine)
            {
                des.AppendLine(AddParam(ref line, "SkillDuring", level.SkillDuring.ToString("p1")));
            }
            if (level.BossDMG > 0 && line < MaxLine)
            {
                des.AppendLine(AddParam(ref line, "BossDMG", level.BossDMG.ToString("p1")));
            }
            // Drops the last character left by the final AppendLine.
            des = des.Remove(des.Length - 1, 1);
            return des.ToString();
        }

        string AddParam(ref int count, string name, string param)
        {
            // The count is passed by reference so the MaxLine check in GetInfo sees each added
            // line.
            count += 1;
            return string.Format("{0} +{1}", Internation.GetProperty(name), param);
        }

        string AddParam2(ref int count, string name, string param)
        {
            count += 1;
            return string.Format("{0} -{1}", Internation.GetProperty(name), param);
        }
    }
    #endregion

    #region Evolution
    /// <summary>
    /// Confirmation dialog for evolving; it shows the next evolution's rewards and, on
    /// confirmation, evolves and reloads the menu scene.
    /// </summary>
    class EvolutionDialog
    {
        /// <summary>
        /// 根节点
        /// </summary>
        private Transform UI;
        private GameObject mGo;
        private Animation Anim;
        private Evolution Evo;

        public EvolutionDialog(Transform ui)
        {
            UI = ui;
            mGo = UI.gameObject;
            Anim = UI.GetComponent<Animation>();
            // The next evolution's data is read once here; its chip, diamond and damage values are
            // not re-read later.
            Evo = EvolutionManager.EvolutionNext;

            // Chip 和 Diamond
            UI.Find("Panel/Chip/Value").GetComponent<UILabel>().text = "+" + Evo.Chip;
            UI.Find("Panel/Diamond/Value").GetComponent<UILabel>().text = "+" + Evo.Diamond;

            #region Call Back
            UIEventListener.Get(UI.Find("Panel/BtnYes").gameObject).onClick = Evolute;
            UIEventListener.Get(UI.Find("Panel/BtnNo").gameObject).onClick = (sender) =>
            {
                ShowUI(false);
            };
            #endregion

            Internation.InitEvent += InitLanguage;
            // Runs immediately so the dialog has text before any language event, and again on each
            // language change.
            InitLanguage();
        }

        void InitLanguage()
        {
            UI.Find("Panel/Title").GetComponent<UILabel>().text = Internation.GetProperty("TitleEvo");
            // The translation stores the two-character sequence backslash-n, which is replaced
            // with real line breaks.
            UI.Find("Panel/Desc").GetComponent<UILabel>().text = Internation.GetProperty("EvoDesc").Replace(@"\n","\n");
            UI.Find("Panel/Player").GetComponent<UILabel>().text = string.Format(Internation.GetProperty("EvoPlayer"), Evo.PlayerDMG);
            UI.Find("Panel/Hero").GetComponent<UILabel>().text = string.Format(Internation.GetProperty("EvoHero"), Evo.HeroDMG);
            UI.Find("Panel/Get").GetComponent<UILabel>().text = Internation.GetProperty("TxtGet");
        }

        public void ShowUI(bool isShow)
        {
            // Same guard as the panel: requests made while the clip plays are dropped.
            if (Anim.isPlaying)
            {
                return;
            }
            if (isShow)
            {
                mGo.SetActive(true);
                Anim["Show"].normalizedTime = 0;
                Anim["Show"].speed = 1;
                Anim.Play("Show");
                AudioManager.Play(AudioList.UI_ShowWin);
            }
            else
            {
                Anim["Show"].normalizedTime = 1;
                Anim["Show"].speed = -1;
                Anim.Play("Show");
                AudioManager.Play(AudioList.UI_Close);
            }
            UILock.Lock(.5f);
        }

        /// <summary>
        /// 进化
        /// </summary>
        void Evolute(GameObject sender)
        {
            // The evolution runs first, then the "Menu" scene loads, which discards this scene's
            // UI along with this dialog.
            EvolutionManager.Evolute();
            //重新开始
            SceneManager.LoadScene("Menu");
        }
    }
    #endregion
}
