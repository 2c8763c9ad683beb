/*
 * Sets up the main menu screen and relays calls between its panels. Start finds the "Main" child,
 * initializes LevelManager and stores the level at Data.UsersInfo.LevelLayer - 1 in the static
 * Level. It then wraps the child panels in their UI classes, passing this object, which TeamUI
 * uses for ShowHome, ShowChallenge and StartGame, and wires the status bar buttons. Update
 * refreshes five panels and the currency labels from Data.UsersInfo every frame. The Get methods
 * credit rewards, and FlyToTarget ends by having iTween call GetDiamond.
 */
using UnityEngine;

public class MainUI : MonoBehaviour
{
    public const string ShowAnim = "Show";
    Transform UI;

	HomeUI HomeUI;
    PlayerUI PlayerUI;
    HeroUI HeroUI;
    TeamUI TeamUI;
    TaskUI TaskUI;
    RankUI RankUI;
    OfflineUI OfflineUI;
    ChallengeUI ChallengeUI;
    SettingUI SettingUI;
    EquipUI EquipUI;
    DialogUI DialogUI;
    ShopUI ShopUI;
    CutSceneUI CutScene;

    UILabel Gold;
    UILabel Chip;
    UILabel Diamond;

    UIPlayTween TweenGold;
    UIPlayTween TweenChip;
    UIPlayTween TweenDiamond;

    UISprite ShareIcon;
    UILabel ShareCount;

	public static LevelInfo Level;
	
    void Start()
    {
        UIUtility.AutoRotate();

        UI = transform.Find("Main");

		LevelManager.Init();
		// LevelLayer is treated as one-based here, so a LevelLayer of 1 loads index 0.
		Level = LevelManager.LoadLevel(Data.UsersInfo.LevelLayer - 1);

		HomeUI = new HomeUI(UI.Find("Home"), this);
        PlayerUI = new PlayerUI(UI.Find("Player"), this);
        HeroUI = new HeroUI(UI.Find("Hero"), this);
        TeamUI = new TeamUI(UI.Find("Team"), this);
        TaskUI = new TaskUI(UI.Find("Task"), this);
        RankUI = new RankUI(UI.Find("Rank"), this);
        OfflineUI = new OfflineUI(UI.Find("Offline"), this);
        ChallengeUI = new ChallengeUI(UI.Find("Challenge"), this);
        SettingUI = new SettingUI(UI.Find("Setting"), this);
        EquipUI = new EquipUI(UI.Find("Equip"), this);
        // DialogUI is the only wrapper built without this MainUI, and the cut scene is read as a
        // component rather than wrapped.
        DialogUI = new DialogUI(UI.Find("Dialog"));
        ShopUI = new ShopUI(UI.Find("Shop"), this);
        CutScene = UI.Find("CutScene").GetComponent<CutSceneUI>();

        Gold = UI.Find("StatuBar/Gold/Value").GetComponent<UILabel>();
        Chip = UI.Find("StatuBar/Chip/Value").GetComponent<UILabel>();
        Diamond = UI.Find("StatuBar/Diamond/Value").GetComponent<UILabel>();

        TweenGold = UI.Find("StatuBar/Gold/Icon").GetComponent<UIPlayTween>();
        TweenChip = UI.Find("StatuBar/Chip/Icon").GetComponent<UIPlayTween>();
        TweenDiamond = UI.Find("StatuBar/Diamond/Icon").GetComponent<UIPlayTween>();

        ShareIcon = UI.Find("StatuBar/Btn_Share/Icon").GetComponent<UISprite>();
        ShareCount = UI.Find("StatuBar/Btn_Share/Value").GetComponent<UILabel>();

        // The share button shows its reward with a plus sign, so a ShareDiamond of 20 reads "+20".
        // This is the same config value FlyToTarget hands to GetDiamond.
        ShareCount.text = string.Format("+{0}", Config.Instance.ShareDiamond);

        // Each buy button opens the shop through its matching ShowShop method, and each of those
        // passes its own section string to ShopUI.
        UIController.RegisteredCallBack(UI.Find("StatuBar/Gold/Buy"), ShowShopGold);
        UIController.RegisteredCallBack(UI.Find("StatuBar/Chip/Buy"), ShowShopChip);
        UIController.RegisteredCallBack(UI.Find("StatuBar/Diamond/Buy"), ShowShopDiamond);

        UIEventListener.Get(UI.Find("StatuBar/Btn_Share").gameObject).onClick = (go) =>
        {
            AudioManager.Play(AudioList.UI_Clcik);
            ShareManager.Intance.ShowShareMenu();
        };

        // With LevelNumber 0 the challenge panel replaces home, and TeamUI's close button follows
        // the same rule.
        if (LevelManager.LevelNumber == 0)
        {
            // The reward is granted only when the saved data says the challenge is done and
            // ChallengeManager is not yet flagged. Setting IsFinish first means a later Start,
            // while the flag stays set, takes the plain branch and skips GetReward.
            if (!ChallengeManager.IsFinish && Data.UsersInfo.ChallengeFinish)
            {
                ChallengeManager.IsFinish = true;
                ChallengeUI.ShowUI(true);
                ChallengeUI.GetReward();
            }
            else
            {
                ChallengeUI.ShowUI(true);
            }
            HomeUI.mGo.SetActive(false);
        }

		CutScene.Hide();
    }

    void Update()
    {
        // These panels refresh every frame through their argument-free ShowUI. TeamUI is not among
        // them and refreshes through its own UpdateUI calls.
        HomeUI.ShowUI();
        PlayerUI.ShowUI();
        HeroUI.ShowUI();
        ShopUI.ShowUI();
        EquipUI.ShowUI();

        var info = Data.UsersInfo;
        // Gold is a double and goes through GHTool's short format, while Chip and Diamond are
        // shown as plain numbers.
        Gold.text = GHTool.ShowDoubleInShortString(info.Gold);
        Chip.text = info.Chip.ToString();
        Diamond.text = info.Diamond.ToString();

        ShareIcon.color = (info.IsShare ? Color.gray : Color.white);
        ShareCount.color = (info.IsShare ? Color.gray : Color.white);
    }

    public void ShowHome()
    {
		HomeUI.ShowUI(true);
    }

    public void ShowChallenge()
    {
        ChallengeUI.ShowUI(true);
    }

    public void ShowTask()
    {
        TaskUI.ShowUI(true);
    }

    public void ShowPlayer()
    {
        PlayerUI.ShowUI(true);
    }

    public void ShowHero()
    {      
        HeroUI.ShowUI(true, ShowAnim);
    }

    public void ShowRank()
    {
        RankUI.ShowUI(true);
    }

    public void ShowSetting()
    {
        SettingUI.ShowUI(true);
    }

    public void ShowOffline()
    {
        OfflineUI.ShowUI(true);
    }

    public void ShowTeam()
    {      
        TeamUI.ShowUI(true);
    }

    public void ShowShopGold()
    {
        ShopUI.ShowUI(true, "ShowGold");
    }

    public void ShowShopChip()
    {
        ShopUI.ShowUI(true, "ShowChip");
    }

    public void ShowShopDiamond()
    {
        ShopUI.ShowUI(true, "ShowDiamond");
    }

    public void HideUI(Object obj)
    {
        (obj as GameObject).SetActive(false);
    }

    public void ShowEquip(Equip equip)
    {
        EquipUI.UpdateUI(equip);
    }

    public void ShowEquip(Equip equip, PlayerInfo player)
    {
        EquipUI.UpdateUI(equip, player);
    }

    public void ShowEquip(Equip equip, HeroInfo hero)
    {
        EquipUI.UpdateUI(equip, hero);
    }

    /// <summary>
    /// method carries an Equip.PutMethod value as an int. Taking equipment on or off the player
    /// rebuilds PlayerUI's list, on or off a hero rebuilds HeroUI's list, and any other value
    /// changes nothing.
    /// </summary>
    public void ResetEquipList(int method)
    {
        if (method == (int)Equip.PutMethod.TakeOnPlayer || method == (int)Equip.PutMethod.TakeOffPlayer)
        {
            PlayerUI.UpdateEquipList();
        }
        else if (method == (int)Equip.PutMethod.TakeOnHero || method == (int)Equip.PutMethod.TakeOffHero)
        {
            HeroUI.UpdateEquipList();
        }
    }

    public void StartGame()
    {
        // While the cut scene is locked, a start request returns without playing the sound or
        // showing "Game".
        if (CutScene.isLock)
        {
            return;
        }
        AudioManager.Play(AudioList.UI_ShowChest);
        CutScene.Show("Game");
    }

    #region 得到奖励

    public void GetGold(double[] nums)
    {
        // nums needs at least two entries. nums[0] and nums[1], cut to an int, are combined by
        // GHTool.GetDoubleInHex into the amount that is added and reported to GameStat.
        double gold = GHTool.GetDoubleInHex(nums[0], (int)nums[1]);

        UIController.Show(TweenGold);
        Debug.Log(gold);
        Data.UsersInfo.Gold += gold;
        Debug.Log(Data.UsersInfo.Gold);
        GameStat.GetGold(gold);

        AudioManager.Play(AudioList.UI_GetGold);
    }

    public void GetChip(double chip)
    {
        UIController.Show(TweenChip);
        // The cast truncates toward zero, so 2.9 credits 2 chips, and the same truncated value
        // goes to GameStat.
        Data.UsersInfo.Chip += (int)chip;
        GameStat.GetChip((int)chip);

        AudioManager.Play(AudioList.UI_GetChip);
    }

    public void GetDiamond(double diamond)
    {
        // FlyToTarget's tween ends here with Config.Instance.ShareDiamond as the argument, and the
        // amount is truncated as in GetChip.
        UIController.Show(TweenDiamond);
        Data.UsersInfo.Diamond += (int)diamond;
        GameStat.GetDiamond((int)diamond);

        AudioManager.Play(AudioList.UI_GetDiamond);
    }

    #endregion

    public void RoleToNGUI(GameObject role)
    {
        // role must carry a Renderer, which is moved to the Default sorting layer at order 0.
        Renderer _Renderer = role.GetComponent<Renderer>();
        _Renderer.sortingLayerName = "Default";
        _Renderer.sortingOrder = 0;
    }

	// 设置玩家名
	public void UpdateName()
	{
        // The new name goes to the home button label and to RankManager.Player before
        // RankUI.UpdatePlayer, so the rank panel reads the updated name.
        string name = Data.UsersInfo.PlayerName;
		UI.Find("Home/Btn_Player/Title/Txt").GetComponent<UILabel>().text = name;
        RankManager.Player.Name = name;
        RankUI.UpdatePlayer();
	}

    // 飞钻石
    public void FlyToTarget()
    {
        // The pooled icon is first parented to the share icon at zero local position, which places
        // it on the share button. Reparenting to UI keeps that world position, so its
        // localPosition becomes the button's spot in UI space.
        GameObject chest = PoolManager.GetObject((int)PrefabKey.UI.IconDiamond);
        chest.transform.parent = ShareIcon.transform;
        chest.transform.localScale = Vector3.one;
        chest.transform.localPosition = Vector3.zero;
        chest.transform.parent = UI;
        chest.SetActive(true);

        // The icon waits 0.5 s, then moves in a straight line for 0.8 s in local space to its
        // GoldChest.Target. After that, iTween sends GetDiamond to this object with the share
        // reward.
        Vector3 start = chest.transform.localPosition;
        Vector3 target = chest.GetComponent<GoldChest>().Target;
        Vector3[] path = new Vector3[2] { start, target };
        iTween.MoveTo(chest, iTween.Hash("path", path, "delay", 0.5f, "time", 0.8f, "easetype", iTween.EaseType.linear, "movetopath", false, "islocal", true,
            "oncomplete", "GetDiamond", "oncompletetarget", gameObject, "oncompleteparams", Config.Instance.ShareDiamond));
    }
}
