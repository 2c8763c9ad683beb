/*
 * Builds an in-game debug panel, only on devices whose unique identifier appears in DeviceList; on
 * other devices the constructor returns early and ShowUI does nothing. Button handlers change time
 * scale, currencies, crit, cooldowns and level, or toggle an auto-attack coroutine run on the
 * GameUI. Each ShowUI call updates the FPS readout, the animation bars and the player's stat
 * label.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class DebugUI
{
	//控制界面

	GameUI GameUI;
	GameObject mGo;

	Transform UI;

	UIScrollBar Scroll;
	UILabel LabTimeScale;
	UILabel LabState;
	UILabel FPS;

	/// <summary>
	/// FPS sampling: frames and unscaled seconds accumulate until timeLeft runs out, then the
	/// average is shown and both reset.
	/// </summary>
	private float updateInterval = 0.5f;
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeLeft; // Left time for current interval
 
	Coroutine AttackCorout;
	
	/// <summary>
	/// Slot 0 holds the "LiYa" skeleton bar; the later slots hold one bar per sent hero.
	/// </summary>
	AnimationBar[] AnimBars = new AnimationBar[6];
	
	string[] DeviceList = {"YOUR_DEVICE_ID_1", "YOUR_DEVICE_ID_2"};

	bool isDev;

	public DebugUI (Transform ui, GameUI gameui)
	{
		string deviceKey = SystemInfo.deviceUniqueIdentifier;
		
		// isDev stays false unless the device identifier equals one of the listed entries.
		for (int i = DeviceList.Length - 1; i >= 0; i--) {
			if (deviceKey == DeviceList [i]) {
				isDev = true;
				break;
			}
		}
		
		if (!isDev) {
			return;
		}
		
		UI = ui;
		
		this.GameUI = gameui;
		mGo = UI.gameObject;
		
		
		Scroll = UI.Find ("TimeScale").GetComponent<UIScrollBar> ();
		// Change multiplies the bar value by 5, so 0.2 starts the game at time scale 1.00,
		// matching the initial label.
		Scroll.value = 0.2f;
		Scroll.onChange.Add (new EventDelegate (Change));
		
		LabTimeScale = UI.Find ("TimeScale/Thumb/Percent").GetComponent<UILabel> ();
		LabTimeScale.text = "1.00";
		
		FPS = UI.Find ("FPS").GetComponent<UILabel> ();
		
		LabState = UI.Find ("State").GetComponent<UILabel> ();
		
		UI.Find ("AutoAttack").GetComponent<UISprite> ().color = Color.gray;
		UI.Find ("CritFull").GetComponent<UISprite> ().color = Color.gray;
		
		AnimBars [0] = new AnimationBar (UI.Find ("Animation"), GameObject.Find ("LiYa").GetComponent<SkeletonAnimation> ());
		
		
		Transform quene = ui.Find ("Anims");
		HeroAI[] Heros = HeroManager.Instance.SendHeros;
		// Children of "Anims" pair with heroes by index; children beyond the hero count are
		// hidden.
		for (int i = 0; i < quene.childCount; i++) {
			if (i < Heros.Length) {
				AnimBars [i + 1] = new AnimationBar (quene.GetChild (i), Heros [i]);
			} else {				
				quene.GetChild (i).gameObject.SetActive (false);
			}			
		}
		
		
		// The "SceneName" object sits on the parent, so it stays clickable while the panel is
		// hidden and toggles it.
		UIEventListener.Get (UI.parent.Find ("SceneName").gameObject).onClick = Click;
		UIEventListener.Get (UI.Find ("AutoAttack").gameObject).onClick = AutoAttack;
		UIEventListener.Get (UI.Find ("CritFull").gameObject).onClick = CritFull;
		UIEventListener.Get (UI.Find ("ResetSkill").gameObject).onClick = ResetSkill;
		UIEventListener.Get (UI.Find ("ClearData").gameObject).onClick = ClearData;
		UIEventListener.Get (UI.Find ("CreateFairy").gameObject).onClick = CreateFairy;
		UIEventListener.Get(UI.Find ("PassLevel").gameObject).onClick = PassLevel;
		UIEventListener.Get(UI.Find ("GetGold").gameObject).onClick = GetGold;
		UIEventListener.Get(UI.Find ("GetDiamond").gameObject).onClick = GetDiamond;
		UIEventListener.Get(UI.Find ("GetChip").gameObject).onClick = GetChip;
	}

	void PassLevel(GameObject sender)
	{
		LevelManager.Instance.PassLevel();
	}

	void GetGold(GameObject sender)
	{
		// Multiplying gold by 1000 adds 999 times the old amount, which is what gets reported; for
		// example 5 gold becomes 5000 and 4995 is recorded as gained.
		GameStat.GetGold(Data.UsersInfo.Gold * 999);
		Data.UsersInfo.Gold *= 1000;
	}

	void GetDiamond(GameObject sender)
	{
		GameStat.GetDiamond(1000);
		Data.UsersInfo.Diamond += 1000;
	}

	void GetChip(GameObject sender)
	{
		GameStat.GetChip(1000);
		Data.UsersInfo.Chip += 1000;
	}
	
	void Change ()
	{
		// Scroll values 0 to 1 map to time scales 0 to 5; for example 0.5 gives 2.50.
		Time.timeScale = Scroll.value * 5;
		LabTimeScale.text = (Scroll.value * 5).ToString ("f2");		
	}
	
	void Click (GameObject sender)
	{		
		mGo.SetActive (!mGo.activeSelf);		
	}
	
	void AutoAttack (GameObject sender)
	{
		// A null AttackCorout means auto-attack is off; while on, canTouch2 is cleared and the
		// button turns red.
		if (AttackCorout == null) {
			PlayerCtl.Instance.canTouch2 = false;
			AttackCorout = GameUI.StartCoroutine (AutoAttack ());
			sender.GetComponent<UISprite> ().color = Color.red;
		} else {
			GameUI.StopCoroutine (AttackCorout);
			PlayerCtl.Instance.canTouch2 = true;
			AttackCorout = null;
			sender.GetComponent<UISprite> ().color = Color.gray;
		}
		
		AudioManager.Play (AudioList.UI_Clcik);
	}
	
	void CritFull (GameObject sender)
	{
		UISprite sprite = sender.GetComponent<UISprite> ();
		// The sprite color is the toggle state: gray means off, and a click sets CritRandom to 0
		// and turns it red.
		if (sprite.color == Color.gray) {
			PlayerCtl.Instance.CritRandom = 0;
			
			sprite.color = Color.red;
		} else {
			PlayerCtl.Instance.CritRandom = 100;		
			
			sprite.color = Color.gray;
		}
		
		AudioManager.Play (AudioList.UI_Clcik);
	}
	
	void ResetSkill (GameObject sender)
	{
		SkillManager.Instance.ResetSkill ();
	}
	
	void ClearData (GameObject sender)
	{		
		// Restores user info and stats from the Data instance, then nulls each manager's cached
		// data so the "Load" scene can rebuild it; TaskManager.Init, for one, reloads only when
		// TaskData is null.
		Data D = Data.Instance ();
		
		Data.UsersInfo = D._UsersInfo;
		Data.Stats = D._Stat;
		LevelManager.LevelNumber = 1;
		
		ShopManager.Data = null;
		EvolutionManager.EvoData = null;
		LevelManager.LevelList = null;
		EquipManager.EquipList = null;
		HeroManager.HeroDataList = null;
		HeroManager.HeroInfoList = null;
		PlayerManager.PlayData = null;
		PlayerManager.PlayInfo = null;
		TaskManager.TaskData = null;
		RankManager.Ranks = null;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Load");
	}
	
	void CreateFairy (GameObject sender)
	{
		LevelManager.Instance.CreateFairy ();
	}
	
	IEnumerator AutoAttack ()
	{
		LevelManager mgr = LevelManager.Instance;
		while (true) {
			// WaitForSeconds uses scaled time, so the attack rate follows the debug time scale; an
			// attack happens only while a current enemy exists.
			yield return new WaitForSeconds (0.1f);
			
			if (mgr.EnemyCurrent != null) {
				PlayerCtl.Instance.Attack ();
			}
		}
	}

	/// <summary>
	/// 显示状态
	/// </summary>
	public void ShowUI ()
	{
		if (!isDev) {
			return;
		}

		// Hidden panels skip all updates, including FPS sampling.
		if (!mGo.activeSelf) {
			return;
		}

		UpdateFPS ();
		
		for (int i = 0; i < AnimBars.Length; i++) {
			if (AnimBars [i] != null) {
				AnimBars [i].ShowUI ();	
			}
		}

		PlayerInfo playInfo = PlayerManager.PlayInfo;
		if (playInfo == null) {
			return;
		}
		
		LabState.text = string.Format ("伤害:{0}\n暴击率:{1}%\n暴击伤害:{2}x", 
			GHTool.ShowDoubleInShortString (playInfo.Damage), playInfo.Crit, playInfo.CritDamage);
	}
	
	void UpdateFPS ()
	{
		// Unscaled time keeps the FPS reading independent of the debug time scale. timeLeft starts
		// at 0, so the first call reports at once.
		timeLeft -= Time.unscaledDeltaTime;
		accum += Time.unscaledDeltaTime;
		++frames;

		if (timeLeft <= 0.0) {
			// For example, 30 frames over 0.5 seconds gives 60.0.
			float fps = frames / accum;

			FPS.text = string.Format ("FPS:{0:F1}", fps);
			
			// Adding the interval, rather than setting it, carries any overshoot into the next
			// window.
			timeLeft += updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}

	/// <summary>
	/// Shows one animation's progress as a label and a fill bar: the main character's Spine track,
	/// or a hero's attack timer.
	/// </summary>
	class AnimationBar
	{
		SkeletonAnimation Anim;
		UILabel LabAnim;
		UISprite SpriteAnim;
		
		HeroInfo Info;

		public AnimationBar (Transform ui, SkeletonAnimation anim)
		{
			Anim = anim;
			LabAnim = ui.Find ("Value").GetComponent<UILabel> ();
			SpriteAnim = ui.Find ("Bar").GetComponent<UISprite> ();
		}

		public AnimationBar (Transform ui, HeroAI hero)
		{
			Anim = hero.anim;
			Info = hero.Info;
			LabAnim = ui.Find ("Value").GetComponent<UILabel> ();
			SpriteAnim = ui.Find ("Bar").GetComponent<UISprite> ();
		}
			
		public void ShowUI ()
		{			
			//主角动画
			if (Info == null) {
				Spine.TrackEntry entry = Anim.state.GetCurrent (0);
				if (entry != null) {
					// The modulo wraps a looping track's elapsed time; for example, time 2.5 with
					// endTime 1 gives 0.5 and a half-filled bar.
					float time = entry.time % entry.endTime;
					LabAnim.text = string.Format ("{0}\n{1:f2}", Anim.state.ToString (), time);
					SpriteAnim.fillAmount = time / entry.endTime;
				}				
			} else {
				// For example, AttackCD 0.3 with AttackDuring 1.2 fills the bar to 0.25.
				float progress = Info.AttackCD / Info.AttackDuring;
				LabAnim.text = string.Format ("{0:f2}s", Info.AttackCD);
				SpriteAnim.fillAmount = progress;
			}
		}
		
	}

}
