/*
 * Builds the shop window with three tabs, gold, chips and diamonds, of which only one panel is
 * active at a time. The gold and chip panels sell fixed amounts from ShopManager.Data, paid with
 * diamonds taken from Data.UsersInfo, and hand the goods to MainUI. The diamond panel creates one
 * nested ShopItemUI per ShopData item; each buys through ShopManager.BuyItem and credits diamonds
 * in its callback. The parameterless ShowUI locks the purchase buttons the player can't afford,
 * while ShowUI(bool, string) opens or closes the window and can select a tab first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商店界面
/// </summary>
public class ShopUI
{
    private Transform UI;
    private GameObject mGo;
    private MainUI Main;
    private Animation Anim;

    #region Tab Gold Chip Diamond
    /// <summary>
    /// -1 matches no tab, so the constructor's ChoiseTab(0) passes the tab != TabIndex check and
    /// draws the initial state.
    /// </summary>
    private int TabIndex = -1;
    private GameObject GoldList;
    private GameObject ChipList;
    private GameObject DiamondList;
    private UISprite TabGold;
    private UISprite TabChip;
    private UISprite TabDiamond;
    #endregion

    private UISprite BtnGold;
    private Collider BtnGoldCollider;
    private UISprite BtnChip;
    private Collider BtnChipCollider;

    private List<ShopItemUI> ShopItems = new List<ShopItemUI>();

    public ShopUI(Transform ui, MainUI main)
    {
        UI = ui;
        mGo = UI.gameObject;
        Main = main;
        Anim = UI.GetComponent<Animation>();

        ShopData data = ShopManager.Data;

        GoldList = UI.Find("Gold").gameObject;
        ChipList = UI.Find("Chip").gameObject;
        DiamondList = UI.Find("Diamond").gameObject;
        TabGold = UI.Find("Tab_Gold").GetComponent<UISprite>();
        TabChip = UI.Find("Tab_Chip").GetComponent<UISprite>();
        TabDiamond = UI.Find("Tab_Diamond").GetComponent<UISprite>();

        // Tab numbers are 0 for gold, 1 for chips and 2 for diamonds; ChoiseTab and the animName
        // cases in ShowUI use the same mapping.
        UIEventListener.Get(TabGold.gameObject).onClick = (s) =>
        {
            AudioManager.Play(AudioList.UI_Clcik);
            ChoiseTab(0);
        };
        UIEventListener.Get(TabChip.gameObject).onClick = (s) =>
        {
            AudioManager.Play(AudioList.UI_Clcik);
            ChoiseTab(1);
        };
        UIEventListener.Get(TabDiamond.gameObject).onClick = (s) =>
        {
            AudioManager.Play(AudioList.UI_Clcik);
            ChoiseTab(2);
        };

        //金币
        UI.Find("Gold/Count").GetComponent<UILabel>().text = string.Format("+{0}", data.GoldCount);
        // Counts and costs are written to the labels once here; later only the button sprites and
        // colliders are refreshed, by the parameterless ShowUI.
        UI.Find("Gold/Btn_Buy/Cost").GetComponent<UILabel>().text = data.GoldCost.ToString();
        BtnGold = UI.Find("Gold/Btn_Buy").GetComponent<UISprite>();
        BtnGoldCollider = UI.Find("Gold/Btn_Buy").GetComponent<Collider>();
        // RegisteredCallBack replaces any earlier onClick with a handler that plays the click
        // sound, then calls BuyGold.
        UIController.RegisteredCallBack(UI.Find("Gold/Btn_Buy"), BuyGold);

        //碎片
        UI.Find("Chip/Count").GetComponent<UILabel>().text = string.Format("+{0}", data.ChipCount);
        UI.Find("Chip/Btn_Buy/Cost").GetComponent<UILabel>().text = data.ChipCost.ToString();
        BtnChip = UI.Find("Chip/Btn_Buy").GetComponent<UISprite>();
        BtnChipCollider = UI.Find("Chip/Btn_Buy").GetComponent<Collider>();
        UIController.RegisteredCallBack(UI.Find("Chip/Btn_Buy"), BuyChip);

        //钻石
        Transform grid = UI.Find("Diamond/Grid");
        // Items bind to grid children by position, one-based: item i uses Diamond/Grid/Item(i+1),
        // so the third item uses Item3. The grid needs at least as many such children as
        // data.ShopItems has entries.
        for (int i = 0; i < data.ShopItems.Count; i++)
        {
            ShopItems.Add(new ShopItemUI(grid.Find("Item" + (i + 1)), data.ShopItems[i], Main));
        }

        UIEventListener.Get(UI.Find("Btn_Close").gameObject).onClick = (sender) =>
        {
            AudioManager.Play(AudioList.UI_Close);
            ShowUI(false);
        };

        // Moves TabIndex from -1 to 0, leaving only the gold panel active before the window is
        // first shown.
        ChoiseTab(0);

        Internation.InitEvent += InitLanguage;
        InitLanguage();
    }

    //初始化语言
    private void InitLanguage()
    {
        UI.Find("Tab_Gold/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TxtGold");
        UI.Find("Tab_Chip/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TxtChip");
        UI.Find("Tab_Diamond/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TxtDiamond");
        UI.Find("Gold/Btn_Buy/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TxtBuy");
        UI.Find("Chip/Btn_Buy/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TxtBuy");
        for (int i = 0; i < ShopItems.Count; i++)
        {
            ShopItems[i].InitLanguage();
        }
    }

    //显示/关闭界面, animName选择标签(ShowGold, ShowChip, ShowDiamond)
    public void ShowUI(bool isShow, string animName = "Show")
    {
        // While any clip plays the call is ignored, and so is any tab choice it carries.
        if (Anim.isPlaying) return;

        if (isShow)
        {
            // Unknown names, the default "Show" among them, keep the last selected tab; whatever
            // animName is, the clip played is "Show".
            switch (animName)
            {
                case "ShowGold":
                    ChoiseTab(0);
                    break;
                case "ShowChip":
                    ChoiseTab(1);
                    break;
                case "ShowDiamond":
                    ChoiseTab(2);
                    break;
            }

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
        }
        UILock.Lock(0.5f);
    }

    //每帧更新, 钻石不足时置灰
    public void ShowUI()
    {
        // Does nothing while the window's own object is inactive.
        if (!mGo.activeSelf)
        {
            return;
        }
        ShopData data = ShopManager.Data;
        int diamond = Data.UsersInfo.Diamond;
        // Example: with 30 diamonds and a GoldCost of 50, the gold button shows Btn_Lock and its
        // collider is off, so it can't be clicked. At 50 diamonds or more, it shows Btn_2 and can
        // be clicked.
        BtnGold.spriteName = diamond >= data.GoldCost ? "Btn_2" : "Btn_Lock";
        BtnGoldCollider.enabled = diamond >= data.GoldCost;
        BtnChip.spriteName = diamond >= data.ChipCost ? "Btn_2" : "Btn_Lock";
        BtnChipCollider.enabled = diamond >= data.ChipCost;
    }

    /// <summary>
    /// 选中Tab
    /// </summary>
    void ChoiseTab(int tab)
    {
        // Reselecting the current tab changes nothing. Otherwise only the matching panel is
        // activated, and its tab gets the plain sprite while the others get the "2" variants.
        if (tab != TabIndex)
        {
            TabIndex = tab;
            GoldList.SetActive(TabIndex == 0);
            ChipList.SetActive(TabIndex == 1);
            DiamondList.SetActive(TabIndex == 2);

            TabGold.spriteName = TabIndex == 0 ? "Tab_Gold" : "Tab_Gold2";
            TabChip.spriteName = TabIndex == 1 ? "Tab_Chip" : "Tab_Chip2";
            TabDiamond.spriteName = TabIndex == 2 ? "Tab_Diamond" : "Tab_Diamond2";
        }
    }

    //钻石购买金币
    void BuyGold()
    {
        ShopData data = ShopManager.Data;
        // The balance is checked again here, so a click that arrives with too few diamonds spends
        // nothing.
        if (Data.UsersInfo.Diamond >= data.GoldCost)
        {
            Data.UsersInfo.Diamond -= data.GoldCost;
            double gold = data.GoldCount;
            // GetShortInDouble takes gold by ref and returns an int. Main.GetGold receives both
            // the gold value as it stands after that call and the returned int, as a two-element
            // array.
            int hex = GHTool.GetShortInDouble(ref gold);
            Main.GetGold(new double[] { gold, hex });
        }
    }

    //钻石购买碎片
    void BuyChip()
    {
        ShopData data = ShopManager.Data;
        if (Data.UsersInfo.Diamond >= data.ChipCost)
        {
            Data.UsersInfo.Diamond -= data.ChipCost;
            // Chips are credited as the plain ChipCount, without the conversion that gold goes
            // through.
            Main.GetChip(data.ChipCount);
        }
    }

    //充值项目
    private class ShopItemUI
    {
        private ShopItem Item;
        private MainUI Main;
        private Transform UI;

        /// <summary>
        /// Binds one diamond pack to its grid slot. The count, price and discount labels are set
        /// once here.
        /// </summary>
        public ShopItemUI(Transform ui, ShopItem item, MainUI main)
        {
            UI = ui;
            Item = item;
            Main = main;

            UI.Find("Count").GetComponent<UILabel>().text = string.Format("x{0}", Item.Count);
            UI.Find("Btn_Buy/Price").GetComponent<UILabel>().text = Item.PriceStr;
            GameObject discount = UI.Find("Discount").gameObject;
            // Discount is read as a fraction, and the badge shows only when it is above 0. For
            // example, 0.25 appears as "+25%" through Mathf.RoundToInt(25).
            discount.SetActive(Item.Discount > 0);
            UI.Find("Discount/Value").GetComponent<UILabel>().text = string.Format("+{0}%", Mathf.RoundToInt(Item.Discount * 100));

            UIController.RegisteredCallBack(UI.Find("Btn_Buy"), Buy);
        }

        public void InitLanguage()
        {
            UI.Find("Btn_Buy/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TxtBuy");
        }

        void Buy()
        {
            // Diamonds are credited only inside the callback given to ShopManager.BuyItem, so
            // whether and when Item.Count arrives depends on BuyItem invoking it.
            ShopManager.BuyItem(Item, () =>
            {
                Main.GetDiamond(Item.Count);
            });
        }
    }
}
