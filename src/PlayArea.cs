using UnityEngine;

/// <summary>
/// The level: whether it has started, its blast sounds and blood effect, and its failed and
/// mission-complete panels.
/// </summary>
public class PlayArea : MonoBehaviour
{
	public static PlayArea mYScript;
	public static bool IsIn_missionComplete;
	public bool Is_GameStarted;
	public AudioSource Sound_Blast1;
	public AudioSource Sound_Blast2;
	public ParticleSystem BloodEffect;
	public GameObject LevelFailed_obj;
	public GameObject MissionComplete_obj;

	void Awake ()
	{
		mYScript = this;
		IsIn_missionComplete = false;
	}

	public void Call_BloodEffect ()
	{
		BloodEffect.Play ();
	}

	public void makeFailForce ()
	{
		GameTimerHandler.myScript.Is_LevelFail = true;
		LevelFailed_obj.SetActive (true);
	}

	public void MissionCompleteIn ()
	{
		MissionComplete_obj.SetActive (true);
	}
}
