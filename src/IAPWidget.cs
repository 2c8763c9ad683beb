using UnityEngine;

public class IAPWidget : MonoBehaviour
{

	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	public void BuyDiamond(string count)
	{
		Debug.Log(count + " >> success");
	}

	public void BuyDiamondFailed(string count)
	{
		Debug.Log(count + " >> failed");
	}
}
