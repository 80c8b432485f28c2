using UnityEngine;

/// <summary>
/// The mission page shown when a level loads. Its start button starts the level.
/// </summary>
public class LevelMissionpage : MonoBehaviour
{
	public static bool gameStarted;

	void Awake ()
	{
		gameStarted = false;
	}

	public void StartMission ()
	{
		gameStarted = true;
		PlayArea.mYScript.Is_GameStarted = true;
		gameObject.SetActive (false);
	}
}
