/*
 * Exposes the player's dino and its health bar image through the static myScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class DinoController : MonoBehaviour
{
	public static DinoController myScript;
	public Dino_Obj MainDino_player;
	public Image HealthObj_ui;

	void Awake ()
	{
		myScript = this;
	}
}
