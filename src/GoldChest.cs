/*
 * Fades a UI sprite as its local position nears Target, then hides it and resets it to the origin
 * once it arrives and no iTween is still moving it.
 */
using UnityEngine;

/// <summary> UI上的金币宝箱 </summary>
public class GoldChest : MonoBehaviour
{
	private const float MinDistance = 40;

	/// <summary> 当前对象Transform </summary>
	private Transform mTran;
	private GameObject mGo;

	private UISprite Sprite;

	public Vector2 Target;

	void Start()
	{
		mTran = transform;
		mGo = gameObject;

		Sprite = mTran.GetComponent<UISprite>();
	}

	void Update()
	{
		float distance = Vector2.Distance(mTran.localPosition, Target);

		if (distance < MinDistance)
		{
			// For example, a distance of 20 gives alpha 0.5.
			Sprite.alpha = distance / MinDistance;

			if (distance < 0.2f)
			{
				if (mTran.GetComponent<iTween>() == null)
				{
					mGo.SetActive(false);

					mTran.localPosition = Vector2.zero;
				}
			}
		}
	}

	public void OnEnable()
	{
		if (mTran != null) Sprite.alpha = 1;
	}
}
