using UnityEngine;

public class UICallback : MonoBehaviour
{
	private Animation Anim;
	private GameObject mGo;

	void Start()
	{
		Anim = GetComponent<Animation>();
		mGo = gameObject;
	}

	// Update is called once per frame
	void Update()
	{
		if (!Anim.isPlaying && Anim["Show"].speed == -1)
		{
			mGo.SetActive(false);
		}
	}
}
