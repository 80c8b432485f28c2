using UnityEngine;

public class GamePlayScript : MonoBehaviour
{
	// True while the left mouse button is held: the map is being dragged.
	public static bool dragBegin;

	void Update ()
	{
		dragBegin = Input.GetMouseButton (0);
	}
}
