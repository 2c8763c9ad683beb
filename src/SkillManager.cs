/*
 * Counts down skill cooldowns each frame, fires skills from pooled objects, and tracks the ones
 * with a duration in UsingSkills. A repeat use of an active skill restarts that instance instead
 * of spawning another one. When the scene is destroyed, active effects are ended and every
 * KeepTime is reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillManager : MonoBehaviour
{

	public static SkillManager Instance;
		
	List<SkillInfo> Skills;

	public List<Skill> UsingSkills;


	// Use this for initialization
	void Start ()
	{
		Instance = this;

		// Skills stays null when the player has no skill list; Update and OnDestroy then return
		// early.
		if (PlayerManager.PlayInfo.Skills != null) {
			Skills = PlayerManager.PlayInfo.Skills;
		}

		UsingSkills = new List<Skill> ();
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (Skills == null) {
			return;
		}
		//计算时间
		for (int i = 0; i < Skills.Count; i++) {
			SkillInfo info = Skills [i];

			// LastTime is the cooldown left; it is reduced by scaled frame time and clamped at 0
			// so it never goes negative.
			if (info.LastTime > 0) {
				info.LastTime -= Time.deltaTime;
				if (info.LastTime < 0) {
					info.LastTime = 0;
				}
			}
		}

		//计算时间
		for (int i = UsingSkills.Count - 1; i >= 0; i--) {
			Skill skill = UsingSkills [i];

			if (skill.Info.KeepTime <= 0) {
				UsingSkills.RemoveAt (i);
			}
		}	
	}

	/// <summary>
	/// 使用技能按钮
	/// </summary>
	/// <param name="index">Index.</param>
	public void UseSkill (int index)
	{
		SkillInfo info = Skills [index];
		UseSkill (info);

		AudioClip sound = null;
		// Sounds depend on the button index, not the skill; indices without a case play nothing.
		switch (index) {
		case 0:
			sound = AudioList.FX_Skill1;
			break;
		case 1:
			sound = AudioList.FX_Skill1;
			break;
		case 3:
			sound = AudioList.FX_Skill4;
			break;
		case 4:
			sound = AudioList.FX_Skill3;
			break;
		case 5:
			sound = AudioList.FX_Skill2;
			break;
		case 6:
			sound = AudioList.FX_Skill3;
			break;
		}

		if (sound != null) {
			AudioManager.Play (sound);
		}
			
	}

	public void UseSkill (SkillInfo info)
	{
		bool isSkillUsing = false;

		for (int i = 0; i < UsingSkills.Count; i++) {
			Skill item = UsingSkills [i];
			// A skill matches by ID; it is ended, re-initialized with the new info and fired again
			// in place.
			if (item.Info.ID == info.ID) {				
				isSkillUsing = true;
				//技能刷新
				item.EndSkill ();
				item.Init (info);
				item.UseSkill ();
				break;
			}
		}

		if (!isSkillUsing) {

			// The pool is keyed by skill ID, and the object is initialized before it is activated.
			GameObject go = PoolManager.GetObject (info.ID);
			Skill s = go.GetComponent<Skill> ();
			s.Init (info);
			s.gameObject.SetActive (true);
			s.UseSkill ();

			// Skills without a positive During are fired but not tracked.
			if (s.Info.During > 0) {				
				UsingSkills.Add (s);
			}
		}
	}

	public void OnDestroy ()
	{
		if (Skills == null) {
			return;
		}

		//场景结束恢复所效果
		for (int i = 0; i < UsingSkills.Count; i++) {
			Skill s = UsingSkills [i];
			s.EndSkill ();
		}
		//重置时间
		for (int i = 0; i < Skills.Count; i++) {
			SkillInfo info = Skills [i];
			// KeepTime is cleared so active durations do not carry into the next scene.
			info.KeepTime = 0;
		}
	}

	/// <summary>
	/// 重置所有冷却时间
	/// </summary>
	public void ResetSkill ()
	{
		for (int i = 0; i < Skills.Count; i++) {
			SkillInfo info = Skills [i];
			info.LastTime = 0;
		}
	}

	/// <summary>
	/// 启用一些技能
	/// </summary>
	public void ApplySkill ()
	{
		// Restarts the effects of every tracked skill.
		for (int i = 0; i < UsingSkills.Count; i++) {
			UsingSkills [i].StartSkill ();
		}
	}

}
