using UnityEngine;

/// <summary>
/// The player's dino: the damage its attacks deal and its health.
/// </summary>
public class Dino_Obj : MonoBehaviour
{
	public float MakeDamage = 20;
	public float DinoHealth = 100;
	public float DinoMainHealth = 100;
}
