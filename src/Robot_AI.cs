/*
 * Drives an enemy robot that chases the player with a NavMesh agent, aims a turret point at them
 * and fires pooled bullets on a timer. One second after Start, TargetPos is set to the player.
 * Update starts the chase once the game has started and the player comes within
 * MakeMoveFromDistance. From then on, shotNow repeats every 3 seconds and schedules ShotDino to
 * cut the player's health. RecieveDamage lowers the robot's health, and at zero it disables the
 * agent and calls ForceObj. ForceObj knocks the robot back and updates the kill count, score and
 * mission progress.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.AI;
public class Robot_AI : MonoBehaviour
{
    public GameObject TargetPos;

    public bool CanFollow;
    public GameObject RefPoint;

    public GameObject Uperpart_obj;
    public GameObject Cannon_obj;

    public GameObject firepoint;

    public ParticleSystem[] fireEffect;

    public GameObject BlastEffect;
    public bool IsBlasted = false;


    public bool StartedFollowing;


    public Rigidbody[] ChildObjectForBlast;

    public GameObject DestroyObj;
    public bool AutoStart;

    public GameObject Nextmission;


    public Animator m_Animator;
    public GameObject mg_Head;

    private Vector3 rayOrigin;
    private Vector3 direction;


    public bool NeedRotation = true;

    public GameObject HealthObj;

    public NavMeshAgent m_agent;

    /// <summary>
    /// This is the maximum health. Start copies it into TankHealth, and the health bar's X scale is
    /// the ratio of the two.
    /// </summary>
    public float TankMainHealth = 100;
    [HideInInspector]
    public float TankHealth = 100;

    public float CoorectionHeight = 10;

    public float StartWithDelay = 0.5f;

    public bool HasGun = true;

    public float ShootRate = 2;

    public float DamagePercent = 10;

    public bool IsFixedPostion;

    private bool runOnce = true;
    private bool DinoVisible;

    public int MakeMoveFromDistance = 180;

    /// <summary>
    /// Index of the next child to take from the shared AI bullet pool. It wraps back to 0 once it
    /// reaches 21, so children 0 to 20 are used.
    /// </summary>
    protected int BulletCount;
    private List<Vector3> aipathCurvePoints = new List<Vector3>() { };


   /// <summary>
   /// Passed to ForceObj as the force multiplier when the robot is destroyed.
   /// </summary>
   public int force_obj =50;

    // Use this for initialization
    void Start()
    {
        TankHealth = TankMainHealth;

        m_Animator = GetComponent<Animator>();
        m_agent = GetComponent<NavMeshAgent>();

        // TargetPos stays null for the first second. The follow and aim blocks in Update check for
        // null, so nothing chases or aims before it is set.
        Invoke("Settarget", 1f);


        HealthObj.transform.localPosition = new Vector3(HealthObj.transform.localPosition.x, HealthObj.transform.localPosition.y, -0.1f);
    }

    /// <summary>
    /// Does nothing unless the game has started. Update calls it only once, because it sets the
    /// StartedFollowing latch just before the call.
    /// </summary>
    public void StartFollowing()
    {
        if (PlayArea.mYScript.Is_GameStarted)
        {

            CanFollow = true;
            m_Animator.SetFloat("Forwards", 1);

            // This repeats until shotNow sees IsBlasted and cancels its invokes.
            InvokeRepeating("shotNow", 0.2f, 3);
        }
    }


    void Settarget()
    {
        TargetPos = DinoController.myScript.MainDino_player.gameObject;
    }

    public void Update()
    {

        // Fixed-position robots never get a destination, but their turret can still turn through
        // the next block.
        if (CanFollow && !IsBlasted && !IsFixedPostion && m_agent != null && TargetPos != null)
        {
            m_agent.destination = TargetPos.transform.position;
        }

        if (CanFollow && !IsBlasted && NeedRotation && TargetPos != null)
        {
            // CoorectionHeight lifts the aim point above the player's pivot. With the default of
            // 10, the turret aims 10 units higher.
            RefPoint.transform.LookAt(TargetPos.transform.position + new Vector3(0, CoorectionHeight, 0));
        }



        // if hero mowe away start follwing enemy

        if (!StartedFollowing && PlayArea.mYScript.Is_GameStarted)
        {
            // With the default of 180, a player 150 units away starts the chase, while one 200
            // units away does not.
            if (Vector3.Distance(this.transform.position, DinoController.myScript.MainDino_player.transform.position) <= MakeMoveFromDistance)
            {
                StartedFollowing = true;
                StartFollowing();
            }
        }

        // for moving enemy


        if (!IsBlasted)
        {
            // The agent is guarded by !IsBlasted because RecieveDamage disables it on death.
            if (m_agent.remainingDistance <= m_agent.stoppingDistance) //done with path
                m_agent.Stop();
            else
                m_agent.Resume();
        }

    }



    void DrawPath(NavMeshPath AiPath)
    {
        if (AiPath.corners.Length < 2)
        {
            return;
        }


        if (AiPath.corners.Length > 0 && AiPath.corners.Length < 100)
        {
            for (int i = 0; i < AiPath.corners.Length; i++)
            {
            }
        }
    }


    // called for every gun attached on tank object
    void shotNow()
    {
        // With no arguments, CancelInvoke stops every pending Invoke on this behaviour, including
        // a queued ShotDino. The block below is then skipped because IsBlasted is true.
        if (IsBlasted)
            CancelInvoke();


        if (!IsBlasted && !PlayArea.IsIn_missionComplete && !GameTimerHandler.myScript.Is_LevelFail)
        {
            for (int i = 0; i < fireEffect.Length; i++)
            {
                fireEffect[i].Play();
            }

            Debug.Log("---- Shooting");

            // project positon
            if (BulletCount >= 21)
            {
                // After child 20 is fired, BulletCount is 21, so the next shot starts again from
                // child 0.
                BulletCount = 0;
            }


            GameObject obj = BulletType.mee.AllBullets_Ai.transform.GetChild(BulletCount).gameObject;
            obj.transform.position = firepoint.transform.position;
            obj.transform.rotation = firepoint.transform.rotation;

            obj.GetComponent<MyBullet>().canMove = true;
            obj.SetActive(true);
            BulletCount++;
            // Damage to the player comes from this delayed ShotDino, not from anything else in
            // this method.
            Invoke("ShotDino", 0.5F);
        }
    }

    /// <summary>
    /// A damage of 0, the default, means the player's MakeDamage is used instead. For example, with
    /// 100 maximum health and three hits of 40, health goes 60, 20, then -20. The bar scale goes
    /// 0.6, 0.2, then -0.2, and the third hit destroys the robot.
    /// </summary>
    public void RecieveDamage(int damage = 0)
    {
        if (damage == 0)
        {
            TankHealth -= DinoController.myScript.MainDino_player.MakeDamage;
        }
        else
        {
            TankHealth -= damage;
        }

        HealthObj.transform.localScale = new Vector3(TankHealth / TankMainHealth, HealthObj.transform.localScale.y, HealthObj.transform.localScale.z);

        // Death is judged on the bar scale, which equals TankHealth divided by TankMainHealth.
        // Health that drops below zero still counts.
        if (HealthObj.transform.localScale.x <= 0)
        {

            // Setting this first makes Update and shotNow stop acting on the robot.
            IsBlasted = true;

            m_agent.enabled = false;

            BlastEffect.SetActive(true);
            HealthObj.SetActive(false);


            this.GetComponent<Animator>().SetTrigger("Dead2");

            // Called with _remove false and noY true, so the robot stays active, its height is
            // frozen and it is pushed away.
            ForceObj(force_obj, this.gameObject, false, true);
            DestroyObj.SetActive(false);
            HealthObj.transform.parent.gameObject.SetActive(false);
        }
    }



    /// <summary>
    /// DamagePercent is subtracted from DinoHealth as a flat amount. For example, with
    /// DinoMainHealth 200 and health 200, a hit of 10 leaves 190 and a fill of 0.95. The level
    /// fails once the fill reaches 0 or below.
    /// </summary>
    void ShotDino()
    {
        if (HasGun && !PlayArea.IsIn_missionComplete && !GameTimerHandler.myScript.Is_LevelFail)
        {

            PlayArea.mYScript.Call_BloodEffect();
            DinoController.myScript.MainDino_player.DinoHealth -= DamagePercent;
            DinoController.myScript.HealthObj_ui.fillAmount = DinoController.myScript.MainDino_player.DinoHealth / DinoController.myScript.MainDino_player.DinoMainHealth;

            if (DinoController.myScript.HealthObj_ui.fillAmount <= 0)
            {
                PlayArea.mYScript.makeFailForce();
            }
        }
    }


    /// <summary>
    /// Only an object tagged Robot counts as a kill and earns score. Every call retags the object
    /// and, when speed is above 0, adds a temporary Rigidbody and pushes it. It also releases the
    /// blast pieces and re-checks targets, and it finishes the mission if Nextmission is set.
    /// </summary>
    void ForceObj(int speed, GameObject obj, bool _remove = false, bool noY = false)
    {
        if (obj.tag == "Robot")
        {
            DinoCollider.Count_Robots++;

            DinoCollider.myScript.ScoreInGame += 100;
            Text_Up.myScript.TextUpClone2(100, transform.position);

        
            // This only advances while the task has a robot target and the kill count is within
            // it. With a target of 5, kills 1 to 5 count and the sixth does not.
            if (CityTaskScript.myScript.Count_Robots > 0 && DinoCollider.Count_Robots <= CityTaskScript.myScript.Count_Robots)
            {
                PlayArea.mYScript.Sound_Blast2.Play();

                CityTaskScript.myScript.TargetCountDone++;
                DinoCollider.myScript.CheckDataObj(CityTaskScript.myScript.TickObj_Robots, CityTaskScript.myScript.TickObj_Robots.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>(), DinoCollider.Count_Robots, CityTaskScript.myScript.Count_Robots, DinoCollider.myScript.RobotData);
            }
            BlastEffect.SetActive(false);
        }

        obj.tag = "SecondHit";
        obj.layer = 15; // make collider less

        if (speed > 0)
        {
            if (obj.GetComponent<Rigidbody>() == null)
            {
                obj.AddComponent<Rigidbody>();
            }

            if (noY)
            {
                obj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
            }


            // With speed 50, the force is (-150, 100, 0). When Y is frozen, the upward part has no
            // effect.
            obj.GetComponent<Rigidbody>().AddForce(new Vector3(-3, 2, 0) * speed);
            Debug.Log("destroy " + obj.GetComponent<Rigidbody>());

            // The added Rigidbody is removed after 3 seconds, even if it was there before this
            // call.
            Destroy(obj.GetComponent<Rigidbody>(), 3f);
        }
        else
        {
            obj.tag = "Finish"; // return original tag
        }

        if (_remove)
        {
            obj.SetActive(false);
        }

        if (ChildObjectForBlast.Length >= 1)
        {
            for (int i = 0; i < ChildObjectForBlast.Length; i++)
            {
                ChildObjectForBlast[i].isKinematic = false;
                ChildObjectForBlast[i].useGravity = true;

                // The integer overload of Random.Range excludes its maximum. So X falls in -5 to 4
                // and Y in 2 to 4, before both are multiplied by speed.
                ChildObjectForBlast[i].AddForce(new Vector3(Random.Range(-5, 5), Random.Range(2, 5), 0) * speed);
            }
        }

        // target Check
        DinoCollider.myScript.TargetCheck();


        // task or mission next



        if (Nextmission != null)
        {
            // This global flag is what shotNow and ShotDino check, so every robot stops firing
            // once the mission is complete.
            PlayArea.IsIn_missionComplete=true;
            Nextmission.SetActive(true);

            PlayArea.mYScript.MissionCompleteIn();

        }

    }

}
