/*
 * The start's scene builders: each creates a scene's root objects with the game's components, in the
 * order their Start must run, the children that loops count and the objects that start inactive.
 * Everything else the game finds by path is a placeholder that the stand-in engine creates.
 */
using UnityEngine;

/// <summary>
/// The builders of the scenes Load, Menu and Game.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Load: loading bar, name entry (shown by the ShowName clip), and the services that stay across scenes.
	/// </summary>
	public static void Load()
	{
		GameObject ui = new GameObject("LoadUI");
		Child(ui, "Main/Dialog", false).AddComponent<UICallback>();
		GameObject main = Child(ui, "Main", true);
		main.AddComponent<AnimEventReceiver>();
		Animation anim = main.AddComponent<Animation>();
		anim.AddClip(Event(new AnimationClip(), 0.5f, "SetActive", Child(ui, "Main/Loading", true)), "HideLoading");
		anim.AddClip(Event(new AnimationClip(), 0, "Show", Child(ui, "Main/EnterName", false)), "ShowName");
		ui.AddComponent<LoadUI>();

		new GameObject("Bmob").AddComponent<Bmob>();
		GameObject share = new GameObject("ShareManager");
		share.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
		share.AddComponent<ShareManager>();

		Common();
	}

	/// <summary>
	/// Menu: the managers in the loading order, then the screens.
	/// </summary>
	public static void Menu()
	{
		new GameObject("ShopManager").AddComponent<ShopManager>();
		new GameObject("EvolutionManager").AddComponent<EvolutionManager>();
		new GameObject("EquipManager").AddComponent<EquipManager>();
		new GameObject("HeroManager").AddComponent<HeroManager>();
		new GameObject("PlayerManager").AddComponent<PlayerManager>();
		new GameObject("TaskManager").AddComponent<TaskManager>();

		GameObject ui = new GameObject("MainUI");
		Child(ui, "Main/Home", true).AddComponent<UICallback>();
		foreach (string screen in new string[] { "Player", "Hero", "Team", "Task", "Rank", "Challenge", "Setting", "Equip", "Dialog", "Shop", "Player/Evolute" })
		{
			Child(ui, "Main/" + screen, false).AddComponent<UICallback>();
		}
		foreach (string panel in new string[] { "Player/Role/EnterName", "Player/ListPanel/EquipList", "Player/ListPanel/ArtifactList", "Hero/ListPanel/EquipList" })
		{
			Child(ui, "Main/" + panel, false);
		}
		// The Equip screen's clips Show, Show2 and Show3 bring in its item, level-up and artifact panels.
		GameObject equip = Child(ui, "Main/Equip", false);
		equip.AddComponent<AnimEventReceiver>();
		Animation equipAnim = equip.AddComponent<Animation>();
		equipAnim.AddClip(Event(new AnimationClip(), 0, "Show", Child(equip, "Item", false)), "Show");
		equipAnim.AddClip(Event(new AnimationClip(), 0, "Show", Child(equip, "LevelUp", false)), "Show2");
		equipAnim.AddClip(Event(new AnimationClip(), 0, "Show", Child(equip, "Artifact", false)), "Show3");
		for (int i = 0; i < 7; i++)
		{
			Child(ui, "Main/Challenge/Days/Day" + i, true);
		}
		Child(ui, "Main/Offline", false).AddComponent<AnimEventReceiver>();
		ui.transform.Find("Main/Offline/GoldMask/Target").localPosition = new Vector3(-500, 325, 0);
		Child(ui, "Main/Guide", false);
		Child(ui, "Main/CutScene", true).AddComponent<CutSceneUI>();
		ui.AddComponent<MainUI>();

		new GameObject("GuideManager").AddComponent<GuideManager>();
		new GameObject("QualityManager").AddComponent<QualityManager>();
		new GameObject("Timer").AddComponent<Timer>();
		new GameObject("UILock").AddComponent<UILock>();
		Common();
	}

	/// <summary>
	/// Game: the level, the player, heroes, skills, the avatar, then the battle UI and the scene.
	/// </summary>
	public static void Game()
	{
		new GameObject("LevelManager").AddComponent<LevelManager>();

		GameObject player = new GameObject("LiYa");
		for (int i = 0; i < 5; i++)
		{
			Child(player, "Trail" + i, true);
		}
		foreach (string fx in new string[] { "CritUp", "SpeedUp", "CritPowerUp" })
		{
			Child(player, "Fx/" + fx, false);
		}
		player.AddComponent<PlayerCtl>();

		new GameObject("HeroManager").AddComponent<HeroManager>();
		new GameObject("SkillManager").AddComponent<SkillManager>();

		GameObject avatar = new GameObject("Avatar");
		for (int i = 0; i < 5; i++)
		{
			Child(avatar, "Trail" + i, true);
		}
		avatar.AddComponent<AvatarAI>();

		new GameObject("GuideManager").AddComponent<GuideManager>();

		GameObject ui = new GameObject("MainUI");
		for (int i = 0; i < 8; i++)
		{
			Child(ui, "Main/SkillBar/Skill" + i, true);
		}
		for (int i = 0; i < 6; i++)
		{
			Child(ui, "Main/Buffs/Buff" + i, true);
		}
		Child(ui, "Main/HUD", true).AddComponent<HUD>();
		Child(ui, "Main/CutScene", true).AddComponent<CutSceneUI>();
		Child(ui, "Main/Menu", false).AddComponent<AnimEventReceiver>();
		GameObject report = Child(ui, "Main/ReportWin", false);
		report.AddComponent<AnimEventReceiver>();
		AnimationClip showReport = report.AddComponent<Animation>().clip;
		for (int i = 1; i <= 3; i++)
		{
			// The ShowReport clip shows the three chests at its start, so a chest picked at once stays picked.
			Event(showReport, 0, "Show", Child(report, "Chest_" + i, true));
		}
		foreach (string shownLater in new string[] { "ChestOpen", "CDTime", "CDTime2", "Btn_Replay", "Btn_Menu", "Btn_Next" })
		{
			Child(report, shownLater, false);
		}
		// The Desc's clip shows it when played forward and hides it when played back to its start.
		GameObject desc = Child(ui, "Main/Desc", false);
		desc.AddComponent<AnimEventReceiver>();
		Event(desc.AddComponent<Animation>().clip, 0, "Show", desc);
		Child(ui, "Main/Dialog", false).AddComponent<UICallback>();
		Child(ui, "Main/Guide", false);
		Child(ui, "Main/DebugWin", false);
		ui.AddComponent<GameUI>();

		GameObject scene = new GameObject("Scene");
		Child(scene, "Bg", true);
		new GameObject("OneKeyKill");

		GameObject touch = new GameObject("TouchArea");
		touch.tag = Tag.Touch;
		touch.layer = Layer.Touch;
		touch.transform.position = new Vector3(0, 0, 10);
		BoxCollider2D area = touch.AddComponent<BoxCollider2D>();
		area.size = new Vector2(12.8f, 7.2f);
		area.isTrigger = true;

		GameObject ground = new GameObject("Ground");
		ground.transform.position = new Vector3(0, -2.32f, 0);
		ground.AddComponent<BoxCollider2D>().size = new Vector2(30, 1);

		new GameObject("QualityManager").AddComponent<QualityManager>();
		new GameObject("UILock").AddComponent<UILock>();
		Common();
	}

	/// <summary>
	/// What every scene holds last: the phone's back key, the static event reset, the camera; its music starts.
	/// </summary>
	static void Common()
	{
		AudioManager.SwitchBGM();
		new GameObject("PhoneListener").AddComponent<PhoneListener>();
		new GameObject("DelegateManager").AddComponent<DelegateManager>();

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
	}

	/// <summary>
	/// Adds to the clip an event at time that calls function of the object's receiver with target; returns the clip.
	/// </summary>
	static AnimationClip Event(AnimationClip clip, float time, string function, GameObject target)
	{
		clip.AddEvent(new AnimationEvent { time = time, functionName = function, objectReferenceParameter = target });
		return clip;
	}

	/// <summary>
	/// The child at path under root, created on the way, set active or not before components are added.
	/// </summary>
	static GameObject Child(GameObject root, string path, bool active)
	{
		GameObject go = root.transform.Find(path).gameObject;
		go.SetActive(active);
		return go;
	}
}
