/*
 * Runs the ranking window. The constructor looks up its child widgets and wires the close button
 * and the language refresh. ShowUI opens or closes the window by playing the "Show" clip forward
 * or backward. Opening asks RankManager to refresh, then fills rows from RankManager.Ranks,
 * growing a cache of RankItem rows that later openings reuse; rows beyond the current list are
 * hidden, not destroyed. The player's own row is filled separately from RankManager.Player.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 排行界面
/// </summary>
public class RankUI
{
    private Transform UI;
    private GameObject mGo;
    private MainUI Main;
    private Animation Anim;

    private Transform ListView;
    private List<RankItem> RankItems = new List<RankItem>();
    private RankItem PlayerItem;

    public RankUI(Transform ui, MainUI main)
    {
        UI = ui;
        mGo = UI.gameObject;
        Main = main;
        Anim = UI.GetComponent<Animation>();

        ListView = UI.Find("ScrollView/Center");
        //玩家自己的名次
        PlayerItem = new RankItem(UI.Find("Player"));

        UIEventListener.Get(UI.Find("Btn_Close").gameObject).onClick = (sender) =>
        {
            AudioManager.Play(AudioList.UI_Close);
            ShowUI(false);
            Main.ShowHome();
        };

        Internation.InitEvent += InitLanguage;
        // InitLanguage is also called at once, so the title is set before any language change.
        InitLanguage();
    }

    //初始化语言
    private void InitLanguage()
    {
        UI.Find("Title").GetComponent<UILabel>().text = Internation.GetProperty("TitleRank");
    }

    //更新排行榜
    private void UpdateUI()
    {
        RankManager.UpdateRankList();

        List<Rank> ranks = RankManager.Ranks;
        while (RankItems.Count < ranks.Count)
        {
            int i = RankItems.Count;
            // Rows are only ever added, so the cache holds as many rows as the longest list shown
            // so far.
            GameObject go = GameObject.Instantiate(PrefabList.UI.RankItem);
            go.name = "RankItem" + (i + 1);
            Transform t = go.transform;
            t.parent = ListView;
            t.localScale = Vector3.one;
            // Rows stack downward 80 units apart: row 0 sits at y 0 and row 3 at y -240.
            t.localPosition = new Vector3(0, i * RankItem.OffsetY, 0);
            RankItems.Add(new RankItem(t));
        }

        for (int i = 0; i < RankItems.Count; i++)
        {
            if (i < ranks.Count)
            {
                RankItems[i].mGo.SetActive(true);
                RankItems[i].ShowUI(ranks[i]);
            }
            else
            {
                RankItems[i].mGo.SetActive(false);
            }
        }

        UpdatePlayer();
    }

    /// <summary>
    /// 更新玩家自己的名次
    /// </summary>
    public void UpdatePlayer()
    {
        // While RankManager.Player is null the row is left showing its previous content.
        if (RankManager.Player != null)
        {
            PlayerItem.ShowUI(RankManager.Player);
        }
    }

    //显示/关闭界面
    public void ShowUI(bool isShow)
    {
        // Calls made while the open or close animation is playing are ignored, so a double tap
        // cannot start a second transition.
        if (Anim.isPlaying) return;

        if (isShow)
        {
            UpdateUI();

            mGo.SetActive(true);
            Anim["Show"].normalizedTime = 0;
            Anim["Show"].speed = 1;
            Anim.Play("Show");
            AudioManager.Play(AudioList.UI_ShowWin);
        }
        else
        {
            // Closing reuses the Show clip, starting at its end with speed -1 so that it plays in
            // reverse.
            Anim["Show"].normalizedTime = 1;
            Anim["Show"].speed = -1;
            Anim.Play("Show");
        }
        UILock.Lock(0.5f);
    }

    //排行中的一项
    private class RankItem
    {
        public const int OffsetY = -80;

        public GameObject mGo;
        private UILabel Number;
        private UILabel Name;
        private UILabel Lv;
        private UILabel Stage;

        public RankItem(Transform ui)
        {
            mGo = ui.gameObject;
            Number = ui.Find("Number").GetComponent<UILabel>();
            Name = ui.Find("Name").GetComponent<UILabel>();
            Lv = ui.Find("Lv").GetComponent<UILabel>();
            Stage = ui.Find("Stage").GetComponent<UILabel>();
        }

        public void ShowUI(Rank rank)
        {
            Number.text = rank.Number.ToString();
            Name.text = rank.Name;
            // For example, a Lv of 12 shows as "Lv.12".
            Lv.text = string.Format("Lv.{0}", rank.Lv);
            Stage.text = rank.Stage.ToString();
        }
    }
}
