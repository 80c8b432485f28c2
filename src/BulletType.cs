using UnityEngine;

/// <summary>
/// Holds the enemies' bullet pool: AllBullets_Ai has 21 children, each with a MyBullet.
/// </summary>
public class BulletType : MonoBehaviour
{
	public static BulletType mee;
	public GameObject AllBullets_Ai;

	void Awake ()
	{
		mee = this;
	}
}
