/*
 * Shows a mission marker for a radar view and keeps a pointer object on the player, facing that
 * marker. Start runs ShowLocationIcon once, which either detaches and places the marker in the
 * world or only rescales it. Only while NeedRadarIcon is set, Update then moves RadarRef to the
 * player's X and Z each frame. It also hides the pointer's sprite when the marker is within 60
 * units.
 */
using UnityEngine;

public class RadarHandler : MonoBehaviour
{
    public GameObject RadarRef;
    public GameObject MissionIcon;
    public bool NeedRadarIcon = false;
    public bool MainIconMoveOut = true;
    public float ScaleVal = 10.0f;

    // Use this for initialization
    void Start()
    {
        ShowLocationIcon();
    }


    void ShowLocationIcon()
    {
        // rdar handling
        if (NeedRadarIcon)
        {
            if (MainIconMoveOut)
            {
                // Unparenting leaves the icon fixed in world space, even if this object moves. It
                // lies flat, rotated 90 degrees on X, at height 2 above this object's X and Z.
                MissionIcon.transform.parent = null;
                MissionIcon.transform.rotation = Quaternion.Euler(90, 0, 0);
                MissionIcon.transform.position = new Vector3(transform.position.x, 2, transform.position.z);

                MissionIcon.transform.localScale = Vector3.one * 5;
                // RadarRef is unparented too, so the world position that Update writes each frame
                // does not depend on this object.
                RadarRef.transform.parent = null;
            }
            else
            {
                MissionIcon.transform.localScale = Vector3.one * ScaleVal;
            }
        }
    }



    void Update()
    {
        if (NeedRadarIcon)
        {
            updateLocationMission();
        }
    }

    void updateLocationMission()
    {
        RadarRef.transform.position = new Vector3(DinoController.myScript.MainDino_player.transform.position.x, 2, DinoController.myScript.MainDino_player.transform.position.z);
        RadarRef.transform.LookAt(MissionIcon.transform);

        // The pointer sprite is the first child of RadarRef's first child. For example, at a
        // distance of 45 it is hidden and at 75 it is shown. When the icon was moved out, both
        // objects sit at height 2, so the check is purely horizontal.
        if (Vector3.Distance(MissionIcon.transform.position, RadarRef.transform.position) <= 60)
        {
            RadarRef.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            RadarRef.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        }
    }


}
