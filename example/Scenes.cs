// The engine's part: builds in code the objects that the game's scenes hold, as a scene file would
// (created inactive, the inspector's fields set, then activated). The tests build the same scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Only roots are listed, since activating a root also activates its active children. Load
	/// clears the list, so each scene built in a run activates only its own roots.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject> ();

	/// <summary>An object at a local position. A root stays inactive until Load.</summary>
	public static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject (name);
		// A root is deactivated before anything is added to it; a child keeps its own active flag
		// and is held back only by its inactive root.
		if (parent == null) {
			g.SetActive (false);
			roots.Add (g);
		}
		// The parent is set before the position because setting parent keeps the world pose; the
		// coordinates given are then local to the parent's position, rotation and scale.
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}

	/// <summary>
	/// Turns the object itself off, so it stays hidden even after Load activates its root; Battle
	/// and Menu use it for panels, blast effects, pool bullets and the menu pages.
	/// </summary>
	public static GameObject Hidden (string name, GameObject parent)
	{
		GameObject g = Make (name, parent);
		g.SetActive (false);
		return g;
	}

	public static Text Label (string name, GameObject parent)
	{
		return Make (name, parent).AddComponent<Text> ();
	}

	/// <summary>Activates the roots made since the last Load, as loading the scene would.</summary>
	public static void Load ()
	{
		foreach (GameObject g in roots)
			g.SetActive (true);
		roots.Clear ();
	}
}

/// <summary>Keeps the lines the game logs, passing them on to the console.</summary>
public class Log : TextWriter
{
	/// <summary>
	/// Initialised when the Log is constructed, before Listen redirects Console, so it holds the
	/// original output and WriteLine does not write back into itself.
	/// </summary>
	readonly TextWriter console = Console.Out;
	public readonly List<string> Lines = new List<string> ();

	public override Encoding Encoding {
		get { return console.Encoding; }
	}

	/// <summary>
	/// Counts only lines exactly equal to '---- Shooting'; Program's own '&gt;&gt; ' lines land in
	/// Lines too but never match.
	/// </summary>
	public int Shots {
		get { return Lines.FindAll (l => l == "---- Shooting").Count; }
	}

	public override void WriteLine (string value)
	{
		Lines.Add (value);
		console.WriteLine (value);
	}

	public static Log Listen ()
	{
		Log log = new Log ();
		Console.SetOut (log);
		return log;
	}
}

/// <summary>The city level: the Dino, its HUD and mission, and every kind of enemy.</summary>
public class Battle
{
	public Dino_Obj Dino;
	public Image Health;
	public PlayArea Play;
	public LevelMissionpage Mission;
	public CityTaskScript Task;
	public DinoCollider Hud;
	public TanksAi Tanker, Launcher, Statue;
	public Robot_AI Robot;
	public TowerGunsAi Tower;
	public JeepController Jeep;
	public GameObject Nextmission;
	public RadarHandler Radar;
	public GameObject Pulse;
	public Animator Walker;

	public Battle (float dinoHealth = 300)
	{
		GameObject dinoOld = Scene.Make ("Dino_OLD");
		Dino = dinoOld.AddComponent<Dino_Obj> ();
		Dino.DinoHealth = Dino.DinoMainHealth = dinoHealth;
		// The body's collider is a box centred 10 above Dino_OLD with side 20, so it spans 0 to 20
		// in height and -10 to 10 across.
		GameObject body = Scene.Make ("Dino", dinoOld, 0, 10, 0);
		body.tag = "Player";
		body.transform.localScale = Vector3.one * 20;
		body.AddComponent<Collider> ();

		// Made with new GameObject, not Scene.Make, so this holder is never in roots and stays
		// inactive; its children serve as templates: FloatText for Text_Up, Muzzle for the jeep.
		GameObject prefabs = new GameObject ("Prefabs");
		prefabs.SetActive (false);
		GameObject floatText = new GameObject ("FloatText");
		floatText.transform.parent = prefabs.transform;
		floatText.AddComponent<Text> ();
		GameObject muzzle = new GameObject ("Muzzle");
		muzzle.transform.parent = prefabs.transform;

		// The level's singletons share this HUD object; each Awake stores itself in a static field
		// (myScript, mYScript or mee) that other scripts read.
		GameObject hud = Scene.Make ("HUD");
		DinoController controller = hud.AddComponent<DinoController> ();
		controller.MainDino_player = Dino;
		controller.HealthObj_ui = Health = Scene.Make ("HealthBar", hud).AddComponent<Image> ();
		Play = hud.AddComponent<PlayArea> ();
		Play.Sound_Blast1 = Scene.Make ("Blast1", hud).AddComponent<AudioSource> ();
		Play.Sound_Blast2 = Scene.Make ("Blast2", hud).AddComponent<AudioSource> ();
		// A child of Dino_OLD rather than of the HUD, so the blood effect stays with the Dino.
		Play.BloodEffect = Scene.Make ("Blood", dinoOld).AddComponent<ParticleSystem> ();
		Play.LevelFailed_obj = Scene.Hidden ("LevelFailed", hud);
		Play.MissionComplete_obj = Scene.Hidden ("MissionComplete", hud);
		hud.AddComponent<GameTimerHandler> ();
		hud.AddComponent<Text_Up> ().TextObj = floatText;
		Hud = hud.AddComponent<DinoCollider> ();
		Hud.RobotData = Scene.Label ("RobotData", hud);
		Hud.TankersData = Scene.Label ("TankersData", hud);
		Hud.StatueData = Scene.Label ("StatueData", hud);
		Hud.Boatsdata = Scene.Label ("Boatsdata", hud);
		Task = hud.AddComponent<CityTaskScript> ();
		// One target each for robots, tankers and statues and none for boats, so TargetCheck's
		// total is 3.
		Task.Count_Robots = Task.Count_Tanker = Task.Count_Statue = 1;
		Task.TickObj_Robots = Row ("RobotsRow", hud);
		Task.TickObj_Tanker = Row ("TankerRow", hud);
		Task.TickObj_Statue = Row ("StatueRow", hud);
		Task.TickObj_Boat = Row ("BoatRow", hud);
		Mission = Scene.Make ("MissionPage", hud).AddComponent<LevelMissionpage> ();
		GameObject pool = Scene.Make ("Bullets", hud);
		for (int i = 0; i < 21; i++)
			Scene.Hidden ("Bullet", pool).AddComponent<MyBullet> ();
		hud.AddComponent<BulletType> ().AllBullets_Ai = pool;

		// Tank roots sit at (x, 0, z): the tanker at (0, 0, 120), the launcher at (-100, 0, 0),
		// the statue at (30, 0, 30).
		Tanker = Tank ("Tanker", "militarytanker", 0, 120);
		Tanker.m_agent.speed = 10;
		// The launcher is untagged, fixed in place and not a tanker, and it holds the NextMission
		// object that Program checks after destroying it.
		Launcher = Tank ("RocketLauncher", "Untagged", -100, 0);
		Launcher.IsRocketLauncher = true;
		Launcher.Istanker = false;
		Launcher.IsFixedPostion = true;
		Launcher.Nextmission = Nextmission = Scene.Hidden ("NextMission", hud);
		Statue = Tank ("WallStatue", "wallstatue", 30, 30);
		Statue.Istanker = Statue.HasGun = Statue.NeedRotation = false;

		GameObject robot = Scene.Make ("Robot", null, -60, 0, 60);
		robot.tag = "Robot";
		robot.AddComponent<Animator> ();
		robot.AddComponent<NavMeshAgent> ().stoppingDistance = 30;
		Robot = robot.AddComponent<Robot_AI> ();
		Robot.HealthObj = Scene.Make ("Health", Scene.Make ("HealthBar", robot, 0, 15, 0));
		Robot.BlastEffect = Scene.Hidden ("Blast", robot);
		Robot.DestroyObj = Scene.Make ("Body", robot);
		Robot.RefPoint = Scene.Make ("RefPoint", robot, 0, 10, 0);
		Robot.firepoint = Scene.Make ("FirePoint", Robot.RefPoint, 0, 0, 3);
		Robot.fireEffect = new[] { Robot.firepoint.AddComponent<ParticleSystem> () };

		GameObject tower = Scene.Make ("TowerGun", null, 0, 10, -60);
		Tower = tower.AddComponent<TowerGunsAi> ();
		Tower.HealthObj = Scene.Make ("Health", tower, 0, 10, 0);
		Tower.BlastEffect = Scene.Hidden ("Blast", tower);
		Tower.firepoint = Scene.Make ("FirePoint", tower, 0, 0, 3);
		Tower.fireEffect = Tower.firepoint.AddComponent<ParticleSystem> ();

		GameObject jeep = Scene.Make ("Jeep", null, 80, 0, 80);
		jeep.AddComponent<NavMeshAgent> ();
		Jeep = jeep.AddComponent<JeepController> ();
		Jeep.Vehicle_Speed = 20;
		Jeep.VehicleFire_Delay = 1;
		Jeep.mb_IsActive = true;
		Jeep.TyreRotation_Speed = 360;
		Jeep.VehicleTyres = new[] { Scene.Make ("Tyre", jeep) };
		Jeep.Gun = Scene.Make ("Gun", jeep, 0, 3, 0);
		// Bullet_Pos sits 4 ahead of the gun, which is 3 above the jeep; Program counts its
		// children as muzzle flashes, and Muzzle_Effect is the inactive template under Prefabs.
		Jeep.Bullet_Pos = Scene.Make ("BulletPos", Jeep.Gun, 0, 0, 4);
		Jeep.Muzzle_Effect = muzzle;
		Jeep.obj_MapUI = Scene.Make ("MapIcon", jeep);

		// The target is 300 units along x from the Dino's start; Program later moves the Dino to x
		// 260, 40 units away.
		GameObject target = Scene.Make ("MissionTarget", null, 300, 0, 0);
		Radar = target.AddComponent<RadarHandler> ();
		Radar.NeedRadarIcon = true;
		Radar.MissionIcon = Scene.Make ("MissionIcon", target);
		// The arrow is a child of Dino_OLD, so it follows the Dino; its SpriteRenderer sits two
		// levels down, under Pivot, which is the path Program.Sprite reads.
		Radar.RadarRef = Scene.Make ("RadarArrow", dinoOld);
		Scene.Make ("Sprite", Scene.Make ("Pivot", Radar.RadarRef)).AddComponent<SpriteRenderer> ();

		Pulse = Scene.Make ("Pulse");
		ScaleObj pulse = Pulse.AddComponent<ScaleObj> ();
		pulse._xx = pulse._yy = 1.1f;
		pulse._time = 0.4f;
		pulse._easetype = iTween.EaseType.linear;
		pulse._looptype = iTween.LoopType.pingPong;
		Walker = Scene.Make ("Walker").AddComponent<Animator> ();
		Walker.gameObject.AddComponent<Testanim> ();
		Scene.Load ();
	}

	/// <summary>Hits an enemy once a frame, as the Dino's attacks would, until it is destroyed.</summary>
	public static int Destroy (Action hit, Func<bool> blasted)
	{
		// Checks blasted before each hit, so an enemy that is already blasted gives 0. One Step
		// follows every hit, so damage that takes effect within a frame is seen before the next
		// hit. An enemy blasted by its third hit returns 3.
		int hits = 0;
		for (; !blasted (); hits++) {
			hit ();
			Engine.Step ();
		}
		return hits;
	}

	/// <summary>A mission task row: child 0 its tick mark, child 1 its count text.</summary>
	static GameObject Row (string name, GameObject parent)
	{
		GameObject row = Scene.Make (name, parent);
		Scene.Hidden ("Tick", row);
		Scene.Label ("Count", row);
		return row;
	}

	static TanksAi Tank (string name, string tag, float x, float z)
	{
		GameObject root = Scene.Make (name, null, x, 0, z);
		root.tag = tag;
		TanksAi tank = root.AddComponent<TanksAi> ();
		tank.HealthObj = Scene.Make ("Health", Scene.Make ("HealthBar", root, 0, 15, 0));
		tank.BlastEffect = Scene.Hidden ("Blast", root);
		tank.DestroyObj = Scene.Make ("Body", root);
		tank.RefPoint = Scene.Make ("RefPoint", root, 0, 4, 0);
		// Upper sits 4 above the root and holds Cannon, which holds FirePoint 5 ahead, so yawing
		// Upper and pitching Cannon aim the fire point; Program prints those two angles.
		tank.Uperpart_obj = Scene.Make ("Upper", root, 0, 4, 0);
		tank.Cannon_obj = Scene.Make ("Cannon", tank.Uperpart_obj);
		tank.firepoint = Scene.Make ("FirePoint", tank.Cannon_obj, 0, 0, 5);
		tank.fireEffect = tank.firepoint.AddComponent<ParticleSystem> ();
		tank.m_agent = root.AddComponent<NavMeshAgent> ();
		tank.m_agent.stoppingDistance = 40;
		return tank;
	}
}

/// <summary>The menu: the dino screen and the store, each page opened by a button.</summary>
public class Menu
{
	public MenuScript Script;
	public UpgardePage Page;
	public Store_Integer Store;
	public StorePage StorePage;

	public Menu (int coins)
	{
		PlayerPrefs.SetInt (MyGameprefs.Coinns, coins);
		GameObject menu = Scene.Make ("Menu");
		// MenuScript's Awake, run at Load, writes 'false' under dino1 to dino14 when dino1 is
		// empty, so in a fresh run only model 0 is unlocked.
		Script = menu.AddComponent<MenuScript> ();
		Script.DinoModels = new GameObject[15];
		for (int i = 0; i < 15; i++)
			Script.DinoModels [i] = Scene.Make ("DinoModel" + i, menu);
		menu.AddComponent<AdManager> ();
		Store = menu.AddComponent<Store_Integer> ();
		Store.UnlockDinoBtn = Scene.Make ("UnlockDinos", menu);
		Store.UnlockLevelsBtn = Scene.Make ("UnlockLevels", menu);

		GameObject page = Scene.Hidden ("UpgradePage", menu);
		Page = page.AddComponent<UpgardePage> ();
		Page.CoinsTxt = Scene.Label ("coinns", page);
		Page.DinoPrice_txt = Scene.Label ("Price", page);
		Page.DinoName_txt = Scene.Label ("Name", page);
		Page.Dino_prices = new int[15];
		Page.DinoNames = new string[15];
		for (int i = 0; i < 15; i++) {
			// Model i costs i * 500, so model 0 is free and model 14 costs 7000; names count from
			// 1, so model 0 is 'Dino 1'.
			Page.Dino_prices [i] = i * 500;
			Page.DinoNames [i] = "Dino " + (i + 1);
		}
		// The order Prev, Next, Buy, Select, InApp fixes the indices that Program.Dino reads.
		Page.ClickButtons = new Button[5];
		string[] buttons = { "Prev", "Next", "Buy", "Select", "InApp" };
		for (int i = 0; i < 5; i++)
			Page.ClickButtons [i] = Scene.Make (buttons [i], page).AddComponent<Button> ();
		Page.UnlockPop_obj = Scene.Make ("UnlockPopup", page);
		Page.movefrom_obj = new[] { Scene.Make ("Title", page, 0, 300, 0), null };
		Page.fromLeft_obj = new[] { Scene.Make ("Back", page, -500, 300, 0) };
		Page.scalefrom_obj = new[] { Page.UnlockPop_obj };
		Page.fromRight_obj = new[] { Page.ClickButtons [1].gameObject };
		Page.fromDown_obj = new[] { Page.ClickButtons [2].gameObject };

		GameObject store = Scene.Hidden ("StorePage", menu);
		StorePage = store.AddComponent<StorePage> ();
		StorePage.CoinsTxt = Scene.Label ("coinns", store);
		StorePage.movefrom_obj = new[] { Scene.Make ("StoreTitle", store, 0, 300, 0) };
		StorePage.scalefrom_obj = new[] { Scene.Make ("Offer", store) };
		StorePage.fromDown_obj = new[] { Scene.Make ("BuyCoins", store, 0, -300, 0) };
		Scene.Load ();
	}
}

/// <summary>The big map with its two cameras and zoom buttons.</summary>
public class Map
{
	public SwipeHandler Swipe;
	public Camera View, View2;
	public GameObject ZoomIn, ZoomOut;

	public Map ()
	{
		GameObject map = Scene.Make ("Map");
		map.AddComponent<GamePlayScript> ();
		View = Scene.Make ("BigMapCamera", map, 0, 200, 0).AddComponent<Camera> ();
		View2 = Scene.Make ("BigMap2Camera", map, 0, 200, 0).AddComponent<Camera> ();
		View.orthographicSize = View2.orthographicSize = 100;
		Swipe = map.AddComponent<SwipeHandler> ();
		Swipe.bigMapView = View;
		Swipe.bigMap2View = View2;
		// The GameObjects are kept as well, since Program passes them, not the Buttons, to
		// SwipeHandler.ButtonClick.
		Swipe.ZoominBtn = (ZoomIn = Scene.Make ("ZoomIn", map)).AddComponent<Button> ();
		Swipe.zoomOutBtn = (ZoomOut = Scene.Make ("ZoomOut", map)).AddComponent<Button> ();
		Scene.Load ();
	}
}

/// <summary>The touch tests: a main camera looking at a board, a marker and a box.</summary>
public class Touches
{
	public Camera View;
	public TouchTest Test;
	public TouchTestDallelix Drag;
	public GameObject Marker;

	public Touches ()
	{
		// At z -20 with no rotation the camera looks along +z. It is tagged so that Camera.main
		// finds it, and size 10 gives 36 pixels per unit on the 720-pixel-high screen.
		View = Scene.Make ("MainCamera", null, 0, 0, -20).AddComponent<Camera> ();
		View.gameObject.tag = "MainCamera";
		View.orthographicSize = 10;
		GameObject board = Scene.Make ("Board");
		// The board spans -20 to 20 in x and y and -0.5 to 0.5 in z, so a ray from the camera near
		// the centre reaches it.
		board.transform.localScale = new Vector3 (40, 40, 1);
		board.AddComponent<Collider> ();
		Marker = Scene.Make ("Marker");
		GameObject ui = Scene.Make ("TouchUI");
		Test = ui.AddComponent<TouchTest> ();
		Test.MTxt = Scene.Label ("MTxt", ui);
		Test.M2Txt = Scene.Label ("M2Txt", ui);
		Test.aa = Marker;
		// The box spans 4 to 6 in x and y and -3 to -1 in z, in front of the board, so a ray
		// through it hits the box first.
		GameObject box = Scene.Make ("Box", null, 5, 5, -2);
		box.transform.localScale = Vector3.one * 2;
		box.AddComponent<Collider> ();
		Drag = box.AddComponent<TouchTestDallelix> ();
		Drag.aa = Marker;
		Scene.Load ();
	}
}
