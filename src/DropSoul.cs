/*
 * Flies a reusable soul object along a randomly bent iTween path, then credits LevelManager and
 * hides it on arrival.
 */
using UnityEngine;

public class DropSoul : MonoBehaviour
{
	Transform mTran;
	GameObject mGo;

	public void Init(Vector3 start, Vector3 target)
	{
		if (mTran == null)
		{
			mTran = transform;
			mGo = gameObject;
		}
		transform.position = start;
		mGo.SetActive(true);
		FlyTo(start, target);
	}

	void FlyTo(Vector3 start, Vector3 target)
	{
		// Bend point: the midpoint of start and target, shifted by up to 2 units in x and 1 in y.
		Vector3 point = (target - start) / 2 + start;
		point.x += Random.Range(-2f, 2f);
		point.y += Random.Range(-1f, 1f);
		Vector3[] path = new Vector3[] {
			start, point, target
		};

		iTween.MoveTo(mGo, iTween.Hash("path", path, "speed", 20, "easetype", iTween.EaseType.easeOutSine, "movetopath", false, "oncomplete", "GetSoul", "oncompletetarget", mGo));
	}

	/// <summary>
	/// iTween calls this through the "GetSoul" oncomplete string, so renaming it silently stops the
	/// level from being credited.
	/// </summary>
	public void GetSoul()
	{
		LevelManager.Instance.GetSoul();
		mGo.SetActive(false);
	}
}
