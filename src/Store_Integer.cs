/*
 * Store controller that other scripts reach through the static mee. At Start it optionally runs
 * checkLocks and GetPrices when needPrices is set, and then always runs checkLocks2. checkLocks2
 * hides the unlock-all-dinos button once the saved flags for dinos 2 to 15 all read "true".
 * BuyInapp passes purchase requests to AdManager.
 */
using UnityEngine;
using UnityEngine.UI;


public class Store_Integer : MonoBehaviour
{
    public bool needPrices;

    public Text[] price_txt;
    public GameObject UnlockLevelsBtn;
    public GameObject UnlockDinoBtn;

    /// <summary>
    /// Set in Start, so the last instance to start is the one that callers such as StorePage reach.
    /// </summary>
    public static Store_Integer mee;

    void Start()
    {
        mee = this;

        if (needPrices)
        {
            checkLocks();
            GetPrices();
        }

        checkLocks2();
    }

    void GetPrices()
    {
        for (int i = 0; i < price_txt.Length; i++)
        {
        }
    }

    void Update()
    {
    }

    void MovementControl(Vector2 position)
    {
    }

    public void checkLocks2()
    {
        if (PlayerPrefs.GetInt(MyGameprefs.UnLckLevels1) >= 15)
        {
        }
        // PlayerPrefs.GetString returns an empty string for a missing key, so a dino that was
        // never saved counts as locked. All fourteen keys must read exactly "true", with case
        // mattering.
        if (PlayerPrefs.GetString(MyGameprefs.UnLckDino2) == "true" &&  PlayerPrefs.GetString(MyGameprefs.UnLckDino3) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino4) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino5) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino6) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino7) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino8) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino9) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino10) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino11) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino12) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino13) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino14) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino15) == "true")
        {
            // Only hidden here; nothing in this class shows the button again.
            UnlockDinoBtn.SetActive(false);
        }
    }

    public void checkLocks()
    {
        if (PlayerPrefs.GetInt(MyGameprefs.UnLckLevels1) >= 20)
        {
        }
        if (PlayerPrefs.GetString(MyGameprefs.UnLckDino2) == "true" &&  PlayerPrefs.GetString(MyGameprefs.UnLckDino3) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino4) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino5) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino6) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino7) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino8) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino9) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino10) == "true")
        {
        }

        if (PlayerPrefs.GetInt(MyGameprefs.UnLckLevels1) >= 20 && PlayerPrefs.GetString(MyGameprefs.UnLckDino2) == "true" &&  PlayerPrefs.GetString(MyGameprefs.UnLckDino3) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino4) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino5) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino6) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino7) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino8) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino9) == "true" && PlayerPrefs.GetString(MyGameprefs.UnLckDino10) == "true")
        {
        }
    }

    public void BuyInapp(int _count)
    {
        // Unity's bool check on an object is false for both null and destroyed objects, so the
        // request is dropped if AdManager is absent. The count is passed through unchanged, with
        // false as the second argument.
        if (AdManager.instance)
        {
            AdManager.instance.BuyItem(_count, false);
        }
    }
}
