/*
 * Runs a stationary gun that turns toward a point 5 units above the main Dino player object every
 * frame and, while the Dino is within 80 units, raycasts along its firepoint to decide visibility.
 * shotNow, repeated every 2 s after a 1 s wait, fires a pooled bullet only when the Dino is in
 * range and visible, and ShotDino applies the damage 0.5 s later. RecieveDamage shrinks the health
 * bar and marks the gun blasted at zero.
 */
using UnityEngine;
using UnityEngine.AI;

public class TowerGunsAi : MonoBehaviour
{

	public GameObject HealthObj;
	public bool IsBlasted;
	public GameObject BlastEffect;




	bool StartShooting;
	public NavMeshAgent m_agent;
	public GameObject firepoint;

	Vector3 rayOrigin;
	Vector3 direction;
	bool DinoVisible;
	int BulletCount;
	public ParticleSystem fireEffect;

	public float TankMainHealth = 100;
	[HideInInspector]
	public float TankHealth = 100;
	public float DamagePercent = 5;

	// Use this for initialization
	void Start ()
	{
		InvokeRepeating ("shotNow", 1, 2);
	}

	// Update is called once per frame
	void Update ()
	{
		transform.LookAt (DinoController.myScript.MainDino_player.transform.position + new Vector3 (0, 5, 0));
		if (Vector3.Distance (transform.position, DinoController.myScript.MainDino_player.transform.position) <= 80) {
			StartShooting = true;
			rayOrigin = firepoint.transform.position;
			direction = firepoint.transform.forward;
			Ray ray = new Ray (rayOrigin, direction);

			RaycastHit hit;
			// Only hits within 80 units on an object named exactly Dino count; a miss keeps the
			// last DinoVisible.
			if (Physics.Raycast (ray, out hit, 80)) {
				if (hit.transform.name == "Dino") {
					DinoVisible = true;
				} else {
					DinoVisible = false;
				}
			}
		} else {
			StartShooting = false;
		}

	}

	void shotNow ()
	{
		if (StartShooting && !IsBlasted && !PlayArea.IsIn_missionComplete && !GameTimerHandler.myScript.Is_LevelFail && DinoVisible) {
			fireEffect.Play ();
			if (BulletCount >= 21) {
				BulletCount = 0;
			}
			GameObject BulletObj = BulletType.mee.AllBullets_Ai.transform.GetChild (BulletCount).gameObject;
			BulletObj.transform.position = firepoint.transform.position;
			BulletObj.transform.rotation = firepoint.transform.rotation;
			BulletObj.GetComponent<MyBullet> ().canMove = true;
			BulletObj.SetActive (true);
			BulletCount++;
			// ShotDino rechecks DinoVisible, so damage is skipped if the Dino has left sight
			// during the 0.5 s gap.
			Invoke ("ShotDino", 0.5f);

		}

	}

	public void RecieveDamage ()
	{
			TankHealth -= DinoController.myScript.MainDino_player.MakeDamage;
			// Bar width is health over max health; y and z are fixed at 0.9.
			HealthObj.transform.localScale = new Vector3 (TankHealth / TankMainHealth, 0.9f, 0.9f);
			if (HealthObj.transform.localScale.x <= 0) {
				// The SecondHit tag and IsBlasted mark the gun as destroyed; IsBlasted stops
				// shotNow from firing.
				gameObject.tag = "SecondHit";
				IsBlasted = true;
				BlastEffect.SetActive (true);
				if (m_agent != null)
					m_agent.enabled = false;
			}
	}

	void ShotDino ()
	{
		if (DinoVisible && !PlayArea.IsIn_missionComplete && !GameTimerHandler.myScript.Is_LevelFail) {
			DinoController.myScript.MainDino_player.DinoHealth -= DamagePercent;
			DinoController.myScript.HealthObj_ui.fillAmount
			= DinoController.myScript.MainDino_player.DinoHealth / DinoController.myScript.MainDino_player.DinoMainHealth;
			if (DinoController.myScript.HealthObj_ui.fillAmount <= 0) {
				PlayArea.mYScript.makeFailForce ();
			}
		}
	}

}
