/*
 * Runs the team screen: a grid of every hero on top and a row of up to five sent heroes below. The
 * grid holds one HeroItem per HeroManager.HeroDataList entry. The row holds one pooled TeamItem
 * per index in Data.UsersInfo.SendHeros, kept in the same order so TeamItems[i] stands for
 * SendHeros[i]. Clicking an unlocked grid cell calls ChoiseHero to add or remove that hero, and
 * clicking a row item calls RemoveTeam. A removal hides the item, slides later items one slot left
 * and drops it from both lists, then GlobalState.UpdateState and UpdateUI refresh grid, row and
 * total DPS.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamUI
{
    /// <summary>
    /// One grid cell for the hero at Index, showing its lock level, DPS, team check mark and
    /// equipment count.
    /// </summary>
    class HeroItem
    {
        const int StartX = -230;
        const int OffsetX = 115;
        const float OffsetY = 116.666f;

        public GameObject mGo;
        Transform UI;

        int Index;
        HeroData Hero;
        HeroInfo Info;

        GameObject Icon;
        GameObject LockObj;
        GameObject DPSObj;
        UILabel DPS;
        GameObject Check;
        UISprite[] EquipPoints;

        public HeroItem(Transform ListView, int i, HeroData hero, HeroInfo info)
        {
            Index = i;
            Hero = hero;
            Info = info;
            // Cells fill rows of five from the top left. i = 7 gives row 1, col 2, so x = -230 + 2
            // * 115 = 0 and y = -116.666.
            int row = i / 5;
            int col = i % 5;

            mGo = GameObject.Instantiate(PrefabList.UI.TeamHero);
            mGo.name = "TeamHero" + (i + 1);
            UI = mGo.transform;
            UI.parent = ListView;
            UI.localScale = Vector3.one;
            UI.localPosition = new Vector3(StartX + col * OffsetX, -row * OffsetY, 0);

            Icon = UI.Find("Icon").gameObject;
            // The sprite name is "Hero_" followed by the PrefabKey.Hero enum name for the hero ID.
            Icon.GetComponent<UISprite>().spriteName = string.Format("Hero_{0}", (PrefabKey.Hero)Hero.ID);
            LockObj = UI.Find("Icon/Lock").gameObject;
            UI.Find("Icon/Lock/Lv").GetComponent<UILabel>().text = string.Format("Lv.{0}", Hero.LockLv);
            DPSObj = UI.Find("Icon/DPS").gameObject;
            DPS = UI.Find("Icon/DPS/Value").GetComponent<UILabel>();
            Check = UI.Find("Icon/Check").gameObject;

            Transform points = UI.Find("Icon/Points");
            // The first four children of Icon/Points become the equipment pips.
            EquipPoints = new UISprite[4];
            for (int j = 0; j < EquipPoints.Length; j++)
            {
                EquipPoints[j] = points.GetChild(j).GetComponent<UISprite>();
            }
        }

        public void ShowUI(int state)
        {
            // State 1 hides the cell, 2 shows the icon locked without DPS, and 3 shows DPS, check
            // mark and pips. Any other value leaves the cell unchanged.
            switch (state)
            {
                case 1: // 隐藏
                    Icon.SetActive(false);
                    break;
                case 2: // 等级不足
                    Icon.SetActive(true);
                    LockObj.SetActive(true);
                    DPSObj.SetActive(false);
                    break;
                case 3: // 正常
                    Icon.SetActive(true);
                    LockObj.SetActive(false);
                    DPSObj.SetActive(true);
                    DPS.text = GHTool.ShowDoubleInShortString(Info.GetDPS());
                    // The check mark follows SendHeros, so that list must be updated before a call
                    // with state 3.
                    Check.SetActive(Data.UsersInfo.SendHeros.Contains(Index));
                    int count = Info.GetEquipCount();
                    // The first count pips use HeroEP2 and the rest HeroEP. A count of 2 lights
                    // pips 0 and 1, and a count of 4 or more lights all four.
                    for (int j = 0; j < EquipPoints.Length; j++)
                    {
                        EquipPoints[j].spriteName = (count > j ? "HeroEP2" : "HeroEP");
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// One pooled slot in the team row for the hero at HeroIndex; clicking it asks TeamUI to remove
    /// that hero.
    /// </summary>
    class TeamItem
    {
        const int StartX = -230;
        const int OffsetX = 115; 
        const float During = 0.25f;

        TeamUI TeamUI;
        int HeroIndex;

        GameObject mGo;
        Transform UI;
        UISprite Icon;
        UILabel DPS;
        UISprite[] EquipPoints;

        HeroInfo Hero;

        public TeamItem(TeamUI teamUI, int heroIndex, Transform TeamTran, int i = 0)
        {
            this.TeamUI = teamUI;
            HeroIndex = heroIndex;
            Hero = HeroManager.HeroInfoList[HeroIndex];

            mGo = PoolManager.GetObject((int)PrefabKey.UI.TeamItem);

            UI = mGo.transform;
            UI.parent = TeamTran;
            UI.localScale = Vector3.one;
            // Slot i sits at x = -230 + i * 115, so slot 2 is at x = 0. ChoiseHero builds with the
            // default slot 0 and moves the item at once with FlyTarget.
            UI.localPosition = new Vector3(StartX + i * OffsetX, 0, 0);
            mGo.SetActive(true);

            HeroData hero = HeroManager.HeroDataList[HeroIndex];

            UI.Find("Icon").GetComponent<UISprite>().spriteName = string.Format("Hero_{0}", (PrefabKey.Hero)hero.ID);

            DPS = UI.Find("DPS/Value").GetComponent<UILabel>();
            DPS.text = GHTool.ShowDoubleInShortString(Hero.GetDPS());

            UIEventListener.Get(mGo).onClick = (go) =>
            {
                TeamUI.RemoveTeam(HeroIndex);
            };

            Transform points = UI.Find("Points");
            EquipPoints = new UISprite[4];
            for (int j = 0; j < EquipPoints.Length; j++)
            {
                EquipPoints[j] = points.GetChild(j).GetComponent<UISprite>();
            }
        }

        public void ShowUI()
        {
            DPS.text = GHTool.ShowDoubleInShortString(Hero.GetDPS());

            int count = Hero.GetEquipCount();
            for (int j = 0; j < EquipPoints.Length; j++)
            {
                EquipPoints[j].spriteName = (count > j ? "HeroEP2" : "HeroEP");
            }
        }

        public void Hide()
        {
            // The item shrinks to zero over 0.25 s, then iTween calls SetActive(false) on it,
            // while the hero index leaves SendHeros at once. The object goes back to the pool 1.25
            // s later, after the shrink ends.
            iTween.ScaleTo(mGo, iTween.Hash("scale", Vector3.zero, "time", During, "easetype", iTween.EaseType.easeOutSine,
                "oncomplete", "SetActive", "oncompletetarget", mGo, "oncompleteparams", false));
            Data.UsersInfo.SendHeros.Remove(HeroIndex);
            PoolManager.TimingCollect(During + 1, mGo);
        }

        public void FlyTarget(int i, float delay)
        {
            FlyTarget(UI.position, i, delay);
        }

        public void FlyTarget(Vector3 start, int i, float delay = 0)
        {
            // Setting the world position first and reading localPosition back turns a world start,
            // such as a grid cell's position, into the row's local space, so the local path lines
            // up.
            UI.position = start;
            start = UI.localPosition;
            // The path ends at slot i, using the same x formula as the constructor.
            Vector3[] path = { start, new Vector3(StartX + i * OffsetX, 0, 0) };
            iTween.MoveTo(mGo, iTween.Hash("path", path, "time", During, "delay", delay, "islocal", true, "easetype", iTween.EaseType.linear, "movetopath", false));
        }
    }

    Transform UI;
    GameObject mGo;
    MainUI Main;
    Animation Anim;

    HeroItem[] HeroItems;

    Transform TeamTran;
    List<TeamItem> TeamItems = new List<TeamItem>();
    UILabel TotalDPS;

    public TeamUI(Transform ui, MainUI main)
    {
        this.UI = ui;
        this.mGo = UI.gameObject;
        this.Main = main;

        Anim = UI.GetComponent<Animation>();

        TotalDPS = UI.Find("TeamList/DPS").GetComponent<UILabel>();

        var heroDatas = HeroManager.HeroDataList;
        var heroInfos = HeroManager.HeroInfoList;

        // One cell is made per HeroDataList entry, and heroInfos is read at the same indexes, so
        // it must be at least as long.
        HeroItems = new HeroItem[heroDatas.Count];

        Transform HeroView = UI.Find("HeroList/ScrollView/Center");
        for (int i = 0; i < HeroItems.Length; i++)
        {
            HeroItems[i] = new  HeroItem(HeroView, i, heroDatas[i], heroInfos[i]);

			// The copy gives each click handler its own index, since the loop variable alone would
			// be shared by all handlers and end at HeroItems.Length.
			int index = i;
			UIEventListener.Get(HeroItems[index].mGo).onClick = (go)=>{
				ChoiseHero(go, index);
			};
        }

		// 队伍列表
		TeamTran = UI.Find("TeamList/Heros");
		var heroes = Data.UsersInfo.SendHeros;
		// Saved team members become row items in SendHeros order, each at its own slot.
		for (int i = 0; i < heroes.Count; i++)
		{
			TeamItems.Add(new TeamItem(this, heroes[i], TeamTran , i));
		}

        // 关闭按钮
        UIEventListener.Get(UI.Find("HeroList/Btn_Close").gameObject).onClick = (go) =>
        {
            AudioManager.Play(AudioList.UI_Clcik);
            ShowUI(false);
            if (LevelManager.LevelNumber == 0)
            {
                Main.ShowChallenge();
            }
            else
            {
                Main.ShowHome();
            }
        };

        UIController.RegisteredCallBack(UI.Find("Btn_Start"), () => { Main.StartGame(); });

        Internation.InitEvent += InitLanguage;
        InitLanguage();

        UpdateUI();
    }

    void InitLanguage()
    {
        UI.Find("TeamList/Team").GetComponent<UILabel>().text = Internation.GetProperty("TitleTeam");
    }

    public void UpdateUI()
    {
        var user = Data.UsersInfo;
        var levels = user.HerosLv;
        bool allUnlocked = true;
        // Heroes unlock in order. Cells before the first level-0 hero are normal, that hero shows
        // locked, and every cell after it is hidden whatever its level. Levels [3, 1, 0, 0, 2]
        // give states 3, 3, 2, 1, 1. HerosLv must be at least as long as HeroItems.
        for (int i = 0; i < HeroItems.Length; i++)
        {
            var itemUI = HeroItems[i];
            int level = levels[i];
            if (!allUnlocked)
            {
                itemUI.ShowUI(1);
            }
            else
            {
                if (allUnlocked && level == 0)
                {
                    allUnlocked = false;
                    itemUI.ShowUI(2);
                }
                else
                {
                    itemUI.ShowUI(3);
                }
            }
        }

        for (int i = 0; i < TeamItems.Count; i++)
        {
            TeamItems[i].ShowUI();
        }

        TotalDPS.text = string.Format("DPS:{0}", GHTool.ShowDoubleInShortString(HeroManager.GetTotalDPS()));
    }

    public void ShowUI(bool isShow)
    {
        // A request while the show clip still plays, in either direction, is ignored.
        if (Anim.isPlaying)
        {
            return;
        }
        if (isShow)
        {
            // Values are refreshed before the panel is activated, so it appears with current data.
            UpdateUI();

            mGo.SetActive(true);
            Anim["Show"].normalizedTime = 0;
            Anim["Show"].speed = 1;
            Anim.Play("Show");
            AudioManager.Play(AudioList.UI_ShowWin);
        }
        else
        {
            // Hiding plays the same clip backward from its end.
            Anim["Show"].normalizedTime = 1;
            Anim["Show"].speed = -1;
            Anim.Play("Show");
        }
        // 切换时锁0.5s
        UILock.Lock(0.5f);
    }

    public void ChoiseHero(GameObject sender, int index)
    {
        Data.UserInfo user = Data.UsersInfo;

        // Heroes at level 0 are ignored entirely, with no change, sound or refresh.
        if (user.HerosLv[index] > 0)
        {
            if (user.SendHeros.Contains(index))
            {
                // i is the hero's slot in SendHeros, which is also its slot in TeamItems.
                int i = -1;
                for (int j = 0; j < user.SendHeros.Count; j++)
                {
                    if (user.SendHeros[j] == index)
                    {
                        i = j;
                        break;
                    }
                }

                TeamItems[i].Hide();
                // Later items slide one slot left, each 0.15 s after the previous one. Removing
                // slot 1 of four moves slot 2 to 1 after 0.15 s and slot 3 to 2 after 0.3 s.
                for (int j = i + 1; j < TeamItems.Count; j++)
                {
                    TeamItems[j].FlyTarget(j - 1, (j - i) * 0.15f);
                }
                TeamItems.RemoveAt(i);

                // Hide has already removed the index from SendHeros, so this clears the check
                // mark.
                HeroItems[index].ShowUI(3);
                AudioManager.Play(AudioList.UI_Leave);
            }
            else
            {
                // The team holds at most five. A click on a sixth hero changes nothing, though the
                // state and UI refresh below still run.
                if (user.SendHeros.Count < 5)
                {
                    TeamItem teamItem = new TeamItem(this, index, TeamTran);
                    // The new item flies from the clicked cell to the next free slot, whose number
                    // is read before the index is added.
                    teamItem.FlyTarget(sender.transform.position, user.SendHeros.Count);
                    TeamItems.Add(teamItem);

                    // Adding the index before ShowUI(3) lets the cell show its check mark.
                    user.SendHeros.Add(index);

                    HeroItems[index].ShowUI(3);
                    AudioManager.Play(AudioList.UI_Enter);
                }
            }

            GlobalState.UpdateState();
            UpdateUI();
        }
    }

    public void RemoveTeam(int index)
    {
        Data.UserInfo user = Data.UsersInfo;

        int i = -1;
        for (int j = 0; j < user.SendHeros.Count; j++)
        {
            if (user.SendHeros[j] == index)
            {
                i = j;
                break;
            }
        }
        // A second click while the item hides finds the hero already out of the team.
        if (i == -1)
        {
            return;
        }

        // Uses the same hide-and-slide sequence as removal in ChoiseHero, with no level check,
        // since only team members have row items.
        TeamItems[i].Hide();
        for (int j = i + 1; j < TeamItems.Count; j++)
        {
            TeamItems[j].FlyTarget(j - 1, (j - i) * 0.15f);
        }
        TeamItems.RemoveAt(i);

        HeroItems[index].ShowUI(3);
        GlobalState.UpdateState();
        UpdateUI();

        AudioManager.Play(AudioList.UI_Leave);
    }
}
