/*
 * Runs an enemy unit that, once the game has started, chases and aims at the main Dino player
 * object and fires pooled bullets at it. Following begins after StartWithDelay for AutoStart or
 * fixed units, or else when the Dino comes within MakeMoveFromDistance; StartFollowing then sets
 * CanFollow and repeats shotNow. Update steers the agent, turns the turret through RefPoint and
 * raycasts to set DinoVisible, which gates ordinary shots. Damage to the Dino is applied by
 * ShotDino 0.5 s after each shot, not by the bullet. RecieveDamage shrinks the health bar and, at
 * zero, blasts the unit and scores it through ForceObj.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;

public class TanksAi : MonoBehaviour
{

	public bool IsRocketLauncher;
	public bool Istanker = true;
	public bool HasGun = true;
	public bool NeedRotation = true;
	public GameObject HealthObj;
	public NavMeshAgent m_agent;
	public GameObject TargetPos;
	public bool CanFollow;

	public GameObject RefPoint;
	public GameObject Uperpart_obj;
	public GameObject Cannon_obj;
	public GameObject firepoint;
	public ParticleSystem fireEffect;

	public GameObject BlastEffect;
	public bool IsBlasted;
	public bool StartedFollowing;

	public Rigidbody[] ChildObjectForBlast;
	public GameObject DestroyObj;
	public bool AutoStart;
	public GameObject Nextmission;

	public float TankMainHealth = 100;
	[HideInInspector]
	public float TankHealth = 100;
	/// <summary>
	/// Added to the target's y when RefPoint looks at it, which raises the aim point.
	/// </summary>
	public float CoorectionHeight = 10;
	public float StartWithDelay = 0.5f;
	public float ShootRate = 2;
	public float DamagePercent = 2;
	bool runOnce = true;
	protected int BulletCount;
	bool DinoVisible;

	Vector3 rayOrigin;
	Vector3 direction;
	List<Vector3> aipathCurvePoints = new List<Vector3> ();
	public int force_obj = 50;
	/// <summary>
	/// Distance at which the chase starts; the visibility ray reaches 30 units less.
	/// </summary>
	public int MakeMoveFromDistance = 180;
	public bool IsFixedPostion;



	// Use this for initialization
	void Start ()
	{
		TankHealth = TankMainHealth;

		Invoke ("Settarget", 1);
		HealthObj.transform.localPosition = new Vector3 (HealthObj.transform.localPosition.x,
		                                                 HealthObj.transform.localPosition.y, -0.1f);
	}

	public void StartFollowing ()
	{
		// Does nothing until the play area reports the game started. Callers have already set
		// StartedFollowing, so a rejected call is not retried.
		if (PlayArea.mYScript.Is_GameStarted) {
			CanFollow = true;
			if (!IsRocketLauncher) {
				// Rocket launchers fire every 3 s whatever ShootRate holds.
				InvokeRepeating ("shotNow", 0.2f, ShootRate);
			} else {
				InvokeRepeating ("shotNow", 0.2f, 3);
			}
		}
	}

	void Settarget ()
	{
		TargetPos = DinoController.myScript.MainDino_player.gameObject;
	}
		

	public void Update ()
	{
		if (LevelMissionpage.gameStarted) {
			if (AutoStart || IsFixedPostion) {
				// runOnce makes sure the delayed StartFollowing is scheduled only once, and
				// StartedFollowing keeps the distance check below from scheduling it again.
				if (runOnce) {
					AutoStart = false;
					runOnce = false;
					StartedFollowing = true;
					Invoke ("StartFollowing", StartWithDelay);
				}
			}
		}

		// Only mobile tankers that are not fixed in place move the agent to the target each frame.
		if (CanFollow && !IsBlasted && !IsFixedPostion && m_agent != null && Istanker) {
			if (TargetPos != null)
				m_agent.destination = TargetPos.transform.position;
		}

		if (CanFollow && !IsBlasted) {
			if (NeedRotation) {
				if (TargetPos != null)
					RefPoint.transform.LookAt (TargetPos.transform.position + new Vector3 (0, CoorectionHeight, 0));
			}
			// RefPoint's yaw goes to the upper part and its pitch to the cannon, which splits one
			// look rotation across the two turret joints.
			if (Istanker || IsRocketLauncher) {
				Uperpart_obj.transform.localEulerAngles = 
					new Vector3 (0, RefPoint.transform.localEulerAngles.y, 0);
				Cannon_obj.transform.localEulerAngles = 
					new Vector3 (RefPoint.transform.localEulerAngles.x, 0, 0);
			}

			if (HasGun) {
				rayOrigin = firepoint.transform.position;
				direction = firepoint.transform.forward;

				Ray ray = new Ray (rayOrigin, direction);
			
				RaycastHit hit;
				// DinoVisible changes only when the ray hits something within MakeMoveFromDistance
				// - 30 (150 by default); a miss keeps the last value. The object hit must be named
				// exactly Dino.
				if (Physics.Raycast (ray, out hit, MakeMoveFromDistance - 30)) {
					if (hit.transform.name == "Dino") {
						DinoVisible = true;
					} else {
						DinoVisible = false;
					}
				}
			}
		}

		if (!StartedFollowing && PlayArea.mYScript.Is_GameStarted) {
			// Once the game has started, the chase starts the first time the Dino comes within
			// MakeMoveFromDistance. StartedFollowing keeps this check from firing again.
			if (Vector3.Distance (transform.position, DinoController.myScript.MainDino_player.transform.position) <= MakeMoveFromDistance) {
				StartedFollowing = true;
				StartFollowing ();
			}
		}
	}

	void DrawPath (NavMeshPath AiPath)
	{
		if (AiPath.corners.Length < 2)
			return;
		if (AiPath.corners.Length > 0 && AiPath.corners.Length < 100) {
			for (int i = 0; i < AiPath.corners.Length; i++) {
			}
		}
	}

	void shotNow ()
	{
		// Blasting cancels every pending Invoke on this component, including this repeat and any
		// queued ShotDino.
		if (IsBlasted)
			CancelInvoke ();
		// Ordinary guns need DinoVisible; the rocket branch below fires without it.
		if (!IsRocketLauncher && DinoVisible && HasGun && !IsBlasted) {
			if (!PlayArea.IsIn_missionComplete && !GameTimerHandler.myScript.Is_LevelFail) {
				fireEffect.Play ();
				Debug.Log ("---- Shooting");

				// Bullets are reused from the children of the shared AllBullets_Ai pool, wrapping
				// before use: indices 0–20 here and 0–9 for rockets.
				if (BulletCount >= 21) {
					BulletCount = 0;
				}

				GameObject BulletObj = BulletType.mee.AllBullets_Ai.transform.GetChild (BulletCount).gameObject;
				BulletObj.transform.position = firepoint.transform.position;
				BulletObj.transform.rotation = firepoint.transform.rotation;
				BulletObj.GetComponent<MyBullet> ().canMove = true;
				BulletObj.SetActive (true);
				BulletCount++;
				// Damage lands 0.5 s later whether or not the bullet reaches the Dino.
				Invoke ("ShotDino", 0.5f);
			}
		}
		if (IsRocketLauncher && HasGun && !IsBlasted) {
			if (!PlayArea.IsIn_missionComplete && !GameTimerHandler.myScript.Is_LevelFail) {
				if (BulletCount >= 10) {
					BulletCount = 0;
				}
				fireEffect.Play ();

				GameObject BulletObj = BulletType.mee.AllBullets_Ai.transform.GetChild (BulletCount).gameObject;
				BulletObj.transform.position = firepoint.transform.position;
				BulletObj.transform.rotation = firepoint.transform.rotation;
				BulletObj.GetComponent<MyBullet> ().canMove = true;
				BulletObj.SetActive (true);
				BulletCount++;

				Invoke ("ShotDino", 0.5f);
			}
		}
	
	}

	public void RecieveDamage (int damage = 0)
	{
		// A damage of 0, the default, means the main Dino's MakeDamage is used instead.
		if (damage == 0) {
			TankHealth -= DinoController.myScript.MainDino_player.MakeDamage;
		} else {
			TankHealth -= damage;
		}
		// Bar width is the health fraction. With 100 max health and MakeDamage 30, four hits leave
		// -20, a scale of -0.2, which blasts the unit.
		HealthObj.transform.localScale = new Vector3 (TankHealth / TankMainHealth, HealthObj.transform.localScale.y, HealthObj.transform.localScale.z);
		if (HealthObj.transform.localScale.x <= 0) {
			IsBlasted = true;
			if ((Istanker || IsRocketLauncher) && m_agent != null)
				m_agent.enabled = false;
			BlastEffect.SetActive (true);
			HealthObj.SetActive (false);
			// The unit itself is pushed with force_obj, kept in the scene and frozen in y.
			ForceObj (force_obj, gameObject, false, true);
			DestroyObj.SetActive (false);
			if (IsRocketLauncher) {
				HealthObj.transform.parent.gameObject.SetActive (false);
			}
		}
	}

	void ShotDino ()
	{
		if (HasGun && !PlayArea.IsIn_missionComplete && !GameTimerHandler.myScript.Is_LevelFail) {
			PlayArea.mYScript.Call_BloodEffect ();
			// DamagePercent is subtracted as raw health, and the UI fill is recomputed as health
			// over max health; at 0 or below the level is failed.
			DinoController.myScript.MainDino_player.DinoHealth -= DamagePercent;
			DinoController.myScript.HealthObj_ui.fillAmount
			= DinoController.myScript.MainDino_player.DinoHealth / DinoController.myScript.MainDino_player.DinoMainHealth;
			if (DinoController.myScript.HealthObj_ui.fillAmount <= 0) {
				PlayArea.mYScript.makeFailForce ();
			}
		}
	}

	void ForceObj (int speed, GameObject obj, bool _remove = false, bool noY=false)
	{
		// The tag decides score and task credit: tankers 25, statues 50, MailBox 70, counted as
		// boats. Task progress counts only while the running count is within a positive target
		// count.
		if (obj.tag == "militarytanker") {
			DinoCollider.Count_Tanker++;
			DinoCollider.myScript.ScoreInGame += 25;
			Text_Up.myScript.TextUpClone2 (25, transform.position);
			Debug.Log (" ----- Count Tanker::::: " + CityTaskScript.myScript.Count_Tanker);
			if (CityTaskScript.myScript.Count_Tanker > 0 && DinoCollider.Count_Tanker <= CityTaskScript.myScript.Count_Tanker) {
				PlayArea.mYScript.Sound_Blast2.Play();
				CityTaskScript.myScript.TargetCountDone++;
				DinoCollider.myScript.CheckDataObj (CityTaskScript.myScript.TickObj_Tanker, CityTaskScript.myScript.TickObj_Tanker.transform.GetChild (1).GetComponent<UnityEngine.UI.Text> (), DinoCollider.Count_Tanker, CityTaskScript.myScript.Count_Tanker, DinoCollider.myScript.TankersData);
			}
			BlastEffect.SetActive (false);
		}
		if (obj.tag == "wallstatue") {
			DinoCollider.Count_Statue++;
			DinoCollider.myScript.ScoreInGame += 50;
			Text_Up.myScript.TextUpClone2 (50, transform.position);
			if (CityTaskScript.myScript.Count_Statue > 0 && DinoCollider.Count_Statue <= CityTaskScript.myScript.Count_Statue) {
				PlayArea.mYScript.Sound_Blast1.Play();
				CityTaskScript.myScript.TargetCountDone++;
				DinoCollider.myScript.CheckDataObj (CityTaskScript.myScript.TickObj_Statue, CityTaskScript.myScript.TickObj_Statue.transform.GetChild (1).GetComponent<UnityEngine.UI.Text> (), DinoCollider.Count_Statue, CityTaskScript.myScript.Count_Statue, DinoCollider.myScript.StatueData);
			}
		}
		if(obj.tag=="MailBox") {
			DinoCollider.Count_Boats++;
			DinoCollider.myScript.ScoreInGame += 70;
			if (CityTaskScript.myScript.Count_Boats > 0 && DinoCollider.Count_Boats <= CityTaskScript.myScript.Count_Boats) {
				CityTaskScript.myScript.TargetCountDone++;
				DinoCollider.myScript.CheckDataObj (CityTaskScript.myScript.TickObj_Boat, CityTaskScript.myScript.TickObj_Boat.transform.GetChild (1).GetComponent<UnityEngine.UI.Text> (), DinoCollider.Count_Boats, CityTaskScript.myScript.Count_Boats, DinoCollider.myScript.Boatsdata);
			}
		}
		// After retagging to SecondHit and moving to layer 15, the tag checks above no longer
		// match this object.
		obj.tag = "SecondHit";
		obj.layer = 15;
		if (speed > 0) {
			if (obj.GetComponent<Rigidbody> () == null) {
				obj.AddComponent<Rigidbody> ();
			}
			// With y position frozen, the upward part of the (-3, 2, 0) push does not change
			// height.
			if (noY) {
				obj.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionY;
			}
			obj.GetComponent<Rigidbody> ().AddForce (new Vector3 (-3, 2, 0) * speed);
			Debug.Log ("destroy " + obj.GetComponent<Rigidbody> ());

			// The Rigidbody is removed after 3 s, whether or not it was added here.
			Destroy (obj.GetComponent<Rigidbody> (), 3);
		} else {
			obj.tag = "Finish";
		}
		if (_remove) {
			obj.SetActive (false);
		}

		if (ChildObjectForBlast.Length >= 1) {
			for (int i = 0; i < ChildObjectForBlast.Length; i++) {
				ChildObjectForBlast [i].isKinematic = false;
				ChildObjectForBlast [i].useGravity = true;
				// Integer Random.Range excludes its max, so each piece gets x in -5..4 and y in
				// 2..4 before scaling by speed.
				ChildObjectForBlast [i].AddForce (new Vector3 (Random.Range (-5, 5), Random.Range (2, 5), 0) * speed);
			}
		}
		DinoCollider.myScript.TargetCheck ();

		if (Nextmission != null) {
			PlayArea.IsIn_missionComplete = true;
			Nextmission.SetActive (true);
			PlayArea.mYScript.MissionCompleteIn ();
		}

	}
}
