/*
 * Clicking this object's collider records the object's position and the cursor's screen offset
 * from it, then sets swiping. While swiping holds, UpdateB moves aa to wherever the cursor ray
 * hits, at fixed z -8.5.
 */
using UnityEngine;

public class TouchTestDallelix : MonoBehaviour
{

	public GameObject aa;


	// Use this for initialization
	void Start ()
	{
	
	}

	private Vector3 screenPos;
	private Vector3 startPos;
	private float posX;
	private float posZ;
	private float posY;
	private bool swiping;

	void OnMouseDown ()
	{
		startPos = transform.position;
		screenPos = Camera.main.WorldToScreenPoint (transform.position);
		posX = Input.mousePosition.x - screenPos.x;
		posY = Input.mousePosition.y - screenPos.y;
		posZ = Input.mousePosition.z - screenPos.z;
		swiping = true;

		Debug.Log ("aa ");
	}

	void OnMouseDrag ()
	{
		
	}

	void UpdateB ()
	{
		if (swiping) {

			Vector3 cursorPosition = Input.mousePosition;
			Ray ray = Camera.main.ScreenPointToRay (cursorPosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				aa.transform.position =   new Vector3 (hit.point.x, hit.point.y, -8.5f);
			}
			
		}
	}

}
