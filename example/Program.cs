// The start: runs one scene, giving the input a player would, and prints what the game's code did.
// dotnet run --project example -- battle | battle-lose | menu | map | touch
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Set by Main before any scene is built, so every Console line written while the scene builds
	/// and runs is kept; Fight reads its Shots count and TouchScreen its Lines.
	/// </summary>
	static Log log;

	public static void Main (string[] args)
	{
		log = Log.Listen ();
		switch (args.Length > 0 ? args [0] : "battle") {
		case "battle":
			Fight (false);
			break;
		case "battle-lose":
			Fight (true);
			break;
		case "menu":
			MenuScreens ();
			break;
		case "map":
			MapScreen ();
			break;
		case "touch":
			TouchScreen ();
			break;
		default:
			Console.WriteLine ("scenes: battle, battle-lose, menu, map, touch");
			break;
		}
	}

	static void Say (string text)
	{
		Console.WriteLine (">> " + text);
	}

	static void Fight (bool lose)
	{
		// A Dino health of 30 instead of 300 is the only difference between the two runs until the
		// lose branch below.
		Battle b = new Battle (lose ? 30 : 300);
		Engine.Run (1);
		// This is read before StartMission, while LevelMissionpage has left gameStarted false and
		// PlayArea.Is_GameStarted is still unset, so it shows the level before it starts.
		Say ("mission page open for 1 s: shots " + log.Shots + ", Dino health " + b.Dino.DinoHealth + ", tanker at " + b.Tanker.transform.position);
		// Sets both started flags and hides the mission page; everything printed after this comes
		// from a running level.
		b.Mission.StartMission ();
		Engine.Run (9);
		Say ("after the start: shots logged " + log.Shots + ", Dino health " + b.Dino.DinoHealth + ", health bar " + b.Health.fillAmount + ", blood effect " + b.Play.BloodEffect.isPlaying);
		Say ("tanker at " + b.Tanker.transform.position + ", upper yaw " + b.Tanker.Uperpart_obj.transform.localEulerAngles.y + ", cannon pitch " + b.Tanker.Cannon_obj.transform.localEulerAngles.x);
		Say ("robot at " + b.Robot.transform.position + ", Forwards " + b.Robot.GetComponent<Animator> ().GetFloat ("Forwards"));
		Say ("jeep at " + b.Jeep.transform.position + ", muzzle flashes " + b.Jeep.Bullet_Pos.transform.childCount);
		Say ("radar arrow at " + b.Radar.RadarRef.transform.position + " facing " + b.Radar.RadarRef.transform.forward + ", sprite shown " + Sprite (b));
		Say ("pulse scale " + b.Pulse.transform.localScale + ", WalkNew fired " + b.Walker.GetBool ("WalkNew"));
		if (lose) {
			// Taken after the first ten seconds, so the difference printed after the next run
			// counts only the shots of the following five seconds.
			int shots = log.Shots;
			Engine.Run (5);
			Say ("level failed " + GameTimerHandler.myScript.Is_LevelFail + ", failed panel " + b.Play.LevelFailed_obj.activeSelf + "; 5 s later: Dino health " + b.Dino.DinoHealth + ", new shots " + (log.Shots - shots));
			return;
		}
		Destroy ("tower gun", () => b.Tower.RecieveDamage (), () => b.Tower.IsBlasted);
		Destroy ("tanker", () => b.Tanker.RecieveDamage (), () => b.Tanker.IsBlasted);
		// Only the statue is hit with an explicit damage, 50 a hit; the other enemies call
		// RecieveDamage with no argument.
		Destroy ("wall statue", () => b.Statue.RecieveDamage (50), () => b.Statue.IsBlasted);
		// Captured after the statue and before the robot, so the distance printed after the
		// two-second run covers the robot's fight and those two seconds.
		Vector3 jeep = b.Jeep.transform.position;
		Destroy ("robot", () => b.Robot.RecieveDamage (), () => b.Robot.IsBlasted);
		Say ("tasks: tanker " + b.Hud.TankersData.text + ", robots " + b.Hud.RobotData.text + ", statues " + b.Hud.StatueData.text + ", ticks " + b.Task.TickObj_Robots.transform.GetChild (0).gameObject.activeSelf);
		Engine.Run (2);
		// Battle sets one target each for robots, tankers and statues and none for boats, so
		// DinoCollider.TargetCheck completes the level once TargetCountDone reaches 1 + 1 + 1 = 3;
		// CityTaskScript has no tower count.
		Say ("level complete " + DinoCollider.Is_LeveComplete + ", complete panel " + b.Play.MissionComplete_obj.activeSelf + ", jeep moved " + Vector3.Distance (jeep, b.Jeep.transform.position));
		Destroy ("rocket launcher", () => b.Launcher.RecieveDamage (), () => b.Launcher.IsBlasted);
		Say ("next mission shown " + b.Nextmission.activeSelf);
		b.Jeep.DisableUI ();
		// Moving Dino_OLD to x 260 puts it 40 units from the mission target, which Battle places
		// at x 300, and one Step lets the radar and jeep react before they are read.
		b.Dino.transform.position = new Vector3 (260, 0, 0);
		Engine.Step ();
		Say ("Dino moved near the mission: radar sprite shown " + Sprite (b) + "; jeep map UI shown " + b.Jeep.obj_MapUI.activeSelf);
	}

	/// <summary>
	/// Follows Battle's layout of RadarArrow, then Pivot, then Sprite: child 0 of child 0 holds the
	/// SpriteRenderer whose enabled flag says whether the arrow is drawn.
	/// </summary>
	static bool Sprite (Battle b)
	{
		return b.Radar.RadarRef.transform.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().enabled;
	}

	static void Destroy (string name, Action hit, Func<bool> blasted)
	{
		int hits = Battle.Destroy (hit, blasted);
		// Text_Up clones the FloatText template, and clones carry the (Clone) suffix, so this
		// gathers the floating score texts that exist at that moment; Text_Up asks for each to be
		// destroyed after LifeTime, 1 s by default.
		string texts = string.Join (" ", UnityEngine.Object.FindObjectsOfType (typeof (Text)).Cast<Text> ().Where (t => t.name == "FloatText(Clone)").Select (t => t.text));
		Say (name + " destroyed after " + hits + " hits: score " + DinoCollider.myScript.ScoreInGame + ", targets done " + CityTaskScript.myScript.TargetCountDone + ", floating text " + texts);
	}

	static void MenuScreens ()
	{
		// Prices in Menu are index times 500, so these 1000 coins cover model 1 at 500 and then
		// leave 500, below model 2's 1000.
		Menu m = new Menu (1000);
		Engine.Step ();
		m.Page.gameObject.SetActive (true);
		Engine.Run (2);
		Say ("dino screen: coins " + m.Page.CoinsTxt.text + ", " + Dino (m));
		m.Page.NextDino ();
		Say ("next: " + Dino (m));
		m.Page.checkBuy ();
		Say ("bought: coins " + PlayerPrefs.GetInt (MyGameprefs.Coinns) + ", coinns text " + m.Page.CoinsTxt.text + ", " + Dino (m));
		m.Page.NextDino ();
		m.Page.checkBuy ();
		Say ("too few coins: coins " + PlayerPrefs.GetInt (MyGameprefs.Coinns) + ", " + Dino (m));
		for (int i = 2; i < 14; i++)
			m.Page.NextDino ();
		Say ("browsed to the last: " + Dino (m));
		for (int i = 14; i > 1; i--)
			m.Page.PrevDino ();
		m.Page.charSelect ();
		m.Page.Closepop ();
		Say ("chose dino " + PlayerPrefs.GetInt (MyGameprefs.SelectedDino) + ", popup shown " + m.Page.UnlockPop_obj.activeSelf);
		m.Page.gameObject.SetActive (false);
		m.StorePage.gameObject.SetActive (true);
		Engine.Run (2);
		Say ("store: coins " + m.StorePage.CoinsTxt.text + ", unlock-dinos button shown " + m.Store.UnlockDinoBtn.activeSelf);
		// AdManager here never completes a purchase (its BuyItem only logs), so UnlockAllDinos is
		// called directly afterwards.
		m.Store.BuyInapp (2);
		m.Page.UnlockAllDinos ();
		Say ("unlocked all: " + Dino (m) + ", unlock-dinos button shown " + m.Store.UnlockDinoBtn.activeSelf);
	}

	static string Dino (Menu m)
	{
		// Menu creates the buttons in the order Prev, Next, Buy, Select, InApp, so an active index
		// 2 is read as locked and indices 0 and 1 as the arrows.
		Button[] b = m.Page.ClickButtons;
		int shown = Array.FindIndex (m.Script.DinoModels, d => d.activeSelf);
		return "model " + shown + " '" + m.Page.DinoName_txt.text + "' price " + m.Page.DinoPrice_txt.text + (b [2].gameObject.activeSelf ? " locked" : " owned") + ", prev " + b [0].interactable + ", next " + b [1].interactable;
	}

	static void MapScreen ()
	{
		Map m = new Map ();
		Engine.Step ();
		for (int i = 0; i < 3; i++)
			m.Swipe.ButtonClick (m.ZoomIn);
		Say ("zoom in x3: sizes " + m.View.orthographicSize + " and " + m.View2.orthographicSize + ", swipe speed " + m.Swipe.SwipeSpeed);
		for (int i = 0; i < 10; i++)
			m.Swipe.ButtonClick (m.ZoomOut);
		Say ("zoom out x10: sizes " + m.View.orthographicSize + " and " + m.View2.orthographicSize + ", swipe speed " + m.Swipe.SwipeSpeed);
		// A drag over three frames: press at screen centre, one frame with the button held and
		// both axes moved, then release at (700, 400); the axes last only the frame they are set
		// for.
		Input.SetMouse (new Vector3 (640, 360, 0), true);
		Engine.Step ();
		Input.SetAxis ("Mouse X", 2);
		Input.SetAxis ("Mouse Y", 1);
		Engine.Step ();
		Input.SetMouse (new Vector3 (700, 400, 0), false);
		Engine.Step ();
		Say ("dragged: map camera at " + m.View.transform.position);
	}

	static void TouchScreen ()
	{
		Touches t = new Touches ();
		Engine.Step ();
		// With orthographicSize 10 one pixel is 10/360 units, so x 748 is 108 px, 3 units, right
		// of centre; the ray from the camera at z -20 meets the board's front face at (3, 0,
		// -0.5), missing the box.
		Input.SetTouches (new Touch { fingerId = 0, position = new Vector2 (748, 360), phase = TouchPhase.Began, pressure = 1 });
		Engine.Step ();
		Say ("tap: marker at " + t.Marker.transform.position + ", text '" + t.Test.M2Txt.text + "'");
		Input.SetTouches (new Touch { fingerId = 0, position = new Vector2 (640, 360), phase = TouchPhase.Ended, pressure = 1 },
			new Touch { fingerId = 1, position = new Vector2 (640, 432), phase = TouchPhase.Moved, pressure = 0.5f });
		Engine.Step ();
		Say ("finger 0 lifts: marker at " + t.Marker.transform.position + ", text '" + t.Test.M2Txt.text + "'");
		// The box centre (5, 5, -2) projects to screen (820, 540); the ray from there meets the
		// box's front face at z -3, nearer than the board at -0.5. The button was up, so this
		// frame counts as a press.
		Input.SetMouse (t.View.WorldToScreenPoint (t.Drag.transform.position), true);
		Engine.Step ();
		Say ("mouse press on the box logged 'aa': " + log.Lines.Contains ("aa "));
	}
}
