/*
 * Runs the dino upgrade screen. Each time it is enabled, it shows the saved coin count, slides and
 * scales its pieces in with staggered iTween delays, and refreshes the current dino. DinoCount
 * indexes the prices, the names and the per-dino PlayerPrefs unlock flags; NextDino and PrevDino
 * step it, and CheckDinoStart updates the buttons. checkBuy spends coins to unlock the shown dino
 * or, when coins fall short, asks AdManager for a purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgardePage : MonoBehaviour
{
	public GameObject[] movefrom_obj;
	public GameObject[] fromLeft_obj;
	public GameObject[] scalefrom_obj;
	public GameObject[] fromRight_obj;
	public GameObject[] fromDown_obj;
	public Text DinoPrice_txt;
	public Text DinoName_txt;
	public int[] Dino_prices;
	public string[] DinoNames;
	public Text CoinsTxt;
	public static int CountM;
	public GameObject UnlockPop_obj;

	int DinoCount;

	float moveDistance = 500;

	public Button[] ClickButtons;
	public static UpgardePage mee = null;
	string myinappID = string.Empty;
	string myinapp2ID =string.Empty;
	void Start ()
	{
		MenuScript.myScript.Check_BtnVis ();
		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.Upgrade, 1);
		}

	}

	void OnEnable ()
	{
		CoinsTxt.text = string.Empty + PlayerPrefs.GetInt (MyGameprefs.Coinns);
		mee = this;
		print ("__OnEnable");
		// The delay keeps climbing from 0.8 s through the top, left and scale groups; bottom
		// pieces restart at 1 s, and right-side pieces at 0.6 s in 0.2 s steps. Null entries in
		// the checked arrays still advance the delay.
		float delay = 0.8f;
		foreach (GameObject gg in movefrom_obj) {
			if (gg != null) {
				iTween.MoveFrom (gg, iTween.Hash ("y", gg.transform.position.y + moveDistance, "time", 0.5f,  "delay", delay));

			}
			delay += 0.1f;
		}
		foreach (GameObject gg in fromLeft_obj) {
			if (gg != null) {
				iTween.MoveFrom (gg, iTween.Hash ("x", gg.transform.position.x - moveDistance, "time", 0.5f,  "delay", delay));
			}
			delay += 0.1f;
		}
		foreach (GameObject gg in scalefrom_obj) {
			iTween.ScaleFrom (gg, iTween.Hash ("Scale", Vector3.zero,  "time", 0.5f,  "delay", delay));
			delay += 0.1f;
		}
		delay = 1f;
		foreach (GameObject gg in fromDown_obj) {
			if (gg != null) {
				iTween.MoveFrom (gg, iTween.Hash ("y", gg.transform.position.y - moveDistance, "time", 0.5f,  "delay", delay));
			}
			delay += 0.1f;
		}

		delay = 0.6f;
		foreach (GameObject gg in fromRight_obj) {
			if (gg != null) {
				iTween.MoveFrom (gg, iTween.Hash ("x", gg.transform.position.x + 1000, "time", 0.5f,  "delay", delay));

			}
			delay += 0.2f;
		}

		CountM++;
		CheckDinoStart ();
	}

	public void Closepop ()
	{
		UnlockPop_obj.SetActive (false);
	}

	public void CheckDinoStart ()
	{
		MenuScript.myScript.DinoSelection (DinoCount);
		DinoPrice_txt.text = string.Empty + Dino_prices [DinoCount];
		DinoName_txt.text = string.Empty + DinoNames [DinoCount];
		if (DinoCount == 0) {
			ClickButtons [0].interactable = false;
		} else {
			ClickButtons [0].interactable = true;
		}
		// Index 14 is the last dino, matching the 15 flags UnlockAllDinos sets.
		if (DinoCount == 14) {
			ClickButtons [1].interactable = false;
		} else {
			ClickButtons [1].interactable = true;
		}

		Debug.Log (MyGameprefs.UnLckDino2 + " :: " + "dino" + DinoCount);
		// Only the stored string false counts as locked, which shows buttons 2 and 4; any other
		// value, or no key, shows button 3.
		if (PlayerPrefs.GetString ("dino" + DinoCount) == "false") {
			ClickButtons [2].gameObject.SetActive (true);
			ClickButtons [3].gameObject.SetActive (false);
			ClickButtons [4].gameObject.SetActive (true);
		} else {
			ClickButtons [2].gameObject.SetActive (false);
			ClickButtons [3].gameObject.SetActive (true);
			ClickButtons [4].gameObject.SetActive (false);
		}

	}



	public void checkBuy ()
	{
		// Buying at exactly the price is allowed: 300 coins for a 300 price leaves 0.
		if (Dino_prices [DinoCount] <= PlayerPrefs.GetInt (MyGameprefs.Coinns)) {
			PlayerPrefs.SetString ("dino" + DinoCount, "true");
			ClickButtons [2].gameObject.SetActive (false);
			ClickButtons [3].gameObject.SetActive (true);
			ClickButtons [4].gameObject.SetActive (false);
			int coins = PlayerPrefs.GetInt (MyGameprefs.Coinns);
			coins -= Dino_prices [DinoCount];
			PlayerPrefs.SetInt (MyGameprefs.Coinns, coins);
			// Every active GameObject named coinns gets the new balance in its Text.
			GameObject[] allObjects = FindObjectsOfType (typeof(GameObject)) as GameObject[];
			foreach (GameObject o in allObjects) {
				if (o.name == "coinns") {
					o.GetComponent<Text> ().text = string.Empty + coins;
				}
			}
		} else {
			Debug.Log ("---- Locked Dino Call Inapp");
			if (AdManager.instance) {
				// The locked path hands off to the AdManager purchase of item 1 instead of
				// changing coins.
				AdManager.instance.BuyItem (1, true);
			}
		}

	}


	public void NextDino ()
	{
		DinoCount++;
		CheckDinoStart ();
	}

	public void PrevDino ()
	{
		DinoCount--;
		CheckDinoStart ();
	}

	public void charSelect ()
	{
		PlayerPrefs.SetInt (MyGameprefs.SelectedDino, DinoCount);
	}

	public void UnlockAllDinos ()
	{
		for (int i = 0; i < 15; i++) {
			PlayerPrefs.SetString ("dino" + i, "true");

		}
		CheckDinoStart ();
		MenuScript.myScript.Check_BtnVis ();
	}
}
