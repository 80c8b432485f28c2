using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a floating score text where an enemy died.
/// </summary>
public class Text_Up : MonoBehaviour
{
	public static Text_Up myScript;
	public GameObject TextObj;
	public float LifeTime = 1;

	void Awake ()
	{
		myScript = this;
	}

	public void TextUpClone2 (int score, Vector3 position)
	{
		GameObject obj = Instantiate (TextObj, position, Quaternion.identity) as GameObject;
		obj.GetComponent<Text> ().text = "+" + score;
		obj.SetActive (true);
		Destroy (obj, LifeTime);
	}
}
