/*
 * Holds the level-failed flag, set by PlayArea.makeFailForce, through the static myScript.
 */
using UnityEngine;

public class GameTimerHandler : MonoBehaviour
{
	public static GameTimerHandler myScript;
	public bool Is_LevelFail;

	void Awake ()
	{
		myScript = this;
	}
}
