using UnityEngine;

/// <summary>
/// The mission's targets (0 means no such goal), how many are done, and one task row each. Child 0
/// of a row is its tick mark and child 1 holds its Text.
/// </summary>
public class CityTaskScript : MonoBehaviour
{
	public static CityTaskScript myScript;
	public int Count_Robots;
	public int Count_Tanker;
	public int Count_Statue;
	public int Count_Boats;
	public int TargetCountDone;
	public GameObject TickObj_Robots;
	public GameObject TickObj_Tanker;
	public GameObject TickObj_Statue;
	public GameObject TickObj_Boat;

	void Awake ()
	{
		myScript = this;
	}
}
