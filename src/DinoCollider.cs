using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Kill counts, score and HUD of the level, and the check that completes it.
/// </summary>
public class DinoCollider : MonoBehaviour
{
	public static DinoCollider myScript;
	public static bool Is_LeveComplete;
	public static int Count_Robots;
	public static int Count_Tanker;
	public static int Count_Statue;
	public static int Count_Boats;
	public int ScoreInGame;
	public Text RobotData;
	public Text TankersData;
	public Text StatueData;
	public Text Boatsdata;

	void Awake ()
	{
		// The counts are static, so a new level starts them again here.
		myScript = this;
		Is_LeveComplete = false;
		Count_Robots = Count_Tanker = Count_Statue = Count_Boats = 0;
	}

	public void CheckDataObj (GameObject tickObj, Text rowText, int count, int target, Text hudText)
	{
		rowText.text = count + "/" + target;
		hudText.text = count + "/" + target;
		if (count >= target) {
			tickObj.transform.GetChild (0).gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// The level is complete once every target is done. A mission with no targets never completes
	/// this way.
	/// </summary>
	public void TargetCheck ()
	{
		CityTaskScript task = CityTaskScript.myScript;
		int all = task.Count_Robots + task.Count_Tanker + task.Count_Statue + task.Count_Boats;
		if (all > 0 && task.TargetCountDone >= all) {
			Is_LeveComplete = true;
			PlayArea.IsIn_missionComplete = true;
			PlayArea.mYScript.MissionCompleteIn ();
		}
	}
}
