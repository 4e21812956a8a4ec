using System;
using UnityEngine;

/// <summary>
/// The start: with Unity not here, this does the engine's part. It plays the game through its own
/// calls at a fixed frame step and prints what a player would see.
/// </summary>
public static class Program {

	const float Step = 0.25f;

	public static void Main () {
		Application.levels = Scenes.Levels;
		Application.sceneBuilder = Scenes.Build;
		Application.LoadLevel (0);
		Engine.Frame (Step);
		MainMenuManager menu = GameObject.Find ("MainMenu").GetComponent<MainMenuManager> ();
		Console.WriteLine ("Main menu, sound " + (AudioListener.pause ? "off" : "on"));
		menu.Sound ();
		Console.WriteLine ("Sound button: sound " + (AudioListener.pause ? "off" : "on"));
		menu.Sound ();
		Console.WriteLine ("Sound button: sound " + (AudioListener.pause ? "off" : "on"));
		menu.Play ();
		Console.WriteLine ("Play: level screen " + (menu.levelScreen.activeSelf ? "up" : "down"));
		menu.SelectLevel ();
		Console.WriteLine ("First level: scene " + Application.loadedLevelName);

		MountainGameManager game = GameObject.Find ("GameManager").GetComponent<MountainGameManager> ();
		Play (game, 20);
		Input.Release (KeyCode.Escape);
		Engine.Frame (Step);
		Console.WriteLine ("Back key: pause screen " + (game.PauseScreen.activeSelf ? "up" : "down") + ", time " + game.timePause.text + ", enemies " + game.EnemyPause.text + ", health " + game.HealthPause.text);
		game.ResumeGame ();
		Console.WriteLine ("Resume: pause screen " + (game.PauseScreen.activeSelf ? "up" : "down"));
		Play (game, 60);
		Console.WriteLine ("Fail screen " + (game.FailScreen.activeSelf ? "up" : "down") + ": time " + game.timeFail.text + ", enemies " + game.EnemyFail.text + ", health " + game.HealthFail.text);

		game.MenuGame ();
		Console.WriteLine ("Menu: scene " + Application.loadedLevelName);
		Application.LoadLevel ("demo");
		Engine.Frame (Step);
		DemoScene demo = GameObject.Find ("Demo").GetComponent<DemoScene> ();
		for (int i = 0; i < 3; i++) {
			demo.Next ();
			Console.WriteLine ("Demo, Next: " + demo.DisplayText.text);
		}
		demo.Back ();
		Console.WriteLine ("Demo, Back: " + demo.DisplayText.text);
	}

	/// <summary>
	/// Runs frames for that many seconds or until the fail screen is up, printing the HUD every
	/// five seconds and each hit the player takes.
	/// </summary>
	static void Play (MountainGameManager game, float seconds) {
		TankAi tank = game.ey [0].GetComponent<TankAi> ();
		float health = game.HealthAmount.value;
		for (int frame = 1; frame * Step <= seconds && !game.FailScreen.activeSelf; frame++) {
			Engine.Frame (Step);
			if (game.HealthAmount.value < health) {
				Console.WriteLine ("  hit by the tank, health " + game.HealthAmount.value);
			}
			health = game.HealthAmount.value;
			if (frame % (int)(5 / Step) == 0) {
				Console.WriteLine ("  " + game.TimerText.text + "  health " + health + "  tank " + (int)Vector3.Distance (tank.transform.position, game.Player.transform.position) + " m away" + (tank.smallflames.activeSelf ? ", firing" : ""));
			}
		}
	}
}
