/*
 * Shows a skill's name, icon and localized description in a panel that slides in and out with the
 * "ShowGold" animation. While the panel is shown, gameplay and touch input on the player are
 * paused, and closing it restores both.
 */
using UnityEngine;

public class DescUI
{			
	Transform UI;
	GameObject mGo;
	Animation Anim;

	//奖励信息
	UILabel TitleLab;
	UISprite Icon;
	UILabel DescLab;

	/// <summary>
	/// Showing plays this clip forward from 0, and hiding plays it backward from 1.
	/// </summary>
	const string AnimName = "ShowGold";

	public DescUI (Transform ui, GameUI game)
	{
		
		UI = ui;
		mGo = UI.gameObject;
		Anim = UI.GetComponent<Animation> ();
		
		TitleLab = UI.Find ("Gold/Title/").GetComponent<UILabel> ();
		Icon = UI.Find ("Gold/Icon").GetComponent<UISprite> ();
		DescLab = UI.Find ("Gold/Scroll View/Desc").GetComponent<UILabel> ();

		UIEventListener.Get (UI.Find ("Gold/Btn_Close").gameObject).onClick = delegate {			
			AudioManager.Play (AudioList.UI_Close);
			ShowUI (false);			
		};
	}

	public void ShowUI (SkillInfo info)
	{
		TitleLab.text = Internation.GetProperty (info.SpriteName);			
		Icon.spriteName = info.SpriteName;	
		
		// The localized title and description are looked up under keys built from the skill's
		// sprite name.
		TitleLab.text = Internation.GetProperty ("SkillName-" + info.SpriteName);
		DescLab.text = Internation.GetProperty ("SkillDesc-" + info.SpriteName);
		
		//显示界面
		ShowUI (true);
	}

	/// <summary>
	/// 显示UI
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	private void ShowUI (bool isShow)
	{	
		// Calls made while the clip is still playing are ignored, so a show or close cannot
		// interrupt a slide in progress.
		if (Anim.isPlaying) {
			return;
		}

		if (isShow) {	
			LevelManager.Instance.GamePlay = false;
			PlayerCtl.Instance.canTouch = false;
			// The object is activated before the forward play; hiding leaves it active at the end
			// of the reverse play.
			mGo.SetActive (true);
			
			Anim [AnimName].normalizedTime = 0;
			Anim [AnimName].speed = 1;
			Anim.Play (AnimName);		
			AudioManager.Play (AudioList.UI_Slide);			

		} else {
			Anim [AnimName].normalizedTime = 1;
			Anim [AnimName].speed = -1;
			Anim.Play (AnimName);	

			LevelManager.Instance.GamePlay = true;
			PlayerCtl.Instance.canTouch = true;
		}

		
	}
}
