/*
 * Drives a single popup that can show a message with an OK button, a Yes/No choice, or an exit
 * confirmation. Each variant sets the text, shows only its buttons, registers their click handlers
 * and slides the panel in; the handlers run the caller's callback and then slide it out. The phone
 * back event opens the exit dialog, and a language change relabels the buttons.
 */
using UnityEngine;


public class DialogUI
{
	public static DialogUI Instance;

	Transform UI;
	GameObject mGo;
	Animation Anim;

	GameObject BtnOk;
	GameObject BtnYes;
	GameObject BtnNo;

	UILabel Text;

	public DialogUI (Transform ui)
	{
		// The static Instance refers to the most recently constructed dialog.
		Instance = this;

		UI = ui;
		mGo = UI.gameObject;
		Anim = UI.GetComponent<Animation> ();

		Text = UI.Find ("Panel/Text").GetComponent<UILabel> ();
		BtnOk = UI.Find ("Panel/BtnOk").gameObject;
		BtnYes = UI.Find ("Panel/BtnYes").gameObject;
		BtnNo = UI.Find ("Panel/BtnNo").gameObject;

		// Each back event opens the exit dialog with ExitGame as its Yes action and nothing for
		// No.
		PhoneListener.BackEvent += delegate {
			ShowDialog_Exit (Internation.GetProperty ("ExitGame"), ExitGame, null);			
		};

		// Subscribing relabels the buttons on each language change; the direct call labels them
		// right away.
		Internation.InitEvent += InitLanguage;	
		InitLanguage ();
	}

	void InitLanguage ()
	{
		UI.Find ("Panel/BtnOk/Txt").GetComponent<UILabel> ().text = Internation.GetProperty ("TxtOk");
		UI.Find ("Panel/BtnYes/Txt").GetComponent<UILabel> ().text = Internation.GetProperty ("TxtYes");
		UI.Find ("Panel/BtnNo/Txt").GetComponent<UILabel> ().text = Internation.GetProperty ("TxtNo");
	}

	/// <summary>
	/// 显示UI
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	private void ShowUI (bool isShow)
	{
		if (isShow) {
			mGo.SetActive (true);
			Anim ["Show"].normalizedTime = 0;
			Anim ["Show"].speed = 1;
			Anim.Play ("Show");		
			AudioManager.Play (AudioList.UI_ShowWin);					
			
		} else {
			Anim ["Show"].normalizedTime = 1;
			Anim ["Show"].speed = -1;
			Anim.Play ("Show");
			AudioManager.Play (AudioList.UI_Close);		
		}

		// Every show or hide calls UILock.Lock with its default time, which enables the blocking
		// collider for half a second.
		UILock.Lock ();
	}

	/// <summary>
	/// 弹出提示消息。
	/// </summary>
	public void ShowMessage (string text, EventDelegate.Callback callback = null)
	{
		Text.text = text;

		BtnOk.SetActive (true);
		BtnYes.SetActive (false);
		BtnNo.SetActive (false);

		// The caller's callback runs before the dialog starts to slide out.
		UIController.RegisteredCallBack (BtnOk.transform, () => {						
			if (callback != null) {
				callback ();
			}
			ShowUI (false);			
		}, AudioList.UI_Clcik);

		ShowUI (true);
	}

	/// <summary>
	/// 弹出对话框 需要选择Yes or No。
	/// </summary>
	public void ShowDialog (string text, EventDelegate.Callback callback_yes, EventDelegate.Callback callback_no = null)
	{
		Text.text = text;
		
		BtnOk.SetActive (false);
		BtnYes.SetActive (true);
		BtnNo.SetActive (true);
		
		UIController.RegisteredCallBack (BtnYes.transform, () => {			
			if (callback_yes != null) {
				callback_yes ();
			}
			ShowUI (false);
		}, AudioList.UI_Clcik);
		
		UIController.RegisteredCallBack (BtnNo.transform, () => {			
			if (callback_no != null) {
				callback_no ();
			}
			ShowUI (false);
		}, AudioList.UI_Clcik);
		
		ShowUI (true);
	}

	/// <summary>
	/// Shows the dialog exit.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="callback_yes">Callback yes.</param>
	/// <param name="callback_no">Callback no.</param>
	public void ShowDialog_Exit (string text, EventDelegate.Callback callback_yes, EventDelegate.Callback callback_no)
	{
		Text.text = text;
		
		BtnOk.SetActive (false);
		BtnYes.SetActive (true);
		BtnNo.SetActive (true);
		
		// Unlike ShowDialog, the exit Yes handler does not hide the dialog; only No closes it.
		UIController.RegisteredCallBack (BtnYes.transform, () => {			
			if (callback_yes != null) {
				callback_yes ();
			}			
		}, AudioList.UI_Clcik);
		
		UIController.RegisteredCallBack (BtnNo.transform, () => {			
			if (callback_no != null) {
				callback_no ();
			}
			ShowUI (false);
		}, AudioList.UI_Clcik);
		
		ShowUI (true);
	}

	/// <summary>
	/// Exits the game.
	/// </summary>
	void ExitGame ()
	{			
		// Saves the offline time as DateTime ticks and the current total DPS with the other user
		// data, then removes both button handlers so neither can fire again.
		Data.UserInfo userInfo = Data.UsersInfo;
		userInfo.OfflineTime = System.DateTime.Now.Ticks;
		userInfo.OfflineDPS = HeroManager.GetTotalDPS ();
		//保存成就进度
		Data.SaveData ();

		UIEventListener.Get (BtnYes).onClick = null;
		UIEventListener.Get (BtnNo).onClick = null;

		// ExitTime is set to 4 after saving.
		PhoneListener.ExitTime = 4;
	}

}
