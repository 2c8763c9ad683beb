/*
 * Runs the end-of-level reward screen. LevelManager.PassEvent calls PassEvent, which plays
 * "ShowReport" and starts ChestCD. ChestCD waits for the animation to finish, then counts down
 * from 3. If the player has not picked one of the three chests by then, it picks one at random.
 * ChoiseChest draws a drop, credits it to the user data, shows it and starts ButtonCD. ButtonCD
 * either starts the first-game guide, or, after 2s, counts down from 5 and calls NextLevel. The
 * shared isOpen flag limits each report to one opened chest. CountDownCor lets the Next button
 * stop the automatic countdown.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 遊戲戰報-訊息控制
/// </summary>
public class ReportUI
{
    //遊戲UI
    private GameUI GameUI;
    private CutSceneUI CutScene;

    //公版設定
    private Transform UI;
    private Animation Anim;


	//開始的倒數
	private UIPlayTween TweenCDTime;
	private UISprite SpriteCD;

	//按鈕倒數
	private UIPlayTween TweenCDTime2;
	private UILabel BtnCDLab;
	private Coroutine CountDownCor;

    //寶箱內容
    private GameObject ChestOpen;

    //獎勵icon
    private UISprite Icon;
    private UISprite Lv;

    //獎勵icon展示動畫
    private UIPlayTween IconTween;

    //政值相關
    private GameObject ParamObj;
    private UILabel Param;

    //裝備星星相關
    private GameObject StarObj;
    private GameObject[] Stars;

    //三個按鈕
    private GameObject BtnReplay;
    private GameObject BtnMenu;
    private GameObject BtnNext;

    private bool isOpen;

    /// <summary>
    /// 遊戲戰報
    /// </summary>
    public ReportUI(Transform ui, GameUI gameUI)
    {
        UI = ui;
        GameUI = gameUI;

        CutScene = UI.parent.Find("CutScene").GetComponent<CutSceneUI>();

        TweenCDTime = UI.Find("CDTime").GetComponent<UIPlayTween>();
		SpriteCD = UI.Find("CDTime").GetComponent<UISprite>();

		TweenCDTime2 = UI.Find("CDTime2").GetComponent<UIPlayTween>();
		BtnCDLab = UI.Find("CDTime2").GetComponent<UILabel>();

        ChestOpen = UI.Find("ChestOpen").gameObject;
        Icon = UI.Find("ChestOpen/Mask/Item").GetComponent<UISprite>();
        Lv = UI.Find("ChestOpen/Mask/Item/Lv").GetComponent<UISprite>();
        IconTween = Icon.GetComponent<UIPlayTween>();
        ParamObj = UI.Find("ChestOpen/Mask/Item/Param").gameObject;
        Param = ParamObj.GetComponent<UILabel>();

        StarObj = UI.Find("ChestOpen/Mask/Item/Stars").gameObject;
        UI.Find("Title").GetComponent<UILabel>().text = Internation.GetProperty("TxtReward");

        // The first five children of the Stars object become the star slots, so it needs at least
        // five children.
        Stars = new GameObject[5];
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i] = StarObj.transform.GetChild(i).gameObject;
        }

        Anim = UI.GetComponent<Animation>();
        // Sound events are added to the clip once, here in the constructor, at fixed times: two
        // notices, then three chest sounds.
        AddEvent(0.30f, AudioList.UI_Notice01);
        AddEvent(0.60f, AudioList.UI_Notice03);
        AddEvent(1.00f, AudioList.UI_ShowChest);
        AddEvent(1.20f, AudioList.UI_ShowChest);
        AddEvent(1.40f, AudioList.UI_ShowChest);

        BtnReplay = UI.Find("Btn_Replay").gameObject;
        BtnMenu = UI.Find("Btn_Menu").gameObject;
        BtnNext = UI.Find("Btn_Next").gameObject;

        BtnReplay.GetComponentInChildren<UILabel>().text = Internation.GetProperty("TxtBtnReplay");
        BtnMenu.GetComponentInChildren<UILabel>().text = Internation.GetProperty("TxtBtnMenu");
        BtnNext.GetComponentInChildren<UILabel>().text = Internation.GetProperty("TxtBtnNext");

        //掛成功的事件
        UIController.RegisteredCallBack(BtnReplay.transform, Replay);
        UIController.RegisteredCallBack(BtnMenu.transform, BackMenu);
        UIEventListener.Get(BtnNext).onClick = NextLevel;

		//寶箱選擇
		UIEventListener.Get(UI.Find("Chest_1").gameObject).onClick = (go) => {ChoiseChest(go, 1);};
		UIEventListener.Get(UI.Find("Chest_2").gameObject).onClick = (go) => {ChoiseChest(go, 2);};
		UIEventListener.Get(UI.Find("Chest_3").gameObject).onClick = (go) => {ChoiseChest(go, 3);};


        LevelManager.PassEvent += PassEvent;
    }

    //玩家通關事件
    public void PassEvent()
    {
		// Resetting isOpen allows a new chest choice for this report. Touch stays blocked until
		// NextLevel turns it back on.
		isOpen = false;
		PlayerCtl.Instance.canTouch = false;

        UI.gameObject.SetActive(true);
        Anim.Play("ShowReport");
		GameUI.StartCoroutine(ChestCD());
    }

    private void AddEvent(float time, AudioClip clip)
    {
        AnimationEvent evt = new AnimationEvent();
        evt.time = time;
        evt.functionName = "PlaySound";
        evt.objectReferenceParameter = clip;
        Anim.clip.AddEvent(evt);
    }

	//選則寶箱
	private void ChoiseChest(GameObject Chest, int index)
	{
		// Guards against a second chest being opened, whether by a click or by the random pick in
		// ChestCD.
		if(isOpen)
			return;

		isOpen = true;

		SpriteCD.gameObject.SetActive(false);
		//取得展示資訊
		Chest.SetActive(false);
        // The reward panel is moved to the chosen chest's x position.
        ChestOpen.transform.localPosition = new Vector3(Chest.transform.localPosition.x, 0, 0);

        DropItem drop = LevelManager.Instance.GenerateDropItem();
        switch(drop.Type)
        {
            //金幣
			case DropItem.DropType.Gold:
                ParamObj.SetActive(true);
                StarObj.SetActive(false);

                Icon.spriteName = "Item_Gold";

				// Example: Param 100 with a gold power of 2 gives 200, and a GoldIncrease of 0.5
				// raises that to 300.
				double gold = drop.Param * LevelManager.Instance.GetGoldPower();

				//遺物
				if(GlobalState.PlayerState.GoldIncrease > 0)
				{
					gold += gold * GlobalState.PlayerState.GoldIncrease;
				}

				Param.text = GHTool.ShowDoubleInShortString(gold);

				GameStat.GetGold(gold);
				Data.UsersInfo.Gold += gold;
				break;
            //晶片
			case DropItem.DropType.Chip:
                ParamObj.SetActive(true);
                StarObj.SetActive(false);

                Icon.spriteName = "Item_Chip";

				// Chip power is added, not multiplied, and the sum is truncated. Example: Param 3
				// plus 1.5 gives 4, and a ChipIncrease of 0.5 adds (int)2, giving 6.
				int chip = (int)(drop.Param + LevelManager.Instance.GetChipPower());

				//遺物
				if(GlobalState.PlayerState.ChipIncrease > 0)
				{
					chip += (int)(chip * GlobalState.PlayerState.ChipIncrease);
				}

				Param.text = string.Format("x {0}", chip);

				Data.UsersInfo.Chip += chip;
				GameStat.GetChip(chip);
				break;

			//其他道具
			case DropItem.DropType.Equip:
				Equip equip = EquipManager.GetEquip(drop.ItemID, drop.Lv);

				Icon.spriteName = equip.Icon;
				
				//遺物
				if(equip.Type == EquipType.Artifact)
				{
	                // drop.Lv is shown plus one, so Lv 0 displays as "Lv.1".
	                Param.text = string.Format("Lv.{0}", drop.Lv+1);
	                ParamObj.SetActive(true);
	                StarObj.SetActive(false);

					EquipManager.ArtifactList.Add(equip);

					Data.UsersInfo.NewArtifact = true;
					GameStat.GetArtifact();

					//更新管理
					GlobalState.UpdateState();
					SkillManager.Instance.ApplySkill();
				}
				//武器
				else
				{
		            ParamObj.SetActive(false);
		            StarObj.SetActive(true);

					for(int i=0; i<Stars.Length; i++)
					{
						// Star i shows when drop.Lv >= i. Lv 0 lights one star and Lv 4 lights all
						// five.
						Stars[i].SetActive(drop.Lv >= i);
					}

                    Lv.spriteName = "ItemLv" + equip.Lv;

					EquipManager.EquipsBag.Add(equip);
                    //寫入醒目提示
                    Data.UsersInfo.NewEquip = true;
				}
				break;
        }

		//動畫效果
		ChestOpen.SetActive(true);
        UIController.Show(IconTween);

        AudioManager.Play(AudioList.UI_OpenChest);

		CountDownCor = GameUI.StartCoroutine(ButtonCD());
	}

    //寶箱倒數
    private IEnumerator ChestCD()
    {
        //開始倒數
		while(Anim.isPlaying)
		{
			// Waits one frame at a time until "ShowReport" has finished playing.
			yield return 0;
		}

        float cd = 3f;

        // Index 2 shows "CD_3". As cd falls below 2 and then below 1, (int)cd changes to 1 and
        // then 0, showing "CD_2" and then "CD_1". Each change replays the tween and the sound.
        int CDindex = 2;
        SpriteCD.spriteName = "CD_" + (CDindex+1);
        UIController.Show(TweenCDTime);
        AudioManager.Play(AudioList.UI_CountDown);

        while(cd > 0)
		{
			cd -= Time.deltaTime;

			if(cd > 0 && CDindex != (int)cd)
			{
				CDindex = (int)cd;
                SpriteCD.spriteName = "CD_" + (CDindex+1);
                UIController.Show(TweenCDTime);
		        AudioManager.Play(AudioList.UI_CountDown);
			}

            //倒數區間如果被選擇 就跳出
            if(isOpen)
            {
                SpriteCD.gameObject.SetActive(false);
                break;
            }
				
			yield return 0;
		}


		//挑選隨機寶箱
		if(!isOpen)
		{
			// The integer Random.Range excludes its upper bound, so index is 1, 2 or 3, matching
			// Chest_1 to Chest_3.
			int index = Random.Range(1, 4);
			ChoiseChest(UI.Find("Chest_" + index).gameObject, index);
		}
    }

	//按鈕倒數
	IEnumerator ButtonCD()
	{
		UIController.Show(UI.Find("Btn_Replay").GetComponent<UIPlayTween>());
		UIController.Show(UI.Find("Btn_Menu").GetComponent<UIPlayTween>());
		UIController.Show(UI.Find("Btn_Next").GetComponent<UIPlayTween>());

        //如果是第一次玩 播放完動畫後 就執行引導
        if(!Data.UsersInfo.Guide_FirstGame)
        {
            GuideManager.Instance.ShowStep();
        }
        //否則 就直接進下一關
        else
        {
    		yield return new WaitForSeconds(2f);

            // The label shows 5 down to 1, one second each, using the same index scheme as
            // ChestCD.
            float cd = 5f;

			int CDindex = ((int)cd-1);
            BtnCDLab.text = (CDindex+1).ToString();
            UIController.Show(TweenCDTime2);
	        AudioManager.Play(AudioList.UI_CountDown);

    		while(cd > 0)
    		{
    			cd -= Time.deltaTime;

    			if(cd > 0 && CDindex != (int)cd)
    			{
    				CDindex = (int)cd;
    				BtnCDLab.text = (CDindex+1).ToString();
                    UIController.Show(TweenCDTime2);
        	        AudioManager.Play(AudioList.UI_CountDown);
    			}
    				
    			yield return 0;
    		}

    		//cd到0 下一關
    		NextLevel(null);
        }

        CountDownCor = null;
	}

    //下一關按鈕事件 (按鈕 OR CD計時結束)
    private void NextLevel(GameObject sender)
    {
		// Pressing Next during the countdown stops ButtonCD, so it cannot call NextLevel a second
		// time.
		if(CountDownCor != null)
			GameUI.StopCoroutine(CountDownCor);
        LevelManager.Instance.NextLevel();
        // Every report element is hidden so the next PassEvent starts from a clean panel. Touch
        // input is turned back on here.
        ChestOpen.SetActive(false);
		SpriteCD.gameObject.SetActive(false);
        BtnCDLab.gameObject.SetActive(false);
        BtnReplay.SetActive(false);
        BtnMenu.SetActive(false);
        BtnNext.SetActive(false);
		UI.gameObject.SetActive(false);
		PlayerCtl.Instance.canTouch = true;
        AudioManager.Play(AudioList.UI_Clcik);
    }

    //重玩
    private void Replay()
    {
        // Ignored while the cut scene is locked.
        if(CutScene.isLock)
            return;

        AudioManager.Play(AudioList.UI_Clcik);
        CutScene.Show("Game");
    }

    //回主選單
    private void BackMenu()
    {
        if(CutScene.isLock)
            return;

        AudioManager.Play(AudioList.UI_Clcik);
        CutScene.Show("Menu");
    }
}
