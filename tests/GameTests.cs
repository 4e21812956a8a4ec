using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each job through the game's scripts, in scenes laid out by the example's builder, with frames run
/// by Engine.Frame. What the stand-ins print is read from the console output.
/// </summary>
public class GameTests {

	/// <summary>
	/// xUnit builds a new class instance for each test, so each test gets an empty writer.
	/// </summary>
	StringWriter output = new StringWriter ();

	public GameTests () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		// GO_count is static, so it is set back to true here in case an earlier test changed it.
		MountainGameManager.GO_count = true;
		// The scene list and builder must be in place before any LoadLevel call in a test.
		Application.levels = Scenes.Levels;
		Application.sceneBuilder = Scenes.Build;
		// After this call every Console line lands in output, which Count and the Contains checks
		// read.
		Console.SetOut (output);
	}

	int Count (string text) {
		// Splitting on the text yields one more piece than there are matches; for example "a x b
		// x" split on "x" gives 3 pieces, so the count is 2.
		return output.ToString ().Split (text).Length - 1;
	}

	static MainMenuManager Menu () {
		Application.LoadLevel (0);
		// One short frame lets the menu's start-up code run before the test reads its state.
		Engine.Frame (0.1f);
		return GameObject.Find ("MainMenu").GetComponent<MainMenuManager> ();
	}

	static MountainGameManager Level (string scene) {
		// No frame is run here, so a test can set hp or GameTime before the level's first update.
		Application.LoadLevel (scene);
		return GameObject.Find ("GameManager").GetComponent<MountainGameManager> ();
	}

	static void Press () {
		// The key is released and then a frame runs, so the scripts see the key-up during that
		// frame.
		Input.Release (KeyCode.Escape);
		Engine.Frame (0.1f);
	}

	static void Run (int seconds) {
		for (int i = 0; i < seconds; i++) {
			// Run(3) gives three separate one-second updates rather than one three-second step.
			Engine.Frame (1);
		}
	}

	[Fact]
	public void MenuSoundStartsOnAndToggles () {
		// Pause is set before loading to show that the menu unpauses and saves sound as 1 when no
		// value is stored.
		AudioListener.pause = true;
		MainMenuManager menu = Menu ();
		Assert.False (AudioListener.pause);
		Assert.True (menu.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		// Each Sound call flips the listener pause, swaps the two icons and rewrites the saved
		// value.
		menu.Sound ();
		Assert.True (AudioListener.pause);
		Assert.True (menu.SoundOut.activeSelf);
		Assert.False (menu.SoundIn.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		menu.Sound ();
		Assert.False (AudioListener.pause);
		Assert.True (menu.SoundIn.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
	}

	[Fact]
	public void SavedSoundOffStartsMuted () {
		PlayerPrefs.SetInt ("sound", 0);
		MainMenuManager menu = Menu ();
		Assert.True (AudioListener.pause);
		Assert.True (menu.SoundOut.activeSelf);
		Assert.False (menu.GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void MenuScreensOpenAndLoadLevels () {
		MainMenuManager menu = Menu ();
		menu.Play ();
		Assert.True (menu.levelScreen.activeSelf);
		Assert.False (menu.MainScreen.activeSelf);
		// Opening the level screen is expected to show exactly one Unity ad.
		Assert.Equal (1, Count ("Unity full-screen ad"));
		menu.Back ();
		Assert.False (menu.levelScreen.activeSelf);
		Assert.True (menu.MainScreen.activeSelf);
		menu.SelectLevel ();
		Assert.True (menu.loading.activeSelf);
		// SelectLevel is expected to load level2, and SelectLevel6 to load level1.
		Assert.Equal ("level2", Application.loadedLevelName);
		Menu ().SelectLevel6 ();
		Assert.Equal ("level1", Application.loadedLevelName);
	}

	[Fact]
	public void BackKeyTogglesTheExitPrompt () {
		MainMenuManager menu = Menu ();
		Press ();
		Assert.True (menu.Exit.activeSelf);
		Press ();
		Assert.False (menu.Exit.activeSelf);
		// Opening and then closing the exit prompt gives a single Unity ad, not one per press.
		Assert.Equal (1, Count ("Unity full-screen ad"));
		// The third press reopens the prompt so that No has something to close.
		Press ();
		menu.No ();
		Assert.False (menu.Exit.activeSelf);
		menu.Yes ();
		Assert.Contains ("the game quits", output.ToString ());
	}

	[Fact]
	public void SavedUnlockEnablesOnlyItsButton () {
		PlayerPrefs.SetInt ("level2", 1);
		MainMenuManager menu = Menu ();
		for (int i = 0; i < 4; i++) {
			// With only level2 saved, only button index 1 is enabled with its first child hidden;
			// the others stay disabled with the child shown.
			Assert.Equal (i == 1, menu.buttons [i].GetComponent<Button> ().enabled);
			Assert.Equal (i != 1, menu.buttons [i].transform.GetChild (0).gameObject.activeSelf);
		}
	}

	[Fact]
	public void MoreOpensTheStoreAndShareSharesTheGame () {
		MainMenuManager menu = Menu ();
		menu.More ();
		menu.Share ();
		Assert.Contains ("Application.OpenURL https://play.google.com/store/apps/developer?id=", output.ToString ());
		// The title is matched loosely; only the store details URL prefix is fixed.
		Assert.Matches (@"Share: .+ https://play\.google\.com/store/apps/details\?id=", output.ToString ());
	}

	[Theory]
	[InlineData (129.5f, "2:09")]
	[InlineData (130.5f, "2:10")]
	public void TimerShowsMinutesAndPaddedSeconds (float time, string shown) {
		MountainGameManager game = Level ("level2");
		game.GameTime = time;
		Engine.Frame (0);
		// The fraction is dropped and seconds are padded, so 129.5 shows as 2:09 and 130.5 as
		// 2:10. Frame(0) refreshes the text without spending time.
		Assert.Equal (shown, game.TimerText.text);
	}

	[Fact]
	public void TimerCountsDownAndHealthBarFollowsThePlayer () {
		MountainGameManager game = Level ("level2");
		game.Player.GetComponent<DamageManager> ().hp = 80;
		// After one one-second frame the timer is expected to read 0:59, and the slider to copy
		// hp.
		Engine.Frame (1);
		Assert.Equal ("0:59", game.TimerText.text);
		Assert.Equal (80, game.HealthAmount.value);
	}

	[Theory]
	[InlineData (-5, 30.5f, "0:29", "0")]
	[InlineData (100, 0.5f, "0:00", "100")]
	public void NoHealthOrNoTimeFailsTheLevel (int hp, float time, string timeShown, string healthShown) {
		MountainGameManager game = Level ("level2");
		game.Player.GetComponent<DamageManager> ().hp = hp;
		game.GameTime = time;
		// In both cases the level fails. An hp of -5 shows as 0, and 0.5 s minus one second stops
		// at 0:00.
		Engine.Frame (1);
		Assert.Equal (0, Time.timeScale);
		Assert.True (game.FailScreen.activeSelf);
		Assert.Equal (timeShown, game.timeFail.text);
		// The fail screen is expected to show four enemies left in level2.
		Assert.Equal ("4", game.EnemyFail.text);
		Assert.Equal (healthShown, game.HealthFail.text);
	}

	[Fact]
	public void FullScreenAdsAlternateOnePerFailedScene () {
		MountainGameManager game = Level ("level2");
		game.Player.GetComponent<DamageManager> ().hp = 0;
		// Two failed loads of the scene give one Heyzap and one Unity ad, so the services
		// alternate at one ad per failure.
		Run (2);
		game.RestartGame ();
		Level ("level2").Player.GetComponent<DamageManager> ().hp = 0;
		Run (3);
		Assert.Equal (1, Count ("Heyzap full-screen ad"));
		Assert.Equal (1, Count ("Unity full-screen ad"));
	}

	[Theory]
	[InlineData ("level3", "level2")]
	[InlineData ("level2", "level1")]
	[InlineData ("level5", "level4")]
	public void NoEnemyLeftCompletesTheLevelAndUnlocks (string scene, string key) {
		MountainGameManager game = Level (scene);
		// The first frame lets the level set up its enemies before they are all destroyed.
		Engine.Frame (1);
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag ("Enemy")) {
			UnityEngine.Object.Destroy (enemy, 0);
		}
		Run (2);
		Assert.True (game.CompleteScreen.activeSelf);
		Assert.Equal ("100", game.ScoreComplete.text);
		Assert.Equal (0, Time.timeScale);
		// The unlock key is the one for the scene number below: level3 writes level2, level2
		// writes level1, and level5 writes level4.
		Assert.Equal (1, PlayerPrefs.GetInt (key));
	}

	[Fact]
	public void BackKeyPausesOnceAndResumeRestores () {
		MountainGameManager game = Level ("level2");
		Engine.Frame (1);
		Press ();
		// A second press while paused keeps the game paused and adds no second ad.
		Press ();
		Assert.Equal (0, Time.timeScale);
		Assert.False (game.Player.activeSelf);
		Assert.True (game.PauseScreen.activeSelf);
		Assert.Equal ("0:58", game.timePause.text);
		Assert.Equal ("1", game.EnemyPause.text);
		Assert.Equal ("100", game.HealthPause.text);
		Assert.Equal (1, Count ("Unity full-screen ad"));
		game.ResumeGame ();
		Assert.Equal (1, Time.timeScale);
		Assert.True (game.Player.activeSelf);
		Assert.False (game.PauseScreen.activeSelf);
		Assert.True (game.Pause1.activeSelf && game.Health1.activeSelf && game.Time1.activeSelf);
	}

	[Fact]
	public void RestartNextAndMenuLoadTheirScenes () {
		// The time scale is set to 0 first, to show that RestartGame and MenuGame put it back to
		// 1.
		Time.timeScale = 0;
		Level ("level3").RestartGame ();
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("level3", Application.loadedLevelName);
		Level ("level3").Next ();
		Assert.Equal ("level4", Application.loadedLevelName);
		Level ("level6").Next ();
		// Next from level6 is expected to return to scene index 0.
		Assert.Equal (0, Application.loadedLevel);
		Time.timeScale = 0;
		Level ("level3").MenuGame ();
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void ZoomButtonsStepTheGunCamera () {
		MountainGameManager game = Level ("level2");
		game.ZoomIn ();
		// Each zoom step is 2 degrees: one ZoomIn gives 58, then two ZoomOut calls give 60 and
		// then 62.
		Assert.Equal (58, game.ZoomingPurpose.gunCamera.fieldOfView);
		game.ZoomOut ();
		game.ZoomOut ();
		Assert.Equal (62, game.ZoomingPurpose.gunCamera.fieldOfView);
	}

	[Theory]
	[InlineData (0)]
	[InlineData (1)]
	public void LevelManagerPlacesPlayerAndEnemiesBySavedLevel (int saved) {
		// A saved value of 0 activates only the first enemy and leaves the player at x 0. A value
		// of 1 activates the rest instead and puts the player at x 50.
		PlayerPrefs.SetInt ("level1", saved);
		MountainGameManager game = Level ("level2");
		Engine.Frame (1);
		Assert.Equal (saved == 0, game.ey [0].activeSelf);
		Assert.All (game.ey.Skip (1), enemy => Assert.Equal (saved == 1, enemy.activeSelf));
		Assert.Equal (saved == 1 ? 50 : 0, game.Player.transform.position.x);
	}

	[Fact]
	public void TankClosesInThenStopsFiresAndDrainsHealth () {
		MountainGameManager game = Level ("level2");
		GameObject tank = game.ey [0];
		TankAi ai = tank.GetComponent<TankAi> ();
		// With no patrol points and the default listen distance, the tank should hold its spawn
		// position for three seconds.
		tank.GetComponent<Navigationer> ().points = new Transform[0];
		Run (3);
		Assert.Equal (new Vector3 (-10, 0, 45), tank.transform.position);
		ai.listenDistance = 100;
		Engine.Frame (1);
		Assert.True (tank.transform.position.z < 45);
		Assert.True (tank.GetComponent<NavMeshAgent> ().enabled);
		// At z 8 the tank is in firing range, so navigation stops and the flames, turret and sound
		// come on.
		tank.transform.position = new Vector3 (0, 0, 8);
		Engine.Frame (1);
		Assert.False (tank.GetComponent<NavMeshAgent> ().enabled);
		Assert.False (tank.GetComponent<Navigationer> ().enabled);
		Assert.True (ai.smallflames.activeSelf && ai.small.activeSelf && ai.S.activeSelf);
		Assert.True (ai.Turrent.GetComponent<RotateTurret> ().enabled);
		Assert.True (tank.GetComponent<AudioSource> ().isPlaying);
		Image scope = GameObject.Find ("Scope 1").GetComponent<Image> ();
		Run (2);
		// Two seconds of firing leave hp at 100; the third second takes it to 99.
		Assert.Equal (100, game.Player.GetComponent<DamageManager> ().hp);
		Engine.Frame (1);
		Assert.Equal (99, game.Player.GetComponent<DamageManager> ().hp);
		Assert.True (scope.enabled);
		// After the player moves far away, the scope stays on for three more seconds and is hidden
		// on the fourth.
		game.Player.transform.position = new Vector3 (0, 0, -1000);
		Run (3);
		Assert.True (scope.enabled);
		Engine.Frame (1);
		Assert.False (scope.enabled);
		Assert.Equal (99, game.Player.GetComponent<DamageManager> ().hp);
		scope.enabled = true;
		Engine.Frame (1);
		Assert.True (scope.enabled);
		Camera actionCamera = game.ActionCamera.GetComponent<Camera> ();
		// After one frame with the action camera on, four more seconds end with the scope hidden
		// again.
		actionCamera.enabled = true;
		Engine.Frame (1);
		actionCamera.enabled = false;
		Run (4);
		Assert.False (scope.enabled);
	}

	[Fact]
	public void DeathStopsTheTankForGoodAndDropsItsWeapon () {
		MountainGameManager game = Level ("level2");
		GameObject tank = game.ey [0];
		ThrowWeapon drop = tank.GetComponent<ThrowWeapon> ();
		// At a yaw of 90 degrees the weapon's forward axis is +x, so the expected velocity of 8
		// along x and 0 along z follows that direction.
		drop.weapon.transform.rotation = Quaternion.Euler (0, 90, 0);
		Run (2);
		tank.GetComponent<DamageManager> ().hp = 0;
		Engine.Frame (1);
		Assert.Equal (tank.transform.position, drop.weapon.transform.position);
		tank.transform.position = new Vector3 (0, 0, 8);
		// Moving the dead tank into firing range must not turn its turret back on.
		Engine.Frame (1);
		Assert.False (tank.GetComponent<TankAi> ().Turrent.GetComponent<RotateTurret> ().enabled);
		Assert.False (drop.disableWeapon.activeSelf);
		Assert.True (drop.otherObject.activeSelf);
		Assert.True (drop.weapon.activeSelf);
		Vector3 velocity = drop.weapon.GetComponent<Rigidbody> ().velocity;
		Assert.Equal (8, velocity.x, 3);
		Assert.Equal (0, velocity.z, 3);
	}

	[Fact]
	public void TankPatrolsItsPointsInOrder () {
		GameObject tank = Level ("level2").ey [0];
		// A listen distance of 0 keeps the tank patrolling instead of chasing the player.
		tank.GetComponent<TankAi> ().listenDistance = 0;
		tank.transform.position = new Vector3 (-20, 0, 45);
		NavMeshAgent agent = tank.GetComponent<NavMeshAgent> ();
		Run (2);
		List<Vector3> visited = new List<Vector3> { agent.destination };
		// Each change of destination is recorded, capped at 200 half-second frames. The expected
		// order is points 0, 1, 2 and then 0 again.
		for (int i = 0; i < 200 && visited.Count < 4; i++) {
			Engine.Frame (0.5f);
			if (!visited.Last ().Equals (agent.destination)) {
				visited.Add (agent.destination);
			}
		}
		Transform[] points = tank.GetComponent<Navigationer> ().points;
		Assert.Equal (new[] { points [0].position, points [1].position, points [2].position, points [0].position }, visited);
		Assert.True (tank.GetComponent<Animator> ().GetBool ("walk"));
	}

	[Fact]
	public void DemoStepsThroughItsClipsAndBackFromTheLast () {
		Application.LoadLevel ("demo");
		DemoScene demo = GameObject.Find ("Demo").GetComponent<DemoScene> ();
		Engine.Frame (1);
		string[] names = demo.anim.Select (clip => clip.name).ToArray ();
		foreach (string name in names) {
			// Each Next is expected to show the next clip's name and play that clip.
			demo.Next ();
			Assert.Equal (name, demo.DisplayText.text);
			Assert.True (demo.GetComponent<Animation> ().IsPlaying (name));
		}
		demo.Back ();
		Assert.Equal (names [2], demo.DisplayText.text);
		demo.Next ();
		demo.Next ();
		demo.Next ();
		Assert.Equal (names [0], demo.DisplayText.text);
	}

	[Fact]
	public void ClickingTheLadderMovesThePlayerToItsTop () {
		MountainGameManager game = Level ("level2");
		// RequireReceiver reports an error when nothing handles OnMouseUp, so the test also needs
		// the ladder to have a handler.
		GameObject.Find ("Ladder").SendMessage ("OnMouseUp", SendMessageOptions.RequireReceiver);
		Engine.Frame (1);
		Assert.Equal (LeanDownOrUp.To.transform.position, game.Player.transform.position);
	}

	[Fact]
	public void EffectDestroysItselfAfterThreeSeconds () {
		Level ("level2");
		GameObject effect = GameObject.Find ("Effect");
		Engine.Frame (1);
		// The effect is still present after 3.5 s of frames and gone after 4.5 s. Assert on the
		// object relies on a destroyed object testing as false.
		Engine.Frame (2.5f);
		Assert.True (effect);
		Engine.Frame (1);
		Assert.False (effect);
	}

	[Fact]
	public void SwitchOnAllActivatesCanvasAndAdCallers () {
		Application.LoadLevel (0);
		SwitchOnAll all = GameObject.Find ("SwitchOnAll").GetComponent<SwitchOnAll> ();
		// This check runs before any frame, so both objects must start inactive.
		Assert.False (all.canvas.activeSelf || all.adsCallers.activeSelf);
		Engine.Frame (1);
		Assert.True (all.canvas.activeSelf && all.adsCallers.activeSelf);
	}
}
