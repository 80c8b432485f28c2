using UnityEngine;

/// <summary>
/// Main menu: locks every dino but the first on a new game and shows the dino being browsed.
/// </summary>
public class MenuScript : MonoBehaviour
{
	public static MenuScript myScript;
	public GameObject[] DinoModels;

	void Awake ()
	{
		myScript = this;
		// A new game has no key yet. UpgardePage shows a dino as locked only when its key is "false".
		if (PlayerPrefs.GetString (MyGameprefs.UnLckDino2) == string.Empty) {
			for (int i = 1; i < 15; i++) {
				PlayerPrefs.SetString ("dino" + i, "false");
			}
		}
	}

	public void DinoSelection (int index)
	{
		for (int i = 0; i < DinoModels.Length; i++) {
			DinoModels [i].SetActive (i == index);
		}
	}

	public void Check_BtnVis ()
	{
		if (Store_Integer.mee) {
			Store_Integer.mee.checkLocks2 ();
		}
	}
}
