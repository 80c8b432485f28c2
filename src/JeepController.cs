/*
 * Drives a NavMesh vehicle toward the object named Dino_OLD and, once within 35 units, stops and
 * runs an aim-then-fire loop at the Player-tagged object. Update stops and resumes the agent by
 * distance and on level completion, while MoveTowardsObj, polled every 0.25 s, switches between
 * driving and shooting. Shooting alternates two steps: VehicleAim repeats every 0.01 s until the
 * gun is fully turned, then VehicleShoot fires after VehicleFire_Delay and restarts aiming.
 * mb_IsActive must be set for navigation updates or shots to happen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.AI;


public class JeepController : MonoBehaviour
{
	public enum e_ShootTarget
	{
		Dino, Egg
	};

	public e_ShootTarget m_ShootTarget;
	public GameObject mg_MovetoPos;
	public List<GameObject> TargetObjList;
	public GameObject mg_CurrentTargetObj;
	public GameObject TargetObj;

	public GameObject Gun, GunParent, Part_Pos, Bullet_Pos;
	public float VehicleFire_Delay;
	float donePercentage;
	float ShootAngle;
	float TimetoAim;
	Vector3 Shoot_Direction;
	Quaternion AimDirection;

	private NavMeshAgent agent;
	public NavMeshAgent Agent {
		get { return agent; }
		set { agent = value; }
	}

	public float Vehicle_Speed = 1f;

	public GameObject[] VehicleTyres;
	public float TyreRotation_Speed;
	bool Is_TyreRot;

	private Dino_Obj _ControllerScr;
	bool isMoving = true;
	bool isStoppedUpdate;
	public GameObject Muzzle_Effect;

	public GameObject BulletLine;
	public bool mb_IsActive;
	bool isShooting;

	void Awake ()
	{
		// Speed is capped at 15 before it is handed to the agent.
		if (Vehicle_Speed > 15) {
			Vehicle_Speed = 15;
		}
		agent = GetComponent < NavMeshAgent> ();
		agent.transform.position = this.transform.position;
		agent.speed = Vehicle_Speed;
		agent.autoBraking=true;
	}

	void Start ()
	{
		// Enforces at least 1.5 s between finishing an aim and the shot.
		if (VehicleFire_Delay < 1.5f) {
			VehicleFire_Delay = 1.5f;
		}
		mg_MovetoPos = GameObject.Find ("Dino_OLD"); 
		mg_CurrentTargetObj = GameObject.FindWithTag ("Player");
		agent.destination = mg_MovetoPos.transform.position;
		InvokeRepeating ("MoveTowardsObj", 0.25f, 0.25f);
		_ControllerScr = mg_CurrentTargetObj.GetComponentInParent<Dino_Obj> ();
	}

	public GameObject obj_MapUI;

	void Update ()
	{
		// On level complete the agent is stopped once and stays stopped while the flag is set. It
		// resumes after the flag clears, here if the vehicle was moving, else below.
		if (DinoCollider.Is_LeveComplete && !isStoppedUpdate) {
			isStoppedUpdate = true;
			agent.Stop ();
			return;
		}
		if(!DinoCollider.Is_LeveComplete&& isMoving && isStoppedUpdate ) {
			isStoppedUpdate = false;
			agent.Resume ();
		}
		if (Is_TyreRot) {
			for (int i = 0; i < VehicleTyres.Length; i++) {
				VehicleTyres [i].transform.Rotate (Vector3.left * Time.deltaTime * TyreRotation_Speed);
			}
		}

		if (!mb_IsActive || DinoCollider.Is_LeveComplete) {
			return;
		}
		agent.destination = mg_MovetoPos.transform.position;

		// This check and MoveTowardsObj both use 35 units, so the agent halts in the same band
		// where shooting starts; moving back out resumes driving and restarts the 0.25 s poll.
		if (!isMoving && agent.remainingDistance > 35) {
			isMoving = true;
			agent.Resume ();
			InvokeRepeating ("MoveTowardsObj", 0.25f, 0.25f);
		} else if (isMoving && agent.remainingDistance <= 35) {
			isMoving = false;
			agent.Stop ();

		}

	}

	void VehicleAim ()
	{
		if (mg_CurrentTargetObj) {
			Shoot_Direction = (mg_CurrentTargetObj.transform.position - Gun.transform.position).normalized;
			// Clamping the normalized direction's y to ±0.07 keeps the gun almost level whatever
			// the target's height.
			Shoot_Direction.y = Mathf.Clamp (Shoot_Direction.y, -0.07f, 0.07f);
			AimDirection = Quaternion.LookRotation (Shoot_Direction);
			ShootAngle = Quaternion.Angle (Gun.transform.rotation, AimDirection);
			// The turn rate is 100 degrees per second. A 2° gap gives TimetoAim 0.02, so a 0.016 s
			// frame makes donePercentage 0.8; a gap of 1.6° or less reaches 1, which ends aiming.
			TimetoAim = ShootAngle / 100;
			donePercentage = Mathf.Min (1f, Time.deltaTime / TimetoAim);

			Gun.transform.rotation = Quaternion.Slerp (Gun.transform.rotation, AimDirection, donePercentage);

			if (donePercentage == 1) {
				CancelInvoke ("VehicleAim");
				Invoke ("VehicleShoot", VehicleFire_Delay);
				donePercentage = 0;
			}
		}
	}

	void VehicleShoot ()
	{
		if (mb_IsActive) {
			GameObject obj = Instantiate (Muzzle_Effect, Bullet_Pos.transform.position, Quaternion.identity) as GameObject;
			obj.transform.parent=Bullet_Pos.transform;
			obj.transform.localPosition =Vector3.zero;
			obj.transform.localRotation=Quaternion.identity;
			InvokeRepeating ("VehicleAim", 0.01f, 0.01f);
			Debug.DrawRay (Bullet_Pos.transform.position, Bullet_Pos.transform.forward * 250, Color.red);
		}
	}

	void MoveTowardsObj(){
		Is_TyreRot = true;
		if (agent.remainingDistance <= 35 && !isShooting) {
			isShooting = true;
			Is_TyreRot = false;
			InvokeRepeating ("VehicleAim", 0.001f, 0.01f);
			CancelInvoke ("MoveTowardsObj");
		} else if (isShooting && agent.remainingDistance > 35) {
			isShooting = false;
			Is_TyreRot = true;
			InvokeRepeating ("MoveTowardsObj", 0.25f, 0.25f);
			CancelInvoke ("VehicleAim");
			CancelInvoke ("VehicleShoot");
		}			

	}

	public void DisableUI ()
	{
		obj_MapUI.SetActive (false);
	}

}
