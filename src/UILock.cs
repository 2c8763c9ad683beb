using UnityEngine;

public class UILock : MonoBehaviour
{
	const float LockDuring = 0.5f;

	static UILock Instance;

	public float LockTime;

	public BoxCollider Collider;

	// Use this for initialization
	void Start ()
	{
		Instance = this;

		Collider = GetComponent<BoxCollider> ();

		//onetime lock 
		Lock (1);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (LockTime > 0) {
			LockTime -= Time.deltaTime;

			if (LockTime < 0) {
				LockTime = 0;
				Collider.enabled = false;
			}
		}
	}

	/// <summary>
	/// 锁住UI操作
	/// </summary>
	public static void Lock (float time = LockDuring)
	{
		if (Instance != null) {
			Instance.LockTime = time;
			Instance.Collider.enabled = true;
		}
	}

}
