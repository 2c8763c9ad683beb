/*
 * Runs a show/hide slide animation for a transition overlay and attaches one-shot animation
 * events, so that when a slide finishes, CutSceneCallBack runs a stored callback and can load a
 * new scene asynchronously. Show, Hide and the callback share the clip's event list and the
 * callback field.
 */
using UnityEngine;

public class CutSceneUI : MonoBehaviour
{
	Animation Anim;

	EventDelegate.Callback callback;

	public bool isLock;

	// Use this for initialization
	void Start ()
	{
		Anim = transform.GetComponent<Animation> ();
	}

	/// <summary>
	/// 增加时间事件
	/// </summary>
	void AddEvent (float time, string sceneName)
	{
		// The event calls CutSceneCallBack by name on this object, passing sceneName; time is in
		// clip seconds.
		AnimationEvent eventEnter = new AnimationEvent ();
		eventEnter.time = time;
		eventEnter.functionName = "CutSceneCallBack";
		eventEnter.stringParameter = sceneName;
		
		Anim.clip.AddEvent (eventEnter);
	}

	/// <summary>
	/// 显示UI
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowUI (bool isShow, string animName = "Show")
	{
		if (isShow) {
			isLock = true;
			Anim [animName].normalizedTime = 0;
			Anim [animName].speed = 1;
			Anim.Play (animName);
			AudioManager.Play (AudioList.UI_Slide);
		} else {
			// Hiding plays the same clip backward from its end, so an event at time 0 fires when
			// the hide finishes.
			Anim [animName].normalizedTime = 1;
			Anim [animName].speed = -1;
			Anim.Play (animName);	
			AudioManager.Play (AudioList.UI_Slide);	
		}
	}

	/// <summary>
	/// 显示
	/// </summary>
	public void Show (string sceneName = null)
	{
		if (sceneName != null) {			
			AddEvent (1.0f, sceneName);			
		}	

		ShowUI (true);
	}

	/// <summary>
	/// 隐藏
	/// </summary>
	public void Hide (EventDelegate.Callback call = null)
	{
		if (call != null) {
			callback = call;
			AddEvent (0f, string.Empty);
		}

		ShowUI (false);
	}

	public void CutSceneCallBack (string sceneName)
	{		
		if (callback != null) {
			callback ();
		}
		//切换场景
		if (sceneName != string.Empty) {
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (sceneName);
		}

		// Removes every event on the clip, including the one just fired, so a later Show or Hide
		// does not trigger it again.
		Anim.clip.events = null;
		callback = null;

		Time.timeScale = 1;
	}
}
