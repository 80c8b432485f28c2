/*
 * Each frame, casts a ray from the chosen touch and moves aa to the hit point at z -8.5, showing
 * the count, finger id and pressure in M2Txt. A lone touch is always used; with several touches,
 * only finger 0 is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchTest : MonoBehaviour
{

	public Text MTxt;
	public Text M2Txt;
	public GameObject aa;

	private int fingerId = -1;

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
		int count = Input.touchCount;
		if (count > 0) {
			for (int i = 0; i < count; i++) {
				Touch t = Input.GetTouch (i);
				if (t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended) {
					// If finger 0 has just lifted while two touches are down, the second touch
					// stands in as finger 0 for this iteration only, since t is a struct copy.
					if (t.fingerId == 0 && count == 2) {
						t = Input.GetTouch (1);
						t.fingerId = 0;
					}
				}

				if (count == 1 || t.fingerId == 0) {
						Ray ray = Camera.main.ScreenPointToRay (t.position);
						RaycastHit hit;
						if (Physics.Raycast (ray, out hit)) {
							M2Txt.text = count + " :: " + t.fingerId + " ::: " + t.pressure;

							print ("User tapped on game object " + hit.collider.gameObject.name);
							aa.transform.position = new Vector3 (hit.point.x, hit.point.y, -8.5f);
						}
				}
			}
		}

	}
}
