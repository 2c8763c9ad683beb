/*
 * Builds and runs a hero screen: a grid of hero tiles, plus a detail panel for the chosen hero
 * with level-up buttons, a skill list and an equipment inventory. The constructor creates one
 * HeroItem per HeroManager.HeroDataList entry and wires the click handlers. Clicking an unlocked
 * tile plays the panel's "Show2" clip and passes the tile's data to HeroRoleUI, which rebuilds the
 * model, the skill rows and the inventory grid. Hero data, hero info and Data.UsersInfo.HerosLv
 * are all read with the same index, so the three lists must stay aligned. Tile states are
 * refreshed on every animated ShowUI call and whenever Internation.InitEvent fires.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using System;

/// <summary>
/// Every child path below is looked up under the screen's root Transform. Transform.Find returns
/// null for a missing path, so the next member access on that result throws.
/// </summary>
public class HeroUI
{
    /// <summary>
    /// The clip used for the detail panel: ChoiseHero plays it forward and ListPanel/Btn_Close
    /// plays it in reverse. The hero list uses the default "Show" clip instead.
    /// </summary>
    private const string ShowAnim = "Show2";

    private Transform UI;

    private GameObject mGo;

    private MainUI Main;

    private Animation Anim;

    private HeroItem[] HeroItems;

    private HeroRoleUI HeroRole;

    /// <summary>
    /// Starts at 0, so ChoiseTab(0) does nothing until the equipment tab has been chosen once. The
    /// initial visibility of the two lists therefore comes from the scene, not from this code.
    /// </summary>
    private int TabIndex;

    private GameObject SkillList;

    private GameObject EquipList;

    private UISprite TabSkill;

    private UISprite TabEquip;

    public HeroUI(Transform ui, MainUI main)
    {
        this.UI = ui;
        this.mGo = this.UI.gameObject;
        this.Main = main;
        this.Anim = this.UI.GetComponent<Animation>();

        List<HeroData> datas = HeroManager.HeroDataList;
        this.HeroItems = new HeroItem[datas.Count];
        Transform listView = this.UI.Find("HeroList/ListPanel");
        for (int i = 0; i < this.HeroItems.Length; i++)
        {
            this.HeroItems[i] = new HeroItem(listView, i, datas[i]);
            // A per-iteration copy is needed because a C# for-loop variable is shared by all
            // iterations. Capturing i directly would make every tile call ChoiseHero with
            // HeroItems.Length.
            int index = i;
            UIEventListener.Get(this.HeroItems[index].mGo).onClick = delegate(GameObject sender)
            {
                this.ChoiseHero(index);
            };
        }

        // The role panel gets the same root and finds its own "Role" and "ListPanel" children
        // under it.
        this.HeroRole = new HeroRoleUI(this.UI, this.Main);

        this.SkillList = this.UI.Find("ListPanel/SkillList").gameObject;
        this.EquipList = this.UI.Find("ListPanel/EquipList").gameObject;
        this.TabSkill = this.UI.Find("ListPanel/Tab_Skill").GetComponent<UISprite>();
        this.TabEquip = this.UI.Find("ListPanel/Tab_Equipment").GetComponent<UISprite>();

        UIEventListener.Get(this.TabSkill.gameObject).onClick = delegate(GameObject sender)
        {
            this.ChoiseTab(0);
        };
        UIEventListener.Get(this.TabEquip.gameObject).onClick = delegate(GameObject sender)
        {
            this.ChoiseTab(1);
        };

        // Closes the whole screen by reversing the default "Show" clip, then returns to the home
        // view.
        UIEventListener.Get(this.UI.Find("HeroList/Btn_Close").gameObject).onClick = delegate(GameObject sender)
        {
            AudioManager.Play(AudioList.UI_Close, 1);
            this.ShowUI(false);
            this.Main.ShowHome();
        };
        // Closes only the detail panel by reversing "Show2"; the hero list stays open.
        UIEventListener.Get(this.UI.Find("ListPanel/Btn_Close").gameObject).onClick = delegate(GameObject sender)
        {
            AudioManager.Play(AudioList.UI_Close, 1);
            this.ShowUI(false, ShowAnim);
        };

        Internation.InitEvent += this.UpdateUI;
    }

    /// <summary>
    /// Gives each tile a state, walking the list in order. Tiles with level above 0 get state 3
    /// until the first hero with level 0, which gets state 2; every tile after that gets state 1.
    /// Example: levels {5, 3, 0, 7} give 3, 3, 2, 1.
    /// </summary>
    private void UpdateUI()
    {
        // HerosLv must have at least as many entries as there are tiles, or lvs[i] throws.
        int[] lvs = Data.UsersInfo.HerosLv;
        bool allUnlocked = true;
        for (int i = 0; i < this.HeroItems.Length; i++)
        {
            HeroItem item = this.HeroItems[i];
            int lv = lvs[i];
            if (!allUnlocked)
            {
                item.ShowUI(1);
            } else
            {
                if (allUnlocked && lv == 0)
                {
                    allUnlocked = false;
                    item.ShowUI(2);
                } else
                {
                    item.ShowUI(3);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the tiles first, then plays animName forward to show or backward to hide. If any
    /// clip is still playing it returns after the refresh, so a second open or close during an
    /// animation is dropped. The hide branch does not deactivate mGo itself.
    /// </summary>
    public void ShowUI(bool isShow, string animName = "Show")
    {
        UpdateUI();

        if (this.Anim.isPlaying) return;

        if (isShow)
        {
            this.mGo.SetActive(true);
            // Time 0 with speed 1 restarts the clip from its first frame, playing forward.
            this.Anim[animName].normalizedTime = 0;
            this.Anim[animName].speed = 1;
            this.Anim.Play(animName);
        }
        else
        {
            // Time 1 with speed -1 plays the clip from its last frame back to the first.
            this.Anim[animName].normalizedTime = 1;
            this.Anim[animName].speed = -1;
            this.Anim.Play(animName);
        }
        UILock.Lock(0.5f);
    }

    /// <summary>
    /// This overload does not touch the roster. It only re-checks whether the current hero's
    /// level-up is affordable.
    /// </summary>
    public void ShowUI()
    {
        this.HeroRole.ShowUI();
    }

    /// <summary>
    /// Tab 0 is skills and tab 1 is equipment. Clicking the tab that is already selected returns
    /// with no sound or change.
    /// </summary>
    private void ChoiseTab(int tab)
    {
        if (tab != this.TabIndex)
        {
            this.TabIndex = tab;
            AudioManager.Play(AudioList.UI_Clcik, 1);
            this.SkillList.SetActive(this.TabIndex == 0);
            this.EquipList.SetActive(this.TabIndex == 1);
            // The selected tab uses the base sprite name and the other tab uses the name with a
            // "2" suffix.
            this.TabSkill.spriteName = this.TabIndex == 0 ? "Tab_Skill" : "Tab_Skill2";
            this.TabEquip.spriteName = this.TabIndex == 1 ? "Tab_Equipment" : "Tab_Equipment2";
        }
    }

    /// <summary>
    /// Heroes with level 0 ignore clicks. Otherwise the panel animation starts first, and then the
    /// role panel is filled with the tile's data and info.
    /// </summary>
    private void ChoiseHero(int index)
    {
        if (Data.UsersInfo.HerosLv[index] > 0)
        {
            this.ShowUI(true, ShowAnim);
            HeroItem item = this.HeroItems[index];
            this.HeroRole.ShowUI(index, item.Hero, item.Info);
            AudioManager.Play(AudioList.UI_ShowWin, 1);
        }
    }

    /// <summary>
    /// Rebuilds the inventory grid and the four equipped slots for the hero currently shown.
    /// </summary>
    public void UpdateEquipList()
    {
        this.HeroRole.UpdateEquipList();
    }

    /// <summary>
    /// One roster tile. Tiles are laid out five per row, and each keeps the HeroData and HeroInfo
    /// that ChoiseHero passes on.
    /// </summary>
    private class HeroItem
    {
        /// <summary>
        /// Grid origin and spacing. Example: index 7 is row 1, column 2, which places it at x =
        /// -230 + 2*115 = 0 and y = 175 - 120 = 55.
        /// </summary>
        private const int StartX = -230;
        private const int StartY = 175;
        private const int OffsetX = 115;
        private const float OffsetY = 120;

        public GameObject mGo;
        private Transform UI;

        private int Index;
        public HeroData Hero;
        public HeroInfo Info;

        private GameObject Icon;
        private GameObject LockObj;
        private GameObject DPSObj;
        private UILabel DPS;
        private UILabel Lock;
        private UISprite[] EquipPoints;

        public HeroItem(Transform ListView, int i, HeroData hero)
        {
            this.Index = i;
            this.Hero = hero;
            // Takes the HeroInfo at the same index as the HeroData, so both lists must share order
            // and length.
            this.Info = HeroManager.HeroInfoList[this.Index];

            int rowNum = this.Index / 5;
            int colNum = this.Index % 5;
            this.mGo = GameObject.Instantiate(PrefabList.UI.HeroItem);
            this.mGo.name = "HeroItem" + (this.Index + 1);
            this.UI = this.mGo.transform;
            this.UI.parent = ListView;
            this.UI.localScale = Vector3.one;
            this.UI.localPosition = new Vector3(StartX + colNum * OffsetX, StartY - rowNum * OffsetY, 0);

            this.Icon = this.UI.Find("Icon").gameObject;
            // The sprite name uses the enum name of the hero ID. An ID with no PrefabKey.Hero
            // member formats as its number.
            this.Icon.GetComponent<UISprite>().spriteName = string.Format("Hero_{0}", (PrefabKey.Hero)this.Hero.ID);
            this.LockObj = this.UI.Find("Icon/Lock").gameObject;
            this.Lock = this.UI.Find("Icon/Lock/Unlock").GetComponent<UILabel>();
            this.UI.Find("Icon/Lock/Lv").GetComponent<UILabel>().text = string.Format("Lv.{0}", this.Hero.LockLv);
            this.DPSObj = this.UI.Find("Icon/DPS").gameObject;
            this.DPS = this.UI.Find("Icon/DPS/Value").GetComponent<UILabel>();
            Transform Points = this.UI.Find("Icon/Points");
            // Expects at least four children under Icon/Points and takes the first four in child
            // order.
            this.EquipPoints = new UISprite[4];
            for (int p = 0; p < this.EquipPoints.Length; p++)
            {
                this.EquipPoints[p] = Points.GetChild(p).GetComponent<UISprite>();
            }
        }

        /// <summary>
        /// State 1 hides the icon, state 2 shows the lock badge, and state 3 shows DPS and
        /// equipment points. Any other value changes nothing.
        /// </summary>
        public void ShowUI(int state)
        {
            switch (state)
            {
                case 1:
                    this.Icon.SetActive(false);
                    break;
                case 2:
                    this.Icon.SetActive(true);
                    this.LockObj.SetActive(true);
                    this.Lock.text = Internation.GetProperty("Unlock");
                    this.DPSObj.SetActive(false);
                    break;
                case 3:
                    this.Icon.SetActive(true);
                    this.LockObj.SetActive(false);
                    this.DPSObj.SetActive(true);
                    this.DPS.text = GHTool.ShowDoubleInShortString(this.Info.GetDPS());
                    int equCount = this.Info.GetEquipCount();
                    for (int i = 0; i < this.EquipPoints.Length; i++)
                    {
                        // Lights the first equCount points. Example: equCount 2 makes points 0 and
                        // 1 "HeroEP2" and points 2 and 3 "HeroEP".
                        this.EquipPoints[i].spriteName = equCount > i ? "HeroEP2" : "HeroEP";
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// The detail panel for one hero: model preview, level and damage labels, level-up buttons,
    /// skill rows, inventory grid and four equipped slots.
    /// </summary>
    private class HeroRoleUI
    {
        /// <summary>
        /// Spine animation name that is played in a loop on track 0 of the preview model.
        /// </summary>
        private const string IDLE = "DaiJi";

        private int Index;
        private HeroData Hero;
        private HeroInfo Info;

        private MainUI Main;
        private Transform UI;
        private Transform RoleTran;
        private GameObject RoleObj;
        private UILabel LabName;
        private UILabel LabDMG;
        private UILabel LabLv;
        private UILabel LabNextDMG;
        private UILabel LabLv1Gold;
        private UILabel LabLv10Gold;
        private UILabel LabLv100Gold;
        private GameObject HeroObj;

        private UISprite BtnLv;
        private Collider BtnLvCollider;
        private GameObject BtnLv10;
        private GameObject BtnLv100;
        private ParticleSystem LvUpFx;

        /// <summary>
        /// Cost of a single level, set in ShowUI(int, ...). ShowUI() compares it against the
        /// player's gold.
        /// </summary>
        private double LvUpGold;

        private Transform ListView;

        /// <summary>
        /// Grows or shrinks in UpdateEquipList to whole rows of five, with a minimum of four rows.
        /// </summary>
        private List<InventoryItem> InventoryItems = new List<InventoryItem>();

        private UIScrollBar SkillBar;
        private SkillItemUI[] SkillItems;

        private EquipItem[] EquipItems;

        public HeroRoleUI(Transform ui, MainUI main)
        {
            this.UI = ui;
            this.Main = main;

            this.RoleTran = this.UI.Find("Role");
            this.RoleObj = this.RoleTran.gameObject;
            this.LabName = this.UI.Find("Role/Name").GetComponent<UILabel>();
            this.LabDMG = this.UI.Find("Role/DMG").GetComponent<UILabel>();
            this.LabLv = this.UI.Find("Role/Lv").GetComponent<UILabel>();
            this.LabNextDMG = this.UI.Find("Role/Btn_LvUp/Param").GetComponent<UILabel>();
            this.LabLv1Gold = this.UI.Find("Role/Btn_LvUp/Cost").GetComponent<UILabel>();
            this.LabLv10Gold = this.UI.Find("Role/Btn_LvUp10/Cost").GetComponent<UILabel>();
            this.LabLv100Gold = this.UI.Find("Role/Btn_LvUp100/Cost").GetComponent<UILabel>();
            this.BtnLv = this.UI.Find("Role/Btn_LvUp").GetComponent<UISprite>();
            this.BtnLvCollider = this.UI.Find("Role/Btn_LvUp").GetComponent<Collider>();
            this.BtnLv10 = this.UI.Find("Role/Btn_LvUp10").gameObject;
            this.BtnLv100 = this.UI.Find("Role/Btn_LvUp100").gameObject;
            // The 10x and 100x buttons stay hidden until a level-up succeeds; LevelUp decides
            // whether to show them.
            this.BtnLv10.SetActive(false);
            this.BtnLv100.SetActive(false);
            this.LvUpFx = this.UI.Find("Role/LvUpFx").GetComponent<ParticleSystem>();

            this.ListView = this.UI.Find("ListPanel/SkillList/ScrollView/Center");
            this.SkillBar = this.UI.Find("ListPanel/SkillList/ScrollBar").GetComponent<UIScrollBar>();

            UIEventListener.Get(this.BtnLv.gameObject).onClick = delegate(GameObject sender)
            {
                this.LevelUp(1);
            };
            UIEventListener.Get(this.BtnLv10).onClick = delegate(GameObject sender)
            {
                this.LevelUp(10);
            };
            UIEventListener.Get(this.BtnLv100).onClick = delegate(GameObject sender)
            {
                this.LevelUp(100);
            };

            Transform equipTran = this.UI.Find("Role/Equips");
            // Slots 0 to 3 are children of Role/Equips, filled in UpdateEquipList as Weapon,
            // Chest, Hat and Shoe.
            this.EquipItems = new EquipItem[4];
            for (int i = 0; i < this.EquipItems.Length; i++)
            {
                this.EquipItems[i] = new EquipItem(equipTran.GetChild(i), this.Main);
            }
        }

        /// <summary>
        /// Null data or info keeps the previous values; LevelUp relies on this when it calls
        /// ShowUI(this.Index). lv is zero-based. Example: HerosLv 4 gives lv 3, shows "Lv.4" and
        /// asks GetNextDMG for level 3.
        /// </summary>
        public void ShowUI(int index, HeroData data = null, HeroInfo info = null)
        {
            this.Index = index;
            if (data != null)
            {
                this.Hero = data;
            }
            if (info != null)
            {
                this.Info = info;
            }
            int lv = Data.UsersInfo.HerosLv[this.Index] - 1;

            this.LabName.text = Internation.GetProperty(((PrefabKey.Hero)this.Hero.ID).ToString());
            this.LabLv.text = string.Format("Lv.{0}", lv + 1);
            this.LabNextDMG.text = string.Format("+{0} DMG", GHTool.ShowDoubleInShortString(HeroManager.GetNextDMG(index, lv)));
            this.LvUpGold = HeroManager.GetLvUpGold(this.Index, 1);
            this.LabLv1Gold.text = GHTool.ShowDoubleInShortString(this.LvUpGold);
            // Every refresh hides the 10x and 100x buttons. LevelUp shows them again after its own
            // call here.
            this.BtnLv10.SetActive(false);
            this.BtnLv100.SetActive(false);

            // The previous preview model is destroyed before a new one is taken from the pool, so
            // only one model sits under Role.
            if (this.HeroObj)
            {
                GameObject.DestroyImmediate(this.HeroObj);
            }
            this.HeroObj = PoolManager.GetObject(this.Hero.ID);
            // The HeroAI component is disabled on the preview copy. The copy is then moved to the
            // NGUI layer and scaled by 130 under Role before RoleToNGUI is called.
            this.HeroObj.GetComponent<HeroAI>().enabled = false;
            this.HeroObj.layer = Layer.NGUI;
            this.HeroObj.transform.parent = this.RoleTran;
            this.HeroObj.transform.localPosition = new Vector3(0, -40, -1);
            this.HeroObj.transform.localScale = new Vector3(130, 130, 130);
            SkeletonAnimation anim = this.HeroObj.GetComponent<SkeletonAnimation>();
            anim.loop = true;
            anim.state.SetAnimation(0, IDLE, true);
            this.Main.RoleToNGUI(this.HeroObj);

            // Old skill rows are only deactivated. New rows are taken from the pool for the
            // current hero's skill count.
            if (this.SkillItems != null)
            {
                for (int i = 0; i < this.SkillItems.Length; i++)
                {
                    this.SkillItems[i].mGo.SetActive(false);
                }
            }
            this.SkillItems = new SkillItemUI[this.Hero.Skills.Count];
            for (int i = 0; i < this.SkillItems.Length; i++)
            {
                this.SkillItems[i] = new SkillItemUI(this.ListView, i, this.Hero.Skills[i], this.Info);
            }
            this.SkillBar.value = 0;

            // Also updates the DPS label, because UpdateEquipList writes it.
            this.UpdateEquipList();
        }

        /// <summary>
        /// Does nothing while Role is inactive. It enables the single level-up button when gold is
        /// at least LvUpGold. Otherwise it shows the lock sprite, disables the collider and hides
        /// the 10x and 100x buttons.
        /// </summary>
        public void ShowUI()
        {
            if (!this.RoleObj.activeSelf) return;

            var userInfo = Data.UsersInfo;
            if (userInfo.Gold >= this.LvUpGold)
            {
                this.BtnLv.spriteName = "Btn_2";
                this.BtnLvCollider.enabled = true;
            } else
            {
                this.BtnLv.spriteName = "Btn_Lock";
                this.BtnLvCollider.enabled = false;
                this.BtnLv10.SetActive(false);
                this.BtnLv100.SetActive(false);
            }
        }

        /// <summary>
        /// Runs only when HeroManager.LevelUp reports success. ShowUI rebuilds the panel and hides
        /// the bulk buttons, which are then shown again from LevelUpCount: 10x at 10 or more, 100x
        /// at 20 or more. Example: a count of 15 shows only 10x.
        /// </summary>
        private void LevelUp(int level)
        {
            if (HeroManager.LevelUp(Index, level))
            {
                GlobalState.UpdateState();
                this.ShowUI(this.Index);
                int count = HeroManager.LevelUpCount(Index);
                this.BtnLv10.SetActive(count >= 10);
                this.BtnLv100.SetActive(count >= 20);
                // Cost labels are computed only for the buttons that are now visible.
                if (this.BtnLv10.activeSelf)
                {
                    this.LabLv10Gold.text = GHTool.ShowDoubleInShortString(HeroManager.GetLvUpGold(Index, 10));
                }
                if (this.BtnLv100.activeSelf)
                {
                    this.LabLv100Gold.text = GHTool.ShowDoubleInShortString(HeroManager.GetLvUpGold(Index, 100));
                }
                // Refreshes the rows that ShowUI just created, so skills crossing their LockLv
                // unlock in place.
                for (int i = 0; i < this.SkillItems.Length; i++)
                {
                    this.SkillItems[i].ShowUI();
                }
                this.LvUpFx.Play();

                AudioManager.Play(AudioList.UI_LevelUp, 1);
            }
        }

        /// <summary>
        /// Slot count is ceil(bag size / 5) rows, with at least 4 rows, times 5. Examples: 17 items
        /// give 20 slots, 23 give 25, and an empty bag gives 20. The list is then extended or
        /// trimmed to match, and each slot gets the bag item at its index or null.
        /// </summary>
        public void UpdateEquipList()
        {
            this.LabDMG.text = string.Format("DPS:{0}", GHTool.ShowDoubleInShortString(this.Info.GetDPS()));
            Transform equListView = this.UI.Find("ListPanel/EquipList/ScrollView/Center");
            List<Equip> datas = EquipManager.EquipsBag;
            int count = datas.Count / 5 + (datas.Count % 5 == 0 ? 0 : 1);
            if (count < 4) count = 4;
            count = count * 5;
            int num = this.InventoryItems.Count;
            if (num < count)
            {
                while (num < count)
                {
                    this.InventoryItems.Add(new InventoryItem(equListView, num++, this.Main));
                }
            }
            else if (num > count)
            {
                // Removes num - count entries, each time taking the one at index count. Example:
                // 30 slots down to 20 removes 10, deactivating each before removal.
                while (num-- > count)
                {
                    this.InventoryItems[count].mGo.SetActive(false);
                    this.InventoryItems.RemoveAt(count);
                }
            }
            for (int i = 0; i < this.InventoryItems.Count; i++)
            {
                this.InventoryItems[i].ShowUI(i < datas.Count ? datas[i] : null, this.Info);
            }

            this.EquipItems[0].ShowUI(this.Info.Weapon, this.Info);
            this.EquipItems[1].ShowUI(this.Info.Chest, this.Info);
            this.EquipItems[2].ShowUI(this.Info.Hat, this.Info);
            this.EquipItems[3].ShowUI(this.Info.Shoe, this.Info);
        }
    }

    /// <summary>
    /// One skill row, stacked vertically 125 units apart. Example: index 3 sits at y = -375.
    /// </summary>
    private class SkillItemUI
    {
        private const int OffsetY = -125;
        private const string HeroSkillDesc = "HeroSkillDesc";

        private HeroInfo Info;

        private int Index;
        public GameObject mGo;
        private Transform UI;
        private GameObject LockObj;
        private HeroSkill Skill;
        private GameObject LvObj;
        private UILabel Lv;
        private UISprite Border;

        public SkillItemUI(Transform ListView, int i, HeroSkill skill, HeroInfo info)
        {
            this.Index = i;
            this.Skill = skill;
            this.Info = info;

            this.mGo = PoolManager.GetObject((int)PrefabKey.UI.HeroSkillItem);
            this.UI = this.mGo.transform;
            this.UI.parent = ListView;
            this.UI.localScale = Vector3.one;
            this.UI.localPosition = new Vector3(0, this.Index * OffsetY, 0);

            this.LockObj = this.UI.Find("Icon/Lock").gameObject;
            this.LvObj = this.UI.Find("Icon/Lv").gameObject;
            this.Lv = this.UI.Find("Icon/Lv/Value").GetComponent<UILabel>();
            this.Border = this.UI.Find("Border").GetComponent<UISprite>();

            this.mGo.SetActive(true);
            // A null Desc is replaced on the shared HeroSkill object itself, not on a copy held by
            // this row.
            if (this.Skill.Desc == null)
                this.Skill.Desc = HeroSkillDesc;
            this.UI.Find("Icon").GetComponent<UISprite>().spriteName = this.Skill.SpriteName;
            this.UI.Find("Name").GetComponent<UILabel>().text = string.Format("{0} Lv.{1}", Internation.GetProperty(this.Skill.Name), skill.IconLv);
            this.UI.Find("Desc").GetComponent<UILabel>().text = this.GetDesc();

            this.ShowUI();
        }

        /// <summary>
        /// A skill is locked while the hero's level is below LockLv. Locked rows get a gray border
        /// and a badge showing the required level. Unlocked rows get a white border and show the
        /// level badge only when IconLv is above 0.
        /// </summary>
        public void ShowUI()
        {
            // Uses Info.Index to pick this hero's entry in HerosLv.
            int lv = Data.UsersInfo.HerosLv[this.Info.Index];
            if (lv < this.Skill.LockLv)
            {
                this.LockObj.SetActive(true);
                this.LvObj.SetActive(false);
                this.Border.color = Color.gray;
                this.UI.Find("Icon/Lock/Unlock").GetComponent<UILabel>().text = Internation.GetProperty("Unlock");
                this.UI.Find("Icon/Lock/Lv").GetComponent<UILabel>().text = string.Format("Lv.{0}", this.Skill.LockLv);
            }
            else
            {
                this.LockObj.SetActive(false);
                this.Border.color = Color.white;
                this.LvObj.SetActive(this.Skill.IconLv > 0);
                this.Lv.text = string.Format("Lv.{0}", this.Skill.IconLv);
            }
        }

        /// <summary>
        /// Checks the stats in a fixed order, and each positive one overwrites desc. Only the last
        /// positive stat in that order is shown, and a skill with none gives an empty string. "p1"
        /// shows a percentage with one decimal, so 0.25 becomes 25.0 with the culture's percent
        /// sign.
        /// </summary>
        private string GetDesc()
        {
            string desc = string.Empty;
            if (this.Skill.PowerUp > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("HeroDPS"), this.Skill.PowerUp);
            }
            if (this.Skill.SpeedUp > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("HeroSpeed"), this.Skill.SpeedUp);
            }

            if (this.Skill.BossDMG > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("BossDMG"), this.Skill.BossDMG);
            }
            if (this.Skill.TeamDMG > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("TeamDMG"), this.Skill.TeamDMG);
            }
            if (this.Skill.TeamSpeed > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("TeamSpeed"), this.Skill.TeamSpeed);
            }
            if (this.Skill.TeamBossDMG > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("TeamBossDMG"), this.Skill.TeamBossDMG);
            }
            if (this.Skill.PlayerDMG > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("PlayerDMG"), this.Skill.PlayerDMG);
            }
            if (this.Skill.PlayerCrit > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("PlayerCrit"), this.Skill.PlayerCrit);
            }
            if (this.Skill.PlayerCritDamage > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("PlayerCritDamage"), this.Skill.PlayerCritDamage);
            }
            if (this.Skill.PlayerBossDMG > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("PlayerBossDMG"), this.Skill.PlayerBossDMG);
            }
            if (this.Skill.SkillCD > 0)
            {
                // Cooldown is the one stat shown with a minus sign.
                desc = string.Format("{0} -{1:p1}", Internation.GetProperty("SkillCD"), this.Skill.SkillCD);
            }
            if (this.Skill.SkillDuring > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("SkillDuring"), this.Skill.SkillDuring);
            }
            if (this.Skill.GoldIncrease > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("Gold"), this.Skill.GoldIncrease);
            }
            if (this.Skill.ChipIncrease > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("Chip"), this.Skill.ChipIncrease);
            }
            if (this.Skill.SoulIncrease > 0)
            {
                desc = string.Format("{0} +{1:p1}", Internation.GetProperty("Soul"), this.Skill.SoulIncrease);
            }
            return desc;
        }
    }

    /// <summary>
    /// One bag slot in a five-column grid that starts at y = 0 and grows downward. Example: index 6
    /// is row 1, column 1, at (-115, -120).
    /// </summary>
    private class InventoryItem
    {
        private const int StartX = -230;
        private const int OffsetX = 115;
        private const int OffsetY = -120;

        private Transform UI;
        public GameObject mGo;
        private MainUI Main;
        private UISprite Icon;
        private UISprite Lv;
        private UISprite[] Stars;
        private Equip Equip;
        private HeroInfo Hero;

        public InventoryItem(Transform ListView, int index, MainUI main)
        {
            this.Main = main;
            // Taken from the pool and activated explicitly, because pooled objects may arrive
            // inactive.
            this.mGo = PoolManager.GetObject(GameObjectType.Equipment);
            this.mGo.SetActive(true);
            this.UI = this.mGo.transform;
            this.UI.parent = ListView;
            this.UI.localScale = Vector3.one;
            int rowNum = index / 5;
            int colNum = index % 5;
            this.UI.localPosition = new Vector3(StartX + colNum * OffsetX, rowNum * OffsetY, 0);
            this.Icon = this.UI.Find("Icon").GetComponent<UISprite>();
            this.Lv = this.UI.Find("Icon/Lv").GetComponent<UISprite>();
            this.Stars = new UISprite[5];
            Transform stars = this.UI.Find("Icon/Stars");
            for (int i = 0; i < this.Stars.Length; i++)
            {
                this.Stars[i] = stars.GetChild(i).GetComponent<UISprite>();
            }
            UIEventListener.Get(this.mGo).onClick = this.ShowEquip;
        }

        /// <summary>
        /// Null means an empty slot and only hides the icon. Star i is shown when Lv &gt;= i, so Lv
        /// 0 shows one star, Lv 2 shows three, and Lv 4 or more shows all five.
        /// </summary>
        public void ShowUI(Equip equ, HeroInfo hero)
        {
            this.Equip = equ;
            this.Hero = hero;
            if (this.Equip != null)
            {
                this.Icon.gameObject.SetActive(true);
                this.Icon.spriteName = equ.Icon;
                this.Lv.spriteName = "ItemLv" + equ.Lv;
                for (int i = 0; i < this.Stars.Length; i++)
                {
                    this.Stars[i].gameObject.SetActive(equ.Lv >= i);
                }
            }
            else
            {
                this.Icon.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Empty slots ignore clicks. Otherwise the item and the hero shown at the last refresh go
        /// to MainUI.ShowEquip.
        /// </summary>
        public void ShowEquip(GameObject sender)
        {
            if (this.Equip != null)
            {
                this.Main.ShowEquip(this.Equip, this.Hero);
            }
        }
    }

    /// <summary>
    /// An equipped-item slot. It is drawn the same way as a bag slot but wraps an existing child of
    /// Role/Equips instead of a pooled object.
    /// </summary>
    private class EquipItem
    {
        private const int StartX = -230;
        private const int OffsetX = 115;
        private const int OffsetY = -120;

        private Transform UI;
        private MainUI Main;
        private UISprite Icon;
        private UISprite Lv;
        private UISprite[] Stars;
        private Equip Equip;
        private HeroInfo Hero;

        public EquipItem(Transform ui, MainUI main)
        {
            this.UI = ui;
            this.Main = main;
            this.Icon = this.UI.Find("Icon").GetComponent<UISprite>();
            this.Lv = this.UI.Find("Icon/Lv").GetComponent<UISprite>();
            this.Stars = new UISprite[5];
            Transform stars = this.UI.Find("Icon/Stars");
            for (int i = 0; i < this.Stars.Length; i++)
            {
                this.Stars[i] = stars.GetChild(i).GetComponent<UISprite>();
            }
            UIEventListener.Get(this.UI.gameObject).onClick = this.ShowEquip;
        }

        /// <summary>
        /// Null means the hero has nothing in this slot, so only the icon is hidden. Stars follow
        /// the same Lv &gt;= i rule as bag slots.
        /// </summary>
        public void ShowUI(Equip equ, HeroInfo hero)
        {
            this.Equip = equ;
            this.Hero = hero;
            if (this.Equip != null)
            {
                this.Icon.gameObject.SetActive(true);
                this.Icon.spriteName = equ.Icon;
                this.Lv.spriteName = "ItemLv" + equ.Lv;
                for (int i = 0; i < this.Stars.Length; i++)
                {
                    this.Stars[i].gameObject.SetActive(equ.Lv >= i);
                }
            }
            else
            {
                this.Icon.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Empty slots ignore clicks. Otherwise the equipped item and its hero open in
        /// MainUI.ShowEquip.
        /// </summary>
        public void ShowEquip(GameObject sender)
        {
            if (this.Equip != null)
            {
                this.Main.ShowEquip(this.Equip, this.Hero);
            }
        }
    }
}
