/*
 * A chest that waits one second after a 2D collision and then plays its "Chest" animation.
 * ShowChest plays the child Smoke particles, asks LevelManager to generate at the chest's
 * transform, and hides the chest half a second later.
 */
using UnityEngine;
using System.Collections;

public class Chest : MonoBehaviour
{
	/// <summary> 当前对象Transform </summary>
	private Transform mTran;
	float waitTime = 0;

	Animation anim;
	ParticleSystem Smoke;

	// Use this for initialization
	void Start()
	{
		mTran = transform;

		anim = GetComponent<Animation>();
		Smoke = mTran.Find("Smoke").GetComponent<ParticleSystem>();
	}

	// Update is called once per frame
	void Update()
	{
		if (waitTime > 0)
		{
			waitTime -= Time.deltaTime;
			if (waitTime <= 0)
			{
				waitTime = 0;
				anim.Play("Chest");
			}
		}
	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
		// Only an idle chest, whose waitTime is exactly 0, starts the countdown, so hits during
		// the countdown do not restart it.
		if (waitTime == 0) waitTime = 1.0f;
	}

	public void ShowChest()
	{
		Smoke.Play();

		LevelManager.Instance.GenerateChest(mTran);

		StartCoroutine(Wait());
	}

	IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.5f);

		Smoke.Stop();

		gameObject.SetActive(false);
	}
}
