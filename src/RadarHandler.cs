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
                MissionIcon.transform.parent = null;
                MissionIcon.transform.rotation = Quaternion.Euler(90, 0, 0);
                MissionIcon.transform.position = new Vector3(transform.position.x, 2, transform.position.z);

                MissionIcon.transform.localScale = Vector3.one * 5;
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
        RadarRef.transform.position = new Vector3(DinoController.myScript.MainDino_player.gameObject.transform.position.x, 2, DinoController.myScript.MainDino_player.gameObject.transform.position.z);
        RadarRef.transform.LookAt(MissionIcon.transform);

        float Dis = Vector3.Distance(MissionIcon.transform.position, RadarRef.transform.position);

        if (Dis <= 60)
        {
            RadarRef.transform.GetChild(0).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            RadarRef.transform.GetChild(0).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
    }


}
