/*
 * Moves a pooled bullet forward Speed units a second while canMove is set.
 */
using UnityEngine;

public class MyBullet : MonoBehaviour
{
	public bool canMove;
	public float Speed = 100;

	void Update ()
	{
		if (canMove) {
			transform.position = transform.position + transform.forward * Speed * Time.deltaTime;
		}
	}
}
