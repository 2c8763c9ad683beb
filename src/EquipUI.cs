/*
 * Runs an NGUI equipment panel with three views. The item view compares one equipment piece with
 * what the player or a hero wears in the same slot. The level-up view shows current stats beside
 * next-level stats, and the artifact view lists stats only. An equip overload of UpdateUI must run
 * before the buttons are used: it sets TargetEquip, the owner context (Player or Hero, clearing
 * the other) and Method, and Equip, Sell, Remove and LevelUp branch on Method. Stat rows are
 * pooled objects placed under a scroll view and kept in lists, so the next refresh can deactivate
 * and forget them. The action handlers change owner slots and the EquipManager bag and used lists,
 * then ask MainUI to rebuild its list and close the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using PutMethod = Equip.PutMethod;

public class EquipUI
{
	/// <summary>
	/// Rows are laid out top-down: row n sits at y = StartY + n * OffsetY, so rows land at 70, 30,
	/// -10, -50 and so on.
	/// </summary>
	private const int StartY = 70;
	private const int OffsetY = -40;
	private const string ShowAnim2 = "Show2";
	private const string ShowAnim3 = "Show3";
	/// <summary>
	/// Highest value of Equip.Lv; at this level the max badge replaces the level-up button. Lv
	/// starts at 0, so levels 0 to 4 map onto the five star sprites.
	/// </summary>
	private const int MaxLevel = 4;
	/// <summary>
	/// Row counts that the item view and the level-up view compare against when they turn on row
	/// colliders.
	/// </summary>
	private const int ParamCountEquip = 3;
	private const int ParamCountLvUp = 6;
	
	/// <summary>
	/// Root of the panel; mGo is its GameObject, whose active state ShowUI() checks. Anim holds the
	/// Show, Show2 and Show3 clips that open and close the item, level-up and artifact views.
	/// </summary>
	private Transform UI;
	private GameObject mGo;
	private MainUI Main;
	private Animation Anim;
	
	private UISprite Icon;
	/// <summary>
	/// Level badge whose sprite name is ItemLv followed by Lv, e.g. ItemLv3 at Lv 3.
	/// </summary>
	private UISprite Lv;
	private UILabel Name;
	private UISprite[] Stars;
	/// <summary>
	/// Pooled rows currently shown in the item, level-up and artifact lists; each refresh
	/// deactivates and clears its own list before adding rows.
	/// </summary>
	private List<GameObject> ParamObjs = new List<GameObject>();
	private List<GameObject> ParamObjsLvUp = new List<GameObject>();
	private List<GameObject> ParamObjsArt = new List<GameObject>();
	
	/// <summary>
	/// Parents for the pooled stat rows in the item and level-up scroll views; ListViewArt below
	/// does the same for the artifact view.
	/// </summary>
	private Transform ListView;
	private Transform ListViewLvUp;
	private UILabel Cost;
	/// <summary>
	/// Chip price of the next level, copied from TargetEquip.Level.ChipCost by the equip overloads
	/// of UpdateUI and read by ShowUI() to lock or unlock the level-up button.
	/// </summary>
	private int LvUpCost;
	private UISprite BtnLvUpSprite;
	private Collider BtnLvUpCollider;
	private GameObject BtnLvUp;
	private GameObject BtnMax;
	private GameObject BtnEquip;
	private GameObject BtnRemove;
	
	private UISprite Suit_Weapon;
	private UISprite Suit_Chest;
	private UISprite Suit_Hat;
	private UISprite Suit_Shoe;
	private UILabel SuitParam;
	
	/// <summary>
	/// PutMethod value stored as an int and chosen by UpdateUI: TakeOn* when the shown item is not
	/// the one worn in its slot, TakeOff* when it is.
	/// </summary>
	private int Method;
	private PlayerInfo Player;
	private HeroInfo Hero;
	private Equip TargetEquip;
	
	/// <summary>
	/// Next row slot for the item and artifact lists, which share this counter; each UpdateUI
	/// resets it to 0. indexLvUp does the same for the level-up list.
	/// </summary>
	private int index;
	private int indexLvUp;

	#region 宝物
	private Transform ListViewArt;
	private UISprite IconArt;
	private UILabel LvArt;
	private UILabel NameArt;
	private UILabel DescArt;
	#endregion

	/// <summary>
	/// Looks up every widget by its path under ui, so the prefab hierarchy must keep these names,
	/// and Item/Stars needs at least five children. The button callbacks capture this instance and
	/// read TargetEquip, Method, Player and Hero when clicked, not at construction.
	/// </summary>
	public EquipUI(Transform ui, MainUI main)
	{
		UI = ui;
		mGo = UI.gameObject;
		Main = main;
		Anim = UI.GetComponent<Animation>();
		
		Icon = UI.Find("Item/Icon").GetComponent<UISprite>();
		Lv = UI.Find("Item/Icon/Lv").GetComponent<UISprite>();
		Name = UI.Find("Item/Name").GetComponent<UILabel>();
		Cost = UI.Find("Item/Btn_LvUp/Cost").GetComponent<UILabel>();
		Stars = new UISprite[5];
		Transform stars = UI.Find("Item/Stars");
		for(int i = 0; i < Stars.Length; ++i)
		{
			Stars[i] = stars.GetChild(i).GetComponent<UISprite>();
		}
		#region 宝物
		IconArt = UI.Find("Artifact/Icon").GetComponent<UISprite>();
		LvArt = UI.Find("Artifact/Icon/Lv").GetComponent<UILabel>();
		NameArt = UI.Find("Artifact/Name").GetComponent<UILabel>();
		DescArt = UI.Find("Artifact/Desc").GetComponent<UILabel>();

		#endregion
		BtnEquip = UI.Find("Item/Btn_Equip").gameObject;
		BtnRemove = UI.Find("Item/Btn_Remove").gameObject;
		BtnLvUp = UI.Find("Item/Btn_LvUp").gameObject;
		BtnMax = UI.Find("Item/Btn_Max").gameObject;
		BtnLvUpSprite = BtnLvUp.GetComponent<UISprite>();
		BtnLvUpCollider = BtnLvUp.GetComponent<Collider>();

		Suit_Weapon = UI.Find("Item/SuitList/Weapon").GetComponent<UISprite>();
		Suit_Chest = UI.Find("Item/SuitList/Chest").GetComponent<UISprite>();
		Suit_Hat = UI.Find("Item/SuitList/Hat").GetComponent<UISprite>();
		Suit_Shoe = UI.Find("Item/SuitList/Shoe").GetComponent<UISprite>();
		SuitParam = UI.Find("Item/SuitList/Param").GetComponent<UILabel>();
		ListView = UI.Find("Item/ParamList/ScrollView/Center");
		ListViewLvUp = UI.Find("LevelUp/Panel/ParamList/ScrollView/Center");
		ListViewArt = UI.Find("Artifact/ParamList/ScrollView/Center");

		UIController.RegisteredCallBack(UI.Find("Item/Btn_LvUp"), new EventDelegate.Callback(ShowLevelUp));
		// Selling first opens a confirmation dialog showing TargetEquip.Level.Worth; Sell runs
		// only from the dialog's confirm callback.
		UIController.RegisteredCallBack(UI.Find("Item/Btn_Sell"),
		                                 new EventDelegate.Callback(delegate() {
			DialogUI.Instance.ShowDialog(string.Format(Internation.GetProperty("SellEquip"), TargetEquip.Level.Worth), new EventDelegate.Callback(Sell));
		}),
		                                 null);
		UIController.RegisteredCallBack(BtnEquip.transform, new EventDelegate.Callback(Equip));
		UIController.RegisteredCallBack(BtnRemove.transform, new EventDelegate.Callback(Remove));
		UIController.RegisteredCallBack(UI.Find("LevelUp/Panel/Btn_Yes"), new EventDelegate.Callback(LevelUp));
		// Both Btn_No and the level-up close button reverse Show2, so they close only the level-up
		// view.
		UIController.RegisteredCallBack(UI.Find("LevelUp/Panel/Btn_No"),
		                                new EventDelegate.Callback(delegate() { ShowUI(false, ShowAnim2); }),
		                                AudioList.UI_Close);
		UIEventListener.Get(UI.Find("Item/Btn_Close").gameObject).onClick = delegate(GameObject sender) {
			AudioManager.Play(AudioList.UI_Close);
			ShowUI(false);
		};
		UIEventListener.Get(UI.Find("LevelUp/Panel/Btn_Close").gameObject).onClick = delegate(GameObject sender) {
			AudioManager.Play(AudioList.UI_Close);
			ShowUI(false, ShowAnim2);
		};
		#region 宝物
		UIEventListener.Get(UI.Find("Artifact/Btn_Close").gameObject).onClick = delegate(GameObject sender) {
			AudioManager.Play(AudioList.UI_Close);
			ShowUI(false, ShowAnim3);
		};
		#endregion

		// Subscribing before the first call fills the labels now and refills them whenever the
		// language changes.
		Internation.InitEvent += InitLanguage;
		InitLanguage();
	}

	/// <summary>
	/// Sets button and title texts from localized keys; runs at construction and on every
	/// Internation.InitEvent.
	/// </summary>
	private void InitLanguage()
	{
		UI.Find("Item/Btn_LvUp/Name").GetComponent<UILabel>().text = Internation.GetProperty("TxtLvUp");
		UI.Find("Item/Btn_Equip/Name").GetComponent<UILabel>().text = Internation.GetProperty("TxtEquip");
		UI.Find("Item/Btn_Sell/Name").GetComponent<UILabel>().text = Internation.GetProperty("TxtSell");
		UI.Find("Item/Btn_Remove/Name").GetComponent<UILabel>().text = Internation.GetProperty("TxtRemove");
		UI.Find("Item/Btn_Max/Name").GetComponent<UILabel>().text = Internation.GetProperty("TxtMaxLv");
		UI.Find("LevelUp/Panel/Title").GetComponent<UILabel>().text = Internation.GetProperty("TxtLvUp");
		UI.Find("LevelUp/Panel/Btn_Yes/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TxtYes");
		UI.Find("LevelUp/Panel/Btn_No/Txt").GetComponent<UILabel>().text = Internation.GetProperty("TxtNo");
	}

	/// <summary>
	/// Opens by playing animName forward from its start, or closes by playing it backward from its
	/// end. Any request made while Anim is still playing is dropped, so a click during a transition
	/// does nothing. Opening activates the root first so the clip can run.
	/// </summary>
	private void ShowUI(bool isShow, string animName = "Show")
	{
		if(Anim.isPlaying)
		{
			return;
		}
		if(isShow)
		{
			mGo.SetActive(true);
			Anim[animName].normalizedTime = 0;
			Anim[animName].speed = 1;
			Anim.Play(animName);
			AudioManager.Play(AudioList.UI_Slide);
		}
		else
		{
			Anim[animName].normalizedTime = 1;
			Anim[animName].speed = -1;
			Anim.Play(animName);
		}
		UILock.Lock();
	}

	/// <summary>
	/// Refreshes only the level-up button. It is unlocked (sprite Btn_2, collider on) when the
	/// user's Chip covers LvUpCost, otherwise shown as Btn_Lock with clicks off. Does nothing while
	/// the panel is inactive and relies on LvUpCost from the last equip UpdateUI. Example: Chip 500
	/// against LvUpCost 800 gives the locked button.
	/// </summary>
	public void ShowUI()
	{
		if(!mGo.activeSelf)
		{
			return;
		}
		var data = Data.UsersInfo;
		if(data.Chip >= LvUpCost)
		{
			BtnLvUpSprite.spriteName = "Btn_2";
			BtnLvUpCollider.enabled = true;
		}
		else
		{
			BtnLvUpSprite.spriteName = "Btn_Lock";
			BtnLvUpCollider.enabled = false;
		}
	}

	#region 宝物
	/// <summary>
	/// Fills the artifact view from equip.Level, with one plain value row for each positive stat;
	/// zero or negative stats get no row. Lv is shown one-based, so Lv 0 reads Lv.1. Player, Hero,
	/// Method and LvUpCost are left unchanged.
	/// </summary>
	public void UpdateUI(Equip equip)
	{
		TargetEquip = equip;
		IconArt.spriteName = TargetEquip.Icon;
		LvArt.text = string.Format("Lv.{0}", TargetEquip.Lv + 1);
		NameArt.text = Internation.GetProperty(TargetEquip.Name);
		DescArt.text = Internation.GetProperty(TargetEquip.Name + "_Desc");
		
		Anim["Show"].speed = 1;
		ShowUI(true, ShowAnim3);
		
		// Drops the previous artifact rows and restarts placement at the top; the pooled objects
		// are only deactivated here.
		index = 0;
		for (int i = 0; i < ParamObjsArt.Count; i++) {
			ParamObjsArt[i].SetActive(false);
		}
		ParamObjsArt.Clear ();
		
		EquipLevel last = TargetEquip.Level;
		
		// DMG
		if (last.Damge > 0) {
			AddParam ("DMG", last.Damge.ShowDoubleInShortString ());
		}
		
		// DPS
		if (last.DamageIncrease > 0) {
			AddParam ("DPS", last.DamageIncrease.ToString ("p1"));
		}
		// 暴击
		if (last.Crit > 0) {
			AddParam ("Crit", last.Crit.ToString ("p1"));
		}
		// 暴击伤害
		if (last.CritDamage > 0) {
			AddParam ("CritDamage", last.CritDamage.ToString ("p1"));
		}
		// 金币獲得
		if (last.GoldIncrease > 0) {
			AddParam ("Gold", last.GoldIncrease.ToString ("p1"));
		}
		// 钻石获得
		if (last.ChipIncrease > 0) {
			AddParam ("Chip", last.ChipIncrease.ToString ("p1"));
		}
		// 魂石获得
		if (last.SoulIncrease > 0) {
			AddParam ("Soul", last.SoulIncrease.ToString ("p1"));
		}
		// 技能冷却
		if (last.SkillCD > 0) {
			AddParam ("SkillCD", last.SkillCD.ToString ("p1"));
		}
		// 技能时间
		if (last.SkillDuring > 0) {
			AddParam ("SkillDuring", last.SkillDuring.ToString ("p1"));
		}
		// BOSS伤害
		if (last.BossDMG > 0) {
			AddParam ("BossDMG", last.BossDMG.ToString ("p1"));
		}
		
		// Row colliders are enabled only when there are more than three rows; with one to three
		// rows every collider stays off.
		for (int i=0; i<ParamObjsArt.Count; i++) {
			ParamObjsArt[i].GetComponent<BoxCollider>().enabled = (ParamObjsArt.Count > 3);
		}
	}
	#endregion
	/// <summary>
	/// Shows TargetEquip in the player's context. Passing null keeps the current TargetEquip and
	/// skips the open animation, which is how LevelUp refreshes an open view. Sets Player and
	/// clears Hero, so GetSuitParam reads the player.
	/// </summary>
	public void UpdateUI(Equip equip, PlayerInfo player)
	{
		if(equip != null)
		{
			ShowUI(true);
			TargetEquip = equip;
		}
		Player = player;
		Hero = null;
		
		Icon.spriteName = TargetEquip.Icon;
		Lv.spriteName = "ItemLv" + TargetEquip.Lv;
		Name.text = Internation.GetProperty(TargetEquip.Name);
		LvUpCost = TargetEquip.Level.ChipCost;
		Cost.text = LvUpCost.ToString();
		// Star i is visible when Lv >= i, so Lv 0 shows one star and Lv 2 shows stars 0, 1 and 2.
		for(int i = 0; i < Stars.Length; ++i)
		{
			Stars[i].gameObject.SetActive(TargetEquip.Lv >= i);
		}

		index = 0;
		for(int i = 0; i < ParamObjs.Count; ++i)
		{
			ParamObjs[i].SetActive(false);
		}
		ParamObjs.Clear();
		
		// equipLast is what the player wears in the same slot; it stays null for a type outside
		// the four cases.
		Equip equipLast = null;
		switch(TargetEquip.Type)
		{
		case EquipType.Weapon: equipLast = player.Weapon;break;
		case EquipType.Chest: equipLast = player.Chest;break;
		case EquipType.Hat: equipLast = player.Hat;break;
		case EquipType.Shoe: equipLast = player.Shoe;break;
		}
		// When a different item is worn in that slot, rows compare TargetEquip to it, and a stat
		// appears if either side has it. Otherwise (empty slot, or TargetEquip is the worn item)
		// rows show TargetEquip alone with last defaulting to 0, so each offset equals the value
		// and reads as a gain.
		if(equipLast != null && equipLast != TargetEquip)
		{
			if(TargetEquip.Level.Damge > 0 || equipLast.Level.Damge > 0)
			{
				AddParamDouble("DMG", TargetEquip.Level.Damge, equipLast.Level.Damge);
			}
			if(TargetEquip.Level.DamageIncrease > 0 || equipLast.Level.DamageIncrease > 0)
			{
				AddParamFloat("DPS", TargetEquip.Level.DamageIncrease, equipLast.Level.DamageIncrease);
			}
			// Example: target Crit 0.05 against worn 0.08 gives offset -0.03, shown in red with
			// the ParamDown icon.
			if(TargetEquip.Level.Crit > 0 || equipLast.Level.Crit > 0)
			{
				AddParamFloat("Crit", TargetEquip.Level.Crit, equipLast.Level.Crit);
			}
			if(TargetEquip.Level.CritDamage > 0 || equipLast.Level.CritDamage > 0)
			{
				AddParamFloat("CritDamage", TargetEquip.Level.CritDamage, equipLast.Level.CritDamage);
			}
			if(TargetEquip.Level.GoldIncrease > 0 || equipLast.Level.GoldIncrease > 0)
			{
				AddParamFloat("Gold", TargetEquip.Level.GoldIncrease, equipLast.Level.GoldIncrease);
			}
			if(TargetEquip.Level.ChipIncrease > 0 || equipLast.Level.ChipIncrease > 0)
			{
				AddParamFloat("Chip", TargetEquip.Level.ChipIncrease, equipLast.Level.ChipIncrease);
			}
			if(TargetEquip.Level.SoulIncrease > 0 || equipLast.Level.SoulIncrease > 0)
			{
				AddParamFloat("Soul", TargetEquip.Level.SoulIncrease, equipLast.Level.SoulIncrease);
			}
			if(TargetEquip.Level.SkillCD > 0 || equipLast.Level.SkillCD > 0)
			{
				AddParamFloat("SkillCD", TargetEquip.Level.SkillCD, equipLast.Level.SkillCD);
			}
			if(TargetEquip.Level.SkillDuring > 0 || equipLast.Level.SkillDuring > 0)
			{
				AddParamFloat("SkillDuring", TargetEquip.Level.SkillDuring, equipLast.Level.SkillDuring);
			}
			if(TargetEquip.Level.BossDMG > 0 || equipLast.Level.BossDMG > 0)
			{
				AddParamFloat("BossDMG", TargetEquip.Level.BossDMG, equipLast.Level.BossDMG);
			}
		}
		else
		{
			if(TargetEquip.Level.Damge > 0)
			{
				AddParamDouble("DMG", TargetEquip.Level.Damge);
			}
			if(TargetEquip.Level.DamageIncrease > 0)
			{
				AddParamFloat("DPS", TargetEquip.Level.DamageIncrease);
			}
			if(TargetEquip.Level.Crit > 0)
			{
				AddParamFloat("Crit", TargetEquip.Level.Crit);
			}
			if(TargetEquip.Level.CritDamage > 0)
			{
				AddParamFloat("CritDamage", TargetEquip.Level.CritDamage);
			}
			if(TargetEquip.Level.GoldIncrease > 0)
			{
				AddParamFloat("Gold", TargetEquip.Level.GoldIncrease);
			}
			if(TargetEquip.Level.ChipIncrease > 0)
			{
				AddParamFloat("Chip", TargetEquip.Level.ChipIncrease);
			}
			if(TargetEquip.Level.SoulIncrease > 0)
			{
				AddParamFloat("Soul", TargetEquip.Level.SoulIncrease);
			}
			if(TargetEquip.Level.SkillCD > 0)
			{
				AddParamFloat("SkillCD", TargetEquip.Level.SkillCD);
			}
			if(TargetEquip.Level.SkillDuring > 0)
			{
				AddParamFloat("SkillDuring", TargetEquip.Level.SkillDuring);
			}
			if(TargetEquip.Level.BossDMG > 0)
			{
				AddParamFloat("BossDMG", TargetEquip.Level.BossDMG);
			}
		}

		//套装属性
		Suit_Weapon.spriteName = (player.Weapon == null) ? "Equip_Weapon" : "Equip_Weapon2";
		Suit_Chest.spriteName = (player.Chest == null) ? "Equip_Chest" : "Equip_Chest2";
		Suit_Hat.spriteName = (player.Hat == null) ? "Equip_Hat" : "Equip_Hat2";
		Suit_Shoe.spriteName = (player.Shoe == null) ? "Equip_Shoe" : "Equip_Shoe2";
		SuitParam.text = GetSuitParam();
		// Filled slots switch to their sprites ending in 2; the suit bonus text turns green only
		// when all four slots are filled and is grey otherwise.
		if(player.Weapon != null && player.Chest != null && player.Hat != null && player.Shoe != null)
		{
			SuitParam.color = Color.green;
		}
		else
		{
			SuitParam.color = Color.gray;
		}
		// A null equipLast counts as not worn here, so Equip is offered; only the worn item itself
		// gets Remove.
		if(equipLast != TargetEquip)
		{
			Method = (int)PutMethod.TakeOnPlayer;
			BtnEquip.SetActive(true);
			BtnRemove.SetActive(false);
		}
		else
		{
			Method = (int)PutMethod.TakeOffPlayer;
			BtnEquip.SetActive(false);
			BtnRemove.SetActive(true);
		}

		// Row colliders turn on only when more than ParamCountEquip rows exist: three rows leave
		// them off, four turn them on.
		for(int i = 0; i < ParamObjs.Count; ++i)
		{
			ParamObjs[i].GetComponent<BoxCollider>().enabled = (ParamObjs.Count > ParamCountEquip);
		}
		// At Lv 4 (MaxLevel) the max badge replaces the level-up button. Below that the button
		// shows, and its lock state is left to ShowUI().
		BtnLvUp.SetActive(TargetEquip.Lv < MaxLevel);
		BtnMax.SetActive(TargetEquip.Lv == MaxLevel);
	}

	/// <summary>
	/// Builds the suit bonus line from the configured suit bonus multiplied by the owner's
	/// GetSuitParam result, using Player when set and Hero otherwise, so one of them must be
	/// non-null. Returns an empty string when no stat of the product is positive. Values are
	/// percentages with one decimal, and SkillCD is written with a minus where other stats use a
	/// plus.
	/// </summary>
	private string GetSuitParam()
	{
		EquipLevel level = null;
		if(Player != null)
		{
			level = Config.Instance.SuitParam * Player.GetSuitParam();
		}
		else
		{
			level = Config.Instance.SuitParam * Hero.GetSuitParam();
		}
		string suit = string.Empty;
		string suitParam = Internation.GetProperty("TxtSuit");
		if(level.Damge > 0)
		{
			suit = string.Format("{0} {1}+{2}", suitParam, Internation.GetProperty("DMG"), level.Damge.ToString("p1"));
		}
		if(level.DamageIncrease > 0)
		{
			suit = string.Format("{0} {1}+{2}", suitParam, Internation.GetProperty("DPS"), level.DamageIncrease.ToString("p1"));
		}
		if(level.Crit > 0)
		{
			suit = string.Format("{0} {1}+{2}", suitParam, Internation.GetProperty("Crit"), level.Crit.ToString("p1"));
		}
		if(level.CritDamage > 0)
		{
			suit = string.Format("{0} {1}+{2}", suitParam, Internation.GetProperty("CritDamage"), level.CritDamage.ToString("p1"));
		}
		if(level.GoldIncrease > 0)
		{
			suit = string.Format("{0} {1}+{2}", suitParam, Internation.GetProperty("Gold"), level.GoldIncrease.ToString("p1"));
		}
		if(level.ChipIncrease > 0)
		{
			suit = string.Format("{0} {1}+{2}", suitParam, Internation.GetProperty("Chip"), level.ChipIncrease.ToString("p1"));
		}
		if(level.SoulIncrease > 0)
		{
			suit = string.Format("{0} {1}+{2}", suitParam, Internation.GetProperty("Soul"), level.SoulIncrease.ToString("p1"));
		}
		if(level.SkillCD > 0)
		{
			suit = string.Format("{0} {1}-{2}", suitParam, Internation.GetProperty("SkillCD"), level.SkillCD.ToString("p1"));
		}
		if(level.SkillDuring > 0)
		{
			suit = string.Format("{0} {1}+{2}", suitParam, Internation.GetProperty("SkillDuring"), level.SkillDuring.ToString("p1"));
		}
		if(level.BossDMG > 0)
		{
			suit = string.Format("{0} {1}+{2}", suitParam, Internation.GetProperty("BossDMG"), level.BossDMG.ToString("p1"));
		}
		return suit;
	}

	/// <summary>
	/// Hero counterpart of the player overload. It sets Hero and clears Player, compares against
	/// the hero's slot, and lists team stats (TeamDMG as HeroDPS, TeamSpeed as HeroSpeed) in place
	/// of crit and skill stats. It picks TakeOnHero or TakeOffHero.
	/// </summary>
	public void UpdateUI(Equip equip, HeroInfo hero)
	{
		if(equip != null)
		{
			ShowUI(true);
			TargetEquip = equip;
		}
		Player = null;
		Hero = hero;
		
		Lv.spriteName = "ItemLv" + TargetEquip.Lv;
		Icon.spriteName = TargetEquip.Icon;
		Name.text = Internation.GetProperty(TargetEquip.Name);
		LvUpCost = TargetEquip.Level.ChipCost;
		Cost.text = LvUpCost.ToString();
		for(int i = 0; i < Stars.Length; ++i)
		{
			Stars[i].gameObject.SetActive(TargetEquip.Lv >= i);
		}

		index = 0;
		for(int i = 0; i < ParamObjs.Count; ++i)
		{
			ParamObjs[i].SetActive(false);
		}
		ParamObjs.Clear();
		
		Equip equipLast = null;
		switch(TargetEquip.Type)
		{
		case EquipType.Weapon: equipLast = Hero.Weapon;break;
		case EquipType.Chest: equipLast = Hero.Chest;break;
		case EquipType.Hat: equipLast = Hero.Hat;break;
		case EquipType.Shoe: equipLast = Hero.Shoe;break;
		}
		if(equipLast != null && equipLast != TargetEquip)
		{
			if(TargetEquip.Level.Damge > 0 || equipLast.Level.Damge > 0)
			{
				AddParamDouble("DMG", TargetEquip.Level.Damge, equipLast.Level.Damge);
			}
			if(TargetEquip.Level.TeamDMG > 0 || equipLast.Level.TeamDMG > 0)
			{
				AddParamFloat("HeroDPS", TargetEquip.Level.TeamDMG, equipLast.Level.TeamDMG);
			}
			if(TargetEquip.Level.TeamSpeed > 0 || equipLast.Level.TeamSpeed > 0)
			{
				AddParamFloat("HeroSpeed", TargetEquip.Level.TeamSpeed, equipLast.Level.TeamSpeed);
			}
			if(TargetEquip.Level.BossDMG > 0 || equipLast.Level.BossDMG > 0)
			{
				AddParamFloat("BossDMG", TargetEquip.Level.BossDMG, equipLast.Level.BossDMG);
			}

			if(TargetEquip.Level.GoldIncrease > 0 || equipLast.Level.GoldIncrease > 0)
			{
				AddParamFloat("Gold", TargetEquip.Level.GoldIncrease, equipLast.Level.GoldIncrease);
			}
			if(TargetEquip.Level.ChipIncrease > 0 || equipLast.Level.ChipIncrease > 0)
			{
				AddParamFloat("Chip", TargetEquip.Level.ChipIncrease, equipLast.Level.ChipIncrease);
			}
			if(TargetEquip.Level.SoulIncrease > 0 || equipLast.Level.SoulIncrease > 0)
			{
				AddParamFloat("Soul", TargetEquip.Level.SoulIncrease, equipLast.Level.SoulIncrease);
			}
		}
		else
		{
			if(TargetEquip.Level.Damge > 0)
			{
				AddParamDouble("DMG", TargetEquip.Level.Damge);
			}
			if(TargetEquip.Level.TeamDMG > 0)
			{
				AddParamFloat("HeroDPS", TargetEquip.Level.TeamDMG);
			}
			if(TargetEquip.Level.TeamSpeed > 0)
			{
				AddParamFloat("HeroSpeed", TargetEquip.Level.TeamSpeed);
			}
			if(TargetEquip.Level.BossDMG > 0)
			{
				AddParamFloat("BossDMG", TargetEquip.Level.BossDMG);
			}

			if(TargetEquip.Level.GoldIncrease > 0)
			{
				AddParamFloat("Gold", TargetEquip.Level.GoldIncrease);
			}
			if(TargetEquip.Level.ChipIncrease > 0)
			{
				AddParamFloat("Chip", TargetEquip.Level.ChipIncrease);
			}
			if(TargetEquip.Level.SoulIncrease > 0)
			{
				AddParamFloat("Soul", TargetEquip.Level.SoulIncrease);
			}
		}

		//套装属性
		Suit_Weapon.spriteName = (hero.Weapon == null) ? "Equip_Weapon" : "Equip_Weapon2";
		Suit_Chest.spriteName = (hero.Chest == null) ? "Equip_Chest" : "Equip_Chest2";
		Suit_Hat.spriteName = (hero.Hat == null) ? "Equip_Hat" : "Equip_Hat2";
		Suit_Shoe.spriteName = (hero.Shoe == null) ? "Equip_Shoe" : "Equip_Shoe2";
		SuitParam.text = GetSuitParam();
		if(hero.Weapon != null && hero.Chest != null && hero.Hat != null && hero.Shoe != null)
		{
			SuitParam.color = Color.green;
		}
		else
		{
			SuitParam.color = Color.gray;
		}

		if(equipLast != TargetEquip)
		{
			Method = (int)PutMethod.TakeOnHero;
			BtnEquip.SetActive(true);
			BtnRemove.SetActive(false);
		}
		else
		{
			Method = (int)PutMethod.TakeOffHero;
			BtnEquip.SetActive(false);
			BtnRemove.SetActive(true);
		}

		for(int i = 0; i < ParamObjs.Count; ++i)
		{
			ParamObjs[i].GetComponent<BoxCollider>().enabled = (ParamObjs.Count >= ParamCountEquip);
		}
		BtnLvUp.SetActive(TargetEquip.Lv < MaxLevel);
		BtnMax.SetActive(TargetEquip.Lv == MaxLevel);
	}

	/// <summary>
	/// Absolute values use ShowDoubleInShortString; a negative difference is made positive before
	/// formatting and given an explicit minus. Example: now 1200 and last 1500 give offset -300,
	/// written as a minus plus the short form of 300, with isUp false.
	/// </summary>
	private void AddParamDouble(string name, double now, double last = 0)
	{
		double offset = now - last;
		AddParam(name, now.ShowDoubleInShortString(), (offset >= 0) ? offset.ShowDoubleInShortString() : "-" + (-offset).ShowDoubleInShortString(), offset >= 0);
	}

	/// <summary>
	/// Percent stats: p1 scales by 100 and shows one decimal, and a negative offset already carries
	/// its minus sign from the format. With last left at 0, the offset equals now.
	/// </summary>
	private void AddParamFloat(string name, float now, float last = 0)
	{
		double offset = now - last;
		AddParam(name, now.ToString("p1"), offset.ToString("p1"), offset >= 0);
	}
	
	/// <summary>
	/// Takes a pooled row, parents it under the item list at the next slot and writes name, current
	/// value and difference. The difference is wrapped in an NGUI colour tag: green with a leading
	/// plus when isUp, red otherwise, closed by [-]. The icon shows ParamUp or ParamDown, and the
	/// row is recorded in ParamObjs so the next UpdateUI can deactivate it.
	/// </summary>
	private void AddParam(string name, string now, string offset, bool isUp = true)
	{
		Transform param = PoolManager.GetObject(PoolType.Ui_DialogParamView).transform;
		param.parent = ListView;
		param.localScale = Vector3.one;
		// index++ advances the shared counter after placing, so the first row sits at StartY.
		param.localPosition = new Vector3(0, StartY + index++ * OffsetY, 0);
		param.Find("Param").GetComponent<UILabel>().text = string.Format("{0} +{1} > {3}{2}[-]", Internation.GetProperty(name), now, offset, isUp ? "[00ff00]+" : "[ff0000]");
		param.Find("Icon").GetComponent<UISprite>().spriteName = isUp ? "ParamUp" : "ParamDown";
		param.Find("Icon").gameObject.SetActive(true);
		param.gameObject.SetActive(true);
		ParamObjs.Add(param.gameObject);
	}

	#region 宝物
	/// <summary>
	/// Artifact variant: same placement, but under ListViewArt, with no difference text and the
	/// arrow icon hidden; rows are tracked in ParamObjsArt.
	/// </summary>
	private void AddParam(string name, string now)
	{
		Transform param = PoolManager.GetObject(PoolType.Ui_DialogParamView).transform;
		param.parent = ListViewArt;
		param.localScale = Vector3.one;
		param.localPosition = new Vector3(0, StartY + index++ * OffsetY, 0);
		param.Find("Param").GetComponent<UILabel>().text = string.Format("{0} +{1}", Internation.GetProperty(name), now);
		param.Find("Icon").gameObject.SetActive(false);
		param.gameObject.SetActive(true);
		ParamObjsArt.Add(param.gameObject);
	}
	#endregion
	
	/// <summary>
	/// Opens the level-up view and lists, for each stat positive at the next level, the current
	/// value beside the next one. It uses its own counter and row list, so the item view's rows are
	/// not touched. Current values come from TargetEquip.Level and next ones from GetNextLv, so a
	/// stat present now but zero at the next level gets no row.
	/// </summary>
	private void ShowLevelUp()
	{
		indexLvUp = 0;
		for(int i = 0; i < ParamObjsLvUp.Count; ++i)
		{
			ParamObjsLvUp[i].SetActive(false);
		}
		ParamObjsLvUp.Clear();
		
		ShowUI(true, ShowAnim2);

		EquipLevel last = TargetEquip.Level;
		EquipLevel next = TargetEquip.GetNextLv();
		if(next.Damge > 0)
		{
			AddParamLvUp("DMG", last.Damge.ShowDoubleInShortString(), next.Damge.ShowDoubleInShortString());
		}
		if(next.DamageIncrease > 0)
		{
			AddParamLvUp("DPS", last.DamageIncrease.ToString("p1"), next.DamageIncrease.ToString("p1"));
		}
		if(next.Crit > 0)
		{
			AddParamLvUp("Crit", last.Crit.ToString("p1"), next.Crit.ToString("p1"));
		}
		if(next.CritDamage > 0)
		{
			AddParamLvUp("CritDamage", last.CritDamage.ToString("p1"), next.CritDamage.ToString("p1"));
		}
		if(next.TeamDMG > 0)
		{
			AddParamLvUp("HeroDPS", last.TeamDMG.ToString("p1"), next.TeamDMG.ToString("p1"));
		}
		if(next.TeamSpeed > 0)
		{
			AddParamLvUp("HeroSpeed", last.TeamSpeed.ToString("p1"), next.TeamSpeed.ToString("p1"));
		}
		if(next.GoldIncrease > 0)
		{
			AddParamLvUp("Gold", last.GoldIncrease.ToString("p1"), next.GoldIncrease.ToString("p1"));
		}
		if(next.ChipIncrease > 0)
		{
			AddParamLvUp("Chip", last.ChipIncrease.ToString("p1"), next.ChipIncrease.ToString("p1"));
		}
		if(next.SoulIncrease > 0)
		{
			AddParamLvUp("Soul", last.SoulIncrease.ToString("p1"), next.SoulIncrease.ToString("p1"));
		}
		if(next.SkillCD > 0)
		{
			AddParamLvUp("SkillCD", last.SkillCD.ToString("p1"), next.SkillCD.ToString("p1"));
		}
		if(next.SkillDuring > 0)
		{
			AddParamLvUp("SkillDuring", last.SkillDuring.ToString("p1"), next.SkillDuring.ToString("p1"));
		}
		if(next.BossDMG > 0)
		{
			AddParamLvUp("BossDMG", last.BossDMG.ToString("p1"), next.BossDMG.ToString("p1"));
		}

		// Colliders turn on once there are six or more rows (ParamCountLvUp).
		for(int i = 0; i < ParamObjsLvUp.Count; ++i)
		{
			ParamObjsLvUp[i].GetComponent<BoxCollider>().enabled = (ParamObjsLvUp.Count >= ParamCountLvUp);
		}
	}

	/// <summary>
	/// Pulls a row from the level-up pool type and writes the current value into Param and the next
	/// value into Next, both with a leading plus.
	/// </summary>
	private void AddParamLvUp(string name, string now, string next)
	{
		Transform param = PoolManager.GetObject(PoolType.Ui_DialogParamLvUpView).transform;
		param.parent = ListViewLvUp;
		param.localScale = Vector3.one;
		param.localPosition = new Vector3(0, StartY + indexLvUp++ * OffsetY, 0);
		param.Find("Param").GetComponent<UILabel>().text = string.Format("{0} +{1}", Internation.GetProperty(name), now);
		param.Find("Next").GetComponent<UILabel>().text = string.Format("+{0}", next);
		param.gameObject.SetActive(true);
		ParamObjsLvUp.Add(param.gameObject);
	}
	
	/// <summary>
	/// Runs from the Yes button. Only when TargetEquip.LevelUp() reports success are state and
	/// views refreshed; otherwise nothing changes and the level-up view stays open. The refresh
	/// calls UpdateUI with null, so TargetEquip is kept and no open animation starts, and it picks
	/// the player or hero overload from Method.
	/// </summary>
	private void LevelUp()
	{
		if(TargetEquip.LevelUp())
		{
			if(Method == (int)PutMethod.TakeOnPlayer || Method == (int)PutMethod.TakeOffPlayer)
			{
				GlobalState.UpdateState();
				UpdateUI(null, Player);
			}
			else
			{
				GlobalState.UpdateState();
				UpdateUI(null, Hero);
			}
			Main.ResetEquipList(Method);
			ShowUI(false, ShowAnim2);
			// The star index equals the new Lv, which is the star that just became visible; going
			// from Lv 1 to 2 tweens Stars[2].
			Stars[TargetEquip.Lv].GetComponent<UIPlayTween>().Play(true);
			AudioManager.Play(AudioList.UI_EquipLvUp);
		}
	}

	/// <summary>
	/// Puts TargetEquip into its slot for the player or hero that Method selects. Any previous item
	/// moves from the used list back to the bag with no owner. TargetEquip moves from the bag to
	/// the used list and takes OwnerType.Player for the player, or Hero.Index + 1 for a hero.
	/// </summary>
	private void Equip()
	{
		if(Method == (int)PutMethod.TakeOnPlayer)
		{
			Equip equipLast = null;
			switch(TargetEquip.Type)
			{
			// Each case reads the slot's old item before overwriting the slot, so that item can be
			// returned to the bag below.
			case EquipType.Weapon: equipLast = Player.Weapon; Player.Weapon = TargetEquip; break;
			case EquipType.Chest: equipLast = Player.Chest; Player.Chest = TargetEquip; break;
			case EquipType.Hat: equipLast = Player.Hat; Player.Hat = TargetEquip; break;
			case EquipType.Shoe: equipLast = Player.Shoe; Player.Shoe = TargetEquip; break;
			}
			if(equipLast != null)
			{
				EquipManager.EquipsUesd.Remove(equipLast);
				EquipManager.EquipsBag.Add(equipLast);
				equipLast.Owner = (int)OwnerType.None;
			}
			EquipManager.EquipsBag.Remove(TargetEquip);
			EquipManager.EquipsUesd.Add(TargetEquip);
			TargetEquip.Owner = (int)OwnerType.Player;
			GlobalState.UpdateState();
			Main.ResetEquipList(Method);
			ShowUI(false);
		}
		else if(Method == (int)PutMethod.TakeOnHero)
		{
			Equip equipLast = null;
			switch(TargetEquip.Type)
			{
			case EquipType.Weapon: equipLast = Hero.Weapon; Hero.Weapon = TargetEquip; break;
			case EquipType.Chest: equipLast = Hero.Chest; Hero.Chest = TargetEquip; break;
			case EquipType.Hat: equipLast = Hero.Hat; Hero.Hat = TargetEquip; break;
			case EquipType.Shoe: equipLast = Hero.Shoe; Hero.Shoe = TargetEquip; break;
			}
			if(equipLast != null)
			{
				EquipManager.EquipsUesd.Remove(equipLast);
				EquipManager.EquipsBag.Add(equipLast);
				equipLast.Owner = (int)OwnerType.None;
			}
			EquipManager.EquipsBag.Remove(TargetEquip);
			EquipManager.EquipsUesd.Add(TargetEquip);
			TargetEquip.Owner = Hero.Index + 1;
			GlobalState.UpdateState();
			Main.ResetEquipList(Method);
			ShowUI(false);
		}
		AudioManager.Play(AudioList.UI_Equip);
	}

	/// <summary>
	/// Called from the confirmation dialog. For TakeOn methods the item is removed from the bag.
	/// For TakeOff methods it is cleared from the player's or hero's slot and removed from the used
	/// list. Each of these branches adds Level.Worth to the user's Chip and closes the panel.
	/// </summary>
	private void Sell()
	{
		if(Method == (int)PutMethod.TakeOnPlayer || Method == (int)PutMethod.TakeOnHero)
		{
			EquipManager.EquipsBag.Remove(TargetEquip);
			Data.UsersInfo.Chip += TargetEquip.Level.Worth;
			Main.ResetEquipList(Method);
			ShowUI(false);
		}
		else if(Method == (int)PutMethod.TakeOffPlayer)
		{
			switch(TargetEquip.Type)
			{
			case EquipType.Weapon: Player.Weapon = null; break;
			case EquipType.Chest: Player.Chest = null; break;
			case EquipType.Hat: Player.Hat = null; break;
			case EquipType.Shoe: Player.Shoe = null; break;
			}
			EquipManager.EquipsUesd.Remove(TargetEquip);
			Data.UsersInfo.Chip += TargetEquip.Level.Worth;
			GlobalState.UpdateState();
			Main.ResetEquipList(Method);
			ShowUI(false);
		}
		else if(Method == (int)PutMethod.TakeOffHero)
		{
			switch(TargetEquip.Type)
			{
			case EquipType.Weapon: Hero.Weapon = null; break;
			case EquipType.Chest: Hero.Chest = null; break;
			case EquipType.Hat: Hero.Hat = null; break;
			case EquipType.Shoe: Hero.Shoe = null; break;
			}
			EquipManager.EquipsUesd.Remove(TargetEquip);
			Data.UsersInfo.Chip += TargetEquip.Level.Worth;
			GlobalState.UpdateState();
			Main.ResetEquipList(Method);
			ShowUI(false);
		}
		AudioManager.Play(AudioList.UI_Clcik);
	}
	
	/// <summary>
	/// Unequips TargetEquip: clears the matching slot, moves the item from the used list to the bag
	/// and resets its owner to None. Only TakeOff methods act, matching the state in which UpdateUI
	/// shows the Remove button.
	/// </summary>
	private void Remove()
	{
		if(Method == (int)PutMethod.TakeOffPlayer)
		{
			switch(TargetEquip.Type)
			{
			case EquipType.Weapon: Player.Weapon = null; break;
			case EquipType.Chest: Player.Chest = null; break;
			case EquipType.Hat: Player.Hat = null; break;
			case EquipType.Shoe: Player.Shoe = null; break;
			}
			EquipManager.EquipsUesd.Remove(TargetEquip);
			EquipManager.EquipsBag.Add(TargetEquip);
			TargetEquip.Owner = (int)OwnerType.None;
			GlobalState.UpdateState();
			Main.ResetEquipList(Method);
			ShowUI(false);
		}
		else if(Method == (int)PutMethod.TakeOffHero)
		{
			switch(TargetEquip.Type)
			{
			case EquipType.Weapon: Hero.Weapon = null; break;
			case EquipType.Chest: Hero.Chest = null; break;
			case EquipType.Hat: Hero.Hat = null; break;
			case EquipType.Shoe: Hero.Shoe = null; break;
			}
			EquipManager.EquipsUesd.Remove(TargetEquip);
			EquipManager.EquipsBag.Add(TargetEquip);
			TargetEquip.Owner = (int)OwnerType.None;
			GlobalState.UpdateState();
			Main.ResetEquipList(Method);
			ShowUI(false);
		}
		AudioManager.Play(AudioList.UI_Equip);
	}
}
