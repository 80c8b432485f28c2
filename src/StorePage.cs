/*
 * Every time the store panel is enabled, shows the saved coin count and plays staggered iTween
 * entrance animations. Objects slide in from above, left, below or right, or grow from zero.
 * Afterwards it asks Store_Integer to refresh the lock state.
 */
using UnityEngine;
using UnityEngine.UI;


public class StorePage : MonoBehaviour
{


    public GameObject[] movefrom_obj;
    public GameObject[] fromLeft_obj;
    public GameObject[] scalefrom_obj;
    public GameObject[] fromRight_obj;
    public GameObject[] fromDown_obj;


    public Text CoinsTxt;

    private float moveDistance= 500;
    void OnEnable()
    {
        print("__OnEnable");

        CoinsTxt.text = "" + PlayerPrefs.GetInt(MyGameprefs.Coinns);
        // The delay grows by 0.1 for every slot, including null ones, so gaps are kept. For
        // example, three movefrom items start at 0.5, 0.6 and 0.7, and the first left item starts
        // at 0.8.
        float delay = 0.5f;

        foreach (GameObject g in movefrom_obj)
        {
            if (g != null)
            {
                iTween.MoveFrom(g, iTween.Hash("y", g.transform.position.y+moveDistance, "time", 0.5f, "delay", delay));
            }
            delay += 0.1f;
        }

        foreach (GameObject g in fromLeft_obj)
        {
            if (g != null)
            {
                iTween.MoveFrom(g, iTween.Hash("x", g.transform.position.x - moveDistance, "time", 0.5f, "delay", delay));
            }
            delay += 0.1f;
        }

        foreach (GameObject g in scalefrom_obj)
        {
            if (g != null)
            {
                iTween.ScaleFrom(g, iTween.Hash("Scale", Vector3.zero, "time", 0.25f, "delay", delay));
            }
            delay += 0.1f;
        }

        // The bottom and right groups reset their own start times, to 1.0 and 0.6. They can
        // therefore overlap the earlier groups.
        delay = 1f;
        foreach (GameObject g in fromDown_obj)
        {
            if (g != null)
            {
                iTween.MoveFrom(g, iTween.Hash("y", g.transform.position.y - moveDistance, "time", 0.5f, "delay", delay));
            }
            delay += 0.1f;
        }

        delay = 0.6f;
        foreach (GameObject g in fromRight_obj)
        {
            if (g != null)
            {
                // Right-side items start 1000 units away, twice the moveDistance used by the
                // others, and are spaced 0.2 seconds apart.
                iTween.MoveFrom(g, iTween.Hash("x", g.transform.position.x + 1000, "time", 0.5f, "delay", delay));
            }
            delay += 0.2f;
        }

        // Relies on Store_Integer.Start having already assigned mee.
        Store_Integer.mee.checkLocks();
    }

    void Update()
    {
    }
}
