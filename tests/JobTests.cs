// One test for each job in shared/JOBS.md, then the rules they rest on. Each builds its scene as the
// example does and drives the frames.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The engine's scene, invoke and destroy queues, clock, input and PlayerPrefs are static, so tests
/// run one at a time, as the assembly attribute sets, and each starts from an empty engine.
/// </summary>
public class JobTests
{
	static readonly Log log = Log.Listen ();

	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every one.
	/// </summary>
	public JobTests ()
	{
		Engine.Reset ();
		log.Lines.Clear ();
	}

	/// <summary>Takes the other parts out of the scene before they start.</summary>
	static void Off (params Component[] parts)
	{
		// Done before any Step, these objects never get Start or Update, since Step only starts
		// and updates scripts on active objects.
		foreach (Component c in parts)
			c.gameObject.SetActive (false);
	}

	static Battle Started (Battle b, float seconds)
	{
		// Run(1) is 50 frames of 0.02 s, so every active script has started and updated before
		// StartMission; the given seconds are counted after it.
		Engine.Run (1);
		b.Mission.StartMission ();
		Engine.Run (seconds);
		return b;
	}

	[Fact]
	public void TankerWaitsForTheStartThenChasesAimsAndShoots ()
	{
		Battle b = new Battle ();
		Off (b.Robot, b.Tower, b.Launcher, b.Jeep);
		Engine.Run (1);
		Assert.Equal (0, log.Shots);
		Assert.Equal (120, b.Tanker.transform.position.z);
		b.Mission.StartMission ();
		// The mission object turns itself off, so Step gives its scripts no further Update.
		Assert.False (b.Mission.gameObject.activeSelf);
		Engine.Run (3);
		Assert.True (b.Tanker.transform.position.z < 95);
		// The third argument is the decimal precision; a cannon x of 340 to 359.5 is a tilt of -20
		// to -0.5 degrees wrapped into 0..360.
		Assert.Equal (180, b.Tanker.Uperpart_obj.transform.localEulerAngles.y, 1);
		Assert.InRange (b.Tanker.Cannon_obj.transform.localEulerAngles.x, 340, 359.5f);
		Assert.Equal (2, log.Shots);
		GameObject bullet = BulletType.mee.AllBullets_Ai.transform.GetChild (1).gameObject;
		Assert.True (bullet.activeSelf && bullet.GetComponent<MyBullet> ().canMove);
		Assert.Equal (296, b.Dino.DinoHealth);
		// The bar fills in proportion to health out of 300: 296 / 300 is 0.9867 to the four
		// decimals asked.
		Assert.Equal (296f / 300, b.Health.fillAmount, 4);
		Assert.True (b.Play.BloodEffect.isPlaying);
	}

	[Fact]
	public void RocketLauncherStartsAfterItsDelayAndFiresEveryThreeSeconds ()
	{
		Battle b = new Battle ();
		Off (b.Robot, b.Tower, b.Tanker, b.Jeep);
		Started (b, 5);
		Assert.Equal (296, b.Dino.DinoHealth);
	}

	[Fact]
	public void DinoAtZeroHealthFailsTheLevelAndNoEnemyFiresAgain ()
	{
		Battle b = Started (new Battle (30), 8);
		Assert.True (GameTimerHandler.myScript.Is_LevelFail);
		Assert.True (b.Play.LevelFailed_obj.activeSelf);
		Assert.Equal (0, b.Health.fillAmount);
		// Taken after the failure, these let the next five seconds prove that nothing hits or
		// fires once the level has failed.
		float health = b.Dino.DinoHealth;
		int shots = log.Shots;
		Engine.Run (5);
		Assert.Equal (health, b.Dino.DinoHealth);
		Assert.Equal (shots, log.Shots);
	}

	[Fact]
	public void DestroyedEnemiesScoreTickTheMissionAndCompleteTheLevel ()
	{
		Battle b = Started (new Battle (), 1);
		Assert.Equal (5, Battle.Destroy (() => b.Tanker.RecieveDamage (), () => b.Tanker.IsBlasted));
		Assert.Equal (25, b.Hud.ScoreInGame);
		// FindObjectsOfType returns components on active objects only, so a "+25" text must be
		// showing, not just exist.
		Assert.Contains (UnityEngine.Object.FindObjectsOfType (typeof (Text)).Cast<Text> (), t => t.text == "+25");
		Assert.Equal ("1/1", b.Hud.TankersData.text);
		Assert.Equal ("1/1", b.Task.TickObj_Tanker.transform.GetChild (1).GetComponent<Text> ().text);
		Assert.True (b.Task.TickObj_Tanker.transform.GetChild (0).gameObject.activeSelf);
		Assert.True (b.Tanker.GetComponent<Rigidbody> ().velocity.x < 0);
		Assert.False (b.Tanker.HealthObj.activeSelf);
		// Scores add per kind: the tanker's 25, the statue's 50 to make 75, then the robot's 100
		// to make 175; the launcher, destroyed after the level is complete, adds nothing.
		Assert.Equal (2, Battle.Destroy (() => b.Statue.RecieveDamage (50), () => b.Statue.IsBlasted));
		Assert.Equal (75, b.Hud.ScoreInGame);
		Assert.False (DinoCollider.Is_LeveComplete);
		Battle.Destroy (() => b.Robot.RecieveDamage (), () => b.Robot.IsBlasted);
		Assert.Equal (175, b.Hud.ScoreInGame);
		Assert.True (DinoCollider.Is_LeveComplete);
		Assert.True (b.Play.MissionComplete_obj.activeSelf);
		Assert.False (b.Nextmission.activeSelf);
		Battle.Destroy (() => b.Launcher.RecieveDamage (), () => b.Launcher.IsBlasted);
		Assert.True (b.Nextmission.activeSelf);
		Assert.Equal (175, b.Hud.ScoreInGame);
	}

	[Fact]
	public void KillsBeyondOrWithoutATargetScoreWithoutTickingAndTheLevelNeedsEveryTarget ()
	{
		Battle b = Started (new Battle (), 1);
		b.Task.Count_Statue = 0;
		DinoCollider.Count_Tanker = 1;
		b.Tanker.m_agent = null;
		Battle.Destroy (() => b.Tanker.RecieveDamage (), () => b.Tanker.IsBlasted);
		Battle.Destroy (() => b.Statue.RecieveDamage (), () => b.Statue.IsBlasted);
		// Both kills still score, 25 + 50 = 75, but neither counts toward TargetCountDone or ticks
		// the tanker's row.
		Assert.Equal (75, b.Hud.ScoreInGame);
		Assert.Equal (0, b.Task.TargetCountDone);
		Assert.False (b.Task.TickObj_Tanker.transform.GetChild (0).gameObject.activeSelf);
		b.Task.TargetCountDone = 1;
		b.Hud.TargetCheck ();
		Assert.False (DinoCollider.Is_LeveComplete);
		b.Task.Count_Robots = b.Task.Count_Tanker = b.Task.TargetCountDone = 0;
		b.Hud.TargetCheck ();
		Assert.False (DinoCollider.Is_LeveComplete);
	}

	[Fact]
	public void RobotFollowsFiresAndDies ()
	{
		Battle b = new Battle ();
		Off (b.Tanker, b.Tower, b.Launcher, b.Jeep);
		Vector3 start = b.Robot.transform.position;
		Started (b, 4);
		// The dino stands at the origin, so after one second plus four the robot must be more than
		// 10 units nearer to it than at the start.
		Assert.True (Vector3.Distance (b.Robot.transform.position, Vector3.zero) < Vector3.Distance (start, Vector3.zero) - 10);
		Animator animator = b.Robot.GetComponent<Animator> ();
		Assert.Equal (1, animator.GetFloat ("Forwards"));
		Assert.Equal (280, b.Dino.DinoHealth);
		Battle.Destroy (() => b.Robot.RecieveDamage (), () => b.Robot.IsBlasted);
		Assert.True (animator.GetBool ("Dead2"));
		Assert.Equal (100, b.Hud.ScoreInGame);
		Assert.Equal ("1/1", b.Hud.RobotData.text);
	}

	[Fact]
	public void TowerGunFacesTheDinoAndFiresOnlyWithin80 ()
	{
		Battle b = new Battle ();
		Off (b.Tanker, b.Robot, b.Launcher, b.Jeep);
		Engine.Run (4);
		// The gun aims 5 units above the dino at the origin; its forward must lie within 0.01 of
		// that unit direction.
		Vector3 aim = (new Vector3 (0, 5, 0) - b.Tower.transform.position).normalized;
		Assert.True (Vector3.Distance (b.Tower.transform.forward, aim) < 0.01f);
		Assert.Equal (290, b.Dino.DinoHealth);
		b.Dino.transform.position = new Vector3 (0, 0, 100);
		Engine.Run (4);
		Assert.Equal (290, b.Dino.DinoHealth);
		Assert.Equal (5, Battle.Destroy (() => b.Tower.RecieveDamage (), () => b.Tower.IsBlasted));
		Assert.True (b.Tower.BlastEffect.activeSelf);
		// Back at the origin the dino is in range again, so an unchanged 290 shows the blasted
		// tower has stopped firing.
		b.Dino.transform.position = Vector3.zero;
		Engine.Run (4);
		Assert.Equal (290, b.Dino.DinoHealth);
	}

	[Fact]
	public void JeepDrivesAtTheDinoStopsWithin35AndAimsAndShoots ()
	{
		Battle b = new Battle ();
		Engine.Run (1);
		Assert.Equal (15, b.Jeep.Agent.speed);
		Assert.Equal (1.5f, b.Jeep.VehicleFire_Delay);
		// Precision 0 rounds both sides to whole numbers, so the distance must round to 98: one
		// second at speed 15, 50 frames of 0.3, short of 113.1.
		Assert.Equal (113.1f - 15, Vector3.Distance (b.Jeep.transform.position, Vector3.zero), 0);
		Assert.NotEqual (Quaternion.identity, b.Jeep.VehicleTyres [0].transform.localRotation);
		Engine.Run (7.5f);
		Assert.True (Vector3.Distance (b.Jeep.transform.position, Vector3.zero) <= 35);
		Assert.Equal (1, b.Jeep.Bullet_Pos.transform.childCount);
		// A forward.x below -0.7 keeps the gun within about 45 degrees of -x, as cos 45° is about
		// 0.707.
		Assert.True (b.Jeep.Gun.transform.forward.x < -0.7f);
		Engine.Run (1.5f);
		Assert.Equal (2, b.Jeep.Bullet_Pos.transform.childCount);
		b.Jeep.DisableUI ();
		Assert.False (b.Jeep.obj_MapUI.activeSelf);
	}

	[Fact]
	public void JeepHaltsOnLevelCompleteAndResumesAfter ()
	{
		Battle b = new Battle ();
		Engine.Run (1);
		DinoCollider.Is_LeveComplete = true;
		Vector3 halted = b.Jeep.transform.position;
		Engine.Run (1);
		Assert.Equal (halted, b.Jeep.transform.position);
		// Engine.Reset leaves this static alone, so clearing it here both lets the jeep go on and
		// keeps it false for later tests.
		DinoCollider.Is_LeveComplete = false;
		Engine.Run (1);
		Assert.NotEqual (halted, b.Jeep.transform.position);
	}

	[Fact]
	public void RadarPointsFromTheDinoAtTheMissionAndHidesWithin60 ()
	{
		Battle b = new Battle ();
		b.Dino.transform.position = new Vector3 (0, 0, 100);
		Engine.Step ();
		Transform icon = b.Radar.MissionIcon.transform, arrow = b.Radar.RadarRef.transform;
		Assert.Null (icon.parent);
		Assert.Equal (new Vector3 (300, 2, 0), icon.position);
		Assert.Equal (Vector3.one * 5, icon.localScale);
		Assert.Equal (new Vector3 (0, 2, 100), arrow.position);
		// From the dino at (0, 0, 100) to the icon at (300, 2, 0) the level direction is (300, 0,
		// -100), the same as (3, 0, -1) once normalized.
		Assert.True (Vector3.Distance (arrow.forward, new Vector3 (3, 0, -1).normalized) < 0.001f);
		Assert.True (arrow.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().enabled);
		// At (250, 0, 0) the dino is about 50 units from the icon, inside 60, so the arrow's
		// sprite must switch off.
		b.Dino.transform.position = new Vector3 (250, 0, 0);
		Engine.Step ();
		Assert.False (arrow.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().enabled);
	}

	[Fact]
	public void MapZoomsWithinItsLimitsAndPansWhileDragged ()
	{
		Map m = new Map ();
		Engine.Step ();
		m.Swipe.ButtonClick (m.ZoomIn);
		Assert.Equal (50, m.View2.orthographicSize);
		m.Swipe.ButtonClick (m.ZoomIn);
		Assert.Equal (50, m.View.orthographicSize);
		Assert.Equal (1.5f, m.Swipe.SwipeSpeed, 4);
		for (int i = 0; i < 10; i++)
			m.Swipe.ButtonClick (m.ZoomOut);
		Assert.Equal (500, m.View.orthographicSize);
		Assert.Equal (500, m.View2.orthographicSize);
		Input.SetMouse (new Vector3 (640, 360, 0), true);
		Engine.Step ();
		Input.SetAxis ("Mouse X", 2);
		Engine.Step ();
		Input.SetAxis ("Mouse X", 1);
		Engine.Step ();
		// The button is up for this last frame, so its axis value of 2 must not pan: only frames
		// with the button held count toward the final position.
		Input.SetMouse (new Vector3 (640, 360, 0), false);
		Input.SetAxis ("Mouse X", 2);
		Engine.Step ();
		Assert.Equal (new Vector3 (-45, 200, 0), m.View.transform.position);
	}

	[Fact]
	public void DinoScreenBrowsesBuysChoosesAndCloses ()
	{
		Menu m = new Menu (700);
		Engine.Step ();
		m.Page.gameObject.SetActive (true);
		Vector3 title = m.Page.movefrom_obj [0].transform.position;
		Assert.Equal (800, title.y);
		Engine.Run (2);
		Assert.Equal (300, m.Page.movefrom_obj [0].transform.position.y, 2);
		Assert.Equal ("700", m.Page.CoinsTxt.text);
		Assert.Contains (log.Lines, l => l.Contains ("no ad"));
		Assert.True (m.Script.DinoModels [0].activeSelf);
		m.Page.NextDino ();
		Assert.True (m.Script.DinoModels [1].activeSelf && !m.Script.DinoModels [0].activeSelf);
		Assert.Equal ("500", m.Page.DinoPrice_txt.text);
		Assert.Equal ("Dino 2", m.Page.DinoName_txt.text);
		Assert.True (m.Page.ClickButtons [2].gameObject.activeSelf);
		m.Page.checkBuy ();
		// Buying Dino 2 at 500 leaves 700 - 500 = 200 coins and stores ownership under dino1, so
		// the keys count from 0 while the shown names count from 1.
		Assert.Equal (200, PlayerPrefs.GetInt (MyGameprefs.Coinns));
		Assert.Equal ("true", PlayerPrefs.GetString ("dino1"));
		Assert.Equal ("200", m.Page.CoinsTxt.text);
		Assert.True (m.Page.ClickButtons [3].gameObject.activeSelf);
		m.Page.charSelect ();
		Assert.Equal (1, PlayerPrefs.GetInt (MyGameprefs.SelectedDino));
		m.Page.Closepop ();
		Assert.False (m.Page.UnlockPop_obj.activeSelf);
	}

	[Fact]
	public void DinoScreenRules ()
	{
		Menu m = new Menu (1000);
		Assert.Equal ("false", PlayerPrefs.GetString ("dino14"));
		Assert.Equal ("", PlayerPrefs.GetString ("dino0"));
		m.Page.gameObject.SetActive (true);
		Assert.False (m.Page.ClickButtons [0].interactable);
		Assert.False (m.Page.ClickButtons [2].gameObject.activeSelf);
		// Fourteen steps from the first dino reach index 14, the last, where Next is disabled and
		// Prev enabled.
		for (int i = 0; i < 14; i++)
			m.Page.NextDino ();
		Assert.False (m.Page.ClickButtons [1].interactable);
		Assert.True (m.Page.ClickButtons [0].interactable);
		m.Page.PrevDino ();
		m.Page.checkBuy ();
		Assert.Equal (1000, PlayerPrefs.GetInt (MyGameprefs.Coinns));
		Assert.Equal ("false", PlayerPrefs.GetString ("dino13"));
		Assert.Contains (log.Lines, l => l.Contains ("unpaid"));
		for (int i = 0; i < 11; i++)
			m.Page.PrevDino ();
		// Eleven more steps back land on index 2 (13 - 11), whose purchase takes the balance from
		// 1000 to 0.
		m.Page.checkBuy ();
		Assert.Equal (0, PlayerPrefs.GetInt (MyGameprefs.Coinns));
		PlayerPrefs.SetString ("dino3", "no");
		m.Page.NextDino ();
		Assert.False (m.Page.ClickButtons [2].gameObject.activeSelf);
	}

	[Fact]
	public void StoreHidesTheUnlockButtonOnceEveryDinoIsOwned ()
	{
		Menu m = new Menu (300);
		Engine.Step ();
		m.StorePage.gameObject.SetActive (true);
		Assert.Equal ("300", m.StorePage.CoinsTxt.text);
		Assert.Equal (-300 - 500, m.StorePage.fromDown_obj [0].transform.position.y);
		m.Store.BuyInapp (2);
		Assert.Contains (log.Lines, l => l.Contains ("item 2") && l.Contains ("unpaid"));
		// Keys dino1 to dino13 become true but dino14 does not, so the button stays until
		// UnlockAllDinos.
		for (int i = 1; i < 14; i++)
			PlayerPrefs.SetString ("dino" + i, "true");
		m.Script.Check_BtnVis ();
		Assert.True (m.Store.UnlockDinoBtn.activeSelf);
		m.Page.UnlockAllDinos ();
		Assert.False (m.Store.UnlockDinoBtn.activeSelf);
	}

	[Fact]
	public void PulseScalesTo1Point1AndBack ()
	{
		Battle b = new Battle ();
		// Run(0.24) is 12 frames of 0.02 s; after the next two runs the clock stands at 0.44 s and
		// then 0.84 s.
		Engine.Run (0.24f);
		Assert.Equal (1.05f, b.Pulse.transform.localScale.x, 2);
		Engine.Run (0.2f);
		Assert.Equal (1.1f, b.Pulse.transform.localScale.y, 2);
		Engine.Run (0.4f);
		Assert.Equal (1, b.Pulse.transform.localScale.x, 2);
	}

	[Fact]
	public void WalkNewFiresTwoSecondsAfterStart ()
	{
		Battle b = new Battle ();
		// Start runs in the first frame, when Time.time is already 0.02, so a two-second timer set
		// there is due at 2.02: after 1.96 s of frames and before 2.06.
		Engine.Run (1.96f);
		Assert.False (b.Walker.GetBool ("WalkNew"));
		Engine.Run (0.1f);
		Assert.True (b.Walker.GetBool ("WalkNew"));
	}

	[Fact]
	public void TapMovesTheMarkerAndASecondTouchTakesOverFromFinger0 ()
	{
		Touches t = new Touches ();
		Input.SetTouches (new Touch { fingerId = 0, position = new Vector2 (748, 360), pressure = 1 });
		Engine.Step ();
		Assert.Equal (new Vector3 (3, 0, -8.5f), t.Marker.transform.position);
		Assert.Equal ("1 :: 0 ::: 1", t.Test.M2Txt.text);
		Input.SetTouches (new Touch { fingerId = 0, position = new Vector2 (640, 360), phase = TouchPhase.Ended },
			new Touch { fingerId = 1, position = new Vector2 (640, 432), phase = TouchPhase.Moved, pressure = 0.5f });
		Engine.Step ();
		// Both taps map at 36 pixels per unit from the screen centre (640, 360): 108 px right gave
		// x = 3 and 72 px up gives y = 2, now from finger 1 since finger 0 has ended.
		Assert.Equal (new Vector3 (0, 2, -8.5f), t.Marker.transform.position);
		Assert.Equal ("2 :: 0 ::: 0.5", t.Test.M2Txt.text);
	}

	[Fact]
	public void PressingTheObjectLogsAa ()
	{
		Touches t = new Touches ();
		Input.SetMouse (new Vector3 (640, 360, 0), true);
		Engine.Step ();
		Assert.DoesNotContain ("aa ", log.Lines);
		// Letting go first makes the next press a new button-down, which Step needs before it
		// casts a ray from the main camera and sends OnMouseDown to the hit object's scripts.
		Input.SetMouse (t.View.WorldToScreenPoint (t.Drag.transform.position), false);
		Engine.Step ();
		Input.SetMouse (t.View.WorldToScreenPoint (t.Drag.transform.position), true);
		Engine.Step ();
		Assert.Contains ("aa ", log.Lines);
	}
}
