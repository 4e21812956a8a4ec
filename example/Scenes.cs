/*
 * Builds the objects of one scene on request from Application.LoadLevel, which has already removed
 * the previous scene's objects. Build chooses one of three layouts by name. A component's Awake
 * runs as it is added to an object that is active in hierarchy; otherwise it runs when that object
 * is later activated. For that reason the builders create objects inactive whenever their scripts
 * must find their fields already set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part that the scene files play in Unity: the build list, and the objects of each
/// scene with the real scripts, their public fields wired. Art is not loaded: objects stand in empty.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The position in this array is the build index: LoadLevel(0) builds the main menu, and
	/// LoadLevel("demo") finds index 7 by searching here. The names must match the strings that
	/// Build tests.
	/// </summary>
	public static readonly string[] Levels = { "MainMenu", "level1", "level2", "level3", "level4", "level5", "level6", "demo" };

	public static void Build (string name) {
		if (name == "MainMenu") {
			Menu ();
		} else if (name == "demo") {
			Demo ();
		} else {
			// Every other name, level1 to level6, gets this same layout.
			Level ();
		}
	}

	static GameObject Child (GameObject parent, string name, bool active) {
		GameObject child = new GameObject (name);
		// Parenting happens before SetActive so that activation checks the parent's state. A child
		// of an inactive object is not woken, even when it is active itself.
		child.transform.SetParent (parent.transform);
		child.SetActive (active);
		return child;
	}

	static Text Label (GameObject parent, string name) {
		// The Text wakes at once under an active parent. Under an inactive screen, its Awake waits
		// until the screen is shown.
		return Child (parent, name, true).AddComponent<Text> ();
	}

	static void Menu () {
		// Built inactive and wired before Awake runs, as a scene file is.
		GameObject menu = new GameObject ("MainMenu");
		menu.SetActive (false);
		MainMenuManager manager = menu.AddComponent<MainMenuManager> ();
		menu.AddComponent<AudioSource> ();
		manager.Soundclip = new AudioClip { name = "Menu music" };
		manager.MainScreen = Child (menu, "MainScreen", true);
		manager.levelScreen = Child (menu, "LevelScreen", false);
		manager.Exit = Child (menu, "Exit", false);
		manager.loading = Child (menu, "Loading", false);
		manager.SoundIn = Child (menu, "SoundIn", false);
		manager.SoundOut = Child (menu, "SoundOut", false);
		manager.buttons = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// The buttons are named Level2 to Level5, one for each level after the first. Each has
			// its Button disabled and an active Lock child.
			manager.buttons [i] = Child (manager.levelScreen, "Level" + (i + 2), true);
			manager.buttons [i].AddComponent<Button> ().enabled = false;
			Child (manager.buttons [i], "Lock", true);
		}
		SwitchOnAll switchOn = new GameObject ("SwitchOnAll").AddComponent<SwitchOnAll> ();
		switchOn.canvas = Child (menu, "Canvas", false);
		switchOn.Admanager = new GameObject ("AdManager");
		switchOn.adsCallers = Child (switchOn.Admanager, "AdsCallers", false);
		// Activating the menu runs Awake on MainMenuManager, then on the AudioSource, then on the
		// active children. LevelScreen and the other inactive children stay unwoken.
		menu.SetActive (true);
	}

	static void Level () {
		GameObject player = new GameObject ("Player");
		player.tag = "Player";
		player.AddComponent<DamageManager> ();
		player.AddComponent<Collider> ();
		GunHanddle gun = Child (player, "GunCamera", true).AddComponent<GunHanddle> ();
		gun.gunCamera = gun.gameObject.AddComponent<Camera> ();

		// Enemies are built before the game manager, so LevelManager has activated them by the
		// time the manager first counts them.
		GameObject enemies = new GameObject ("Enemies");
		LevelManager levelManager = new GameObject ("LevelManager").AddComponent<LevelManager> ();
		levelManager.Playertransform = player.transform;
		levelManager.LevelTwoTransform = new GameObject ("LevelTwoSpawn").transform;
		levelManager.LevelTwoTransform.position = new Vector3 (50, 0, 0);
		levelManager.enemyToBeActive = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			levelManager.enemyToBeActive [i] = Tank (enemies, i);
		}

		MountainGameManager game = new GameObject ("GameManager").AddComponent<MountainGameManager> ();
		GameObject hud = new GameObject ("Canvas");
		game.Player = player;
		game.ActionCamera = new GameObject ("ActionCamera");
		game.ActionCamera.AddComponent<Camera> ().enabled = false;
		game.CanvasObject = hud;
		game.Objects = new GameObject ("Objects");
		game.Enemies = enemies;
		game.Environment = new GameObject ("Environment");
		game.ZoomingPurpose = gun;
		game.HealthAmount = Child (hud, "Health", true).AddComponent<Slider> ();
		game.TimerText = Label (hud, "Timer");
		game.GameTime = 60;
		game.PauseScreen = Child (hud, "PauseScreen", false);
		game.timePause = Label (game.PauseScreen, "Time");
		game.EnemyPause = Label (game.PauseScreen, "Enemies");
		game.HealthPause = Label (game.PauseScreen, "Health");
		game.FailScreen = Child (hud, "FailScreen", false);
		game.timeFail = Label (game.FailScreen, "Time");
		game.EnemyFail = Label (game.FailScreen, "Enemies");
		game.HealthFail = Label (game.FailScreen, "Health");
		game.CompleteScreen = Child (hud, "CompleteScreen", false);
		game.timeComplete = Label (game.CompleteScreen, "Time");
		game.ScoreComplete = Label (game.CompleteScreen, "Score");
		game.HealthComplete = Label (game.CompleteScreen, "Health");
		// The game manager shares the level manager's array, so ey[0] and enemyToBeActive[0] are
		// the same first tank.
		game.ey = levelManager.enemyToBeActive;
		game.Pause1 = Child (hud, "PauseButton", true);
		game.Health1 = Child (hud, "HealthBar", true);
		game.Time1 = Child (hud, "TimerPanel", true);

		GameObject scope = Child (hud, "Scope 1", true);
		scope.AddComponent<Image> ().enabled = false;
		scope.AddComponent<SplatterOff> ();

		GameObject ladder = new GameObject ("Ladder");
		ladder.AddComponent<Collider> ();
		ladder.AddComponent<LeanDownOrUp> ().player = player;
		// From and To are static, so each level load overwrites the previous scene's ladder ends.
		LeanDownOrUp.From = ladder;
		LeanDownOrUp.To = new GameObject ("LadderTop");
		LeanDownOrUp.To.transform.position = new Vector3 (0, 6, 2);

		new GameObject ("Effect").AddComponent<SelfDestroy> ();
	}

	/// <summary>
	/// A tank that patrols three points: across, out of the player's hearing, then in toward the
	/// player at the origin.
	/// </summary>
	static GameObject Tank (GameObject enemies, int index) {
		// The tank is created inactive. Its components therefore get no Awake until it is
		// activated, and then they wake in the order added, TankAi first after the Transform, with
		// every field already set.
		GameObject tank = Child (enemies, "Tank" + index, false);
		tank.tag = "Enemy";
		// Each tank starts on its first patrol point, and all four tanks use the same three
		// points.
		tank.transform.position = new Vector3 (-10, 0, 45);
		TankAi ai = tank.AddComponent<TankAi> ();
		ai.listenDistance = 30;
		tank.AddComponent<CharacterController> ();
		tank.AddComponent<NavMeshAgent> ();
		Navigationer patrol = tank.AddComponent<Navigationer> ();
		patrol.points = new Transform[3];
		// With the player at the origin, the first two points are about 46.1 away (the square root
		// of 100 + 2025), beyond listenDistance 30. The third point is 5 away.
		Vector3[] points = { new Vector3 (-10, 0, 45), new Vector3 (10, 0, 45), new Vector3 (0, 0, 5) };
		for (int i = 0; i < 3; i++) {
			patrol.points [i] = new GameObject ("Patrol" + index + "." + i).transform;
			patrol.points [i].position = points [i];
		}
		tank.AddComponent<Animator> ();
		tank.AddComponent<AnimationController> ();
		tank.AddComponent<EnemyAttack> ();
		tank.AddComponent<AudioSource> ().clip = new AudioClip { name = "Shot" };
		tank.AddComponent<DamageManager> ();
		ThrowWeapon drop = tank.AddComponent<ThrowWeapon> ();
		drop.disableWeapon = Child (tank, "Gun", true);
		drop.otherObject = Child (tank, "Wreck", false);
		drop.weapon = new GameObject ("DroppedGun");
		drop.weapon.AddComponent<Rigidbody> ();
		// The dropped gun is a root object built inactive. Its Rigidbody has mass 1, so an impulse
		// changes its velocity by exactly the force.
		drop.weapon.SetActive (false);
		drop.applyForce = true;
		ai.Turrent = Child (tank, "Turret", true);
		// The turret script starts disabled and its three children start hidden. The host reports
		// a tank as firing while SmallFlames is shown.
		ai.Turrent.AddComponent<RotateTurret> ().enabled = false;
		ai.smallflames = Child (ai.Turrent, "SmallFlames", false);
		ai.small = Child (ai.Turrent, "Small", false);
		ai.S = Child (ai.Turrent, "S", false);
		return tank;
	}

	static void Demo () {
		DemoScene demo = new GameObject ("Demo").AddComponent<DemoScene> ();
		demo.gameObject.AddComponent<Animation> ();
		// The clip order is Idle, Run, Shoot. DisplayText sits on its own root object, ClipName,
		// not under Demo.
		demo.anim = new AnimationClip[] { new AnimationClip { name = "Idle" }, new AnimationClip { name = "Run" }, new AnimationClip { name = "Shoot" } };
		demo.DisplayText = new GameObject ("ClipName").AddComponent<Text> ();
	}
}
