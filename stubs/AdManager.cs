// Stand-in for the ad and billing services, written for this project: no ad is shown and billing
// answers unpaid, so nothing is ever bought here.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public enum PageType
	{
		Upgrade
	}

	public static AdManager instance;

	void Awake ()
	{
		instance = this;
	}

	public void RunActions (PageType page, int count)
	{
		Debug.Log ("AdManager stand-in: no ad is shown here (" + page + ")");
	}

	public void BuyItem (int item, bool flag)
	{
		Debug.Log ("AdManager stand-in: item " + item + " was not bought: billing answers unpaid");
	}
}
