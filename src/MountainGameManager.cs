/*
 * Runs one level and its HUD. Start resets the time scale, activates the scene groups and removes
 * native ads. Update recounts Enemy-tagged objects and ticks the countdown. It ends the round with
 * the fail screen when hp reaches 0 or time runs out, or with the complete screen and saved unlock
 * keys when no enemies remain. An ended round freezes time and requests an ad once per scene load.
 * The public methods are UI handlers, and each one that leaves or resumes play removes the native
 * ads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class MountainGameManager : MonoBehaviour {

	/// <summary>
	/// Static, so it survives scene loads. True picks one end-of-round ad call and flips to false,
	/// so the next finished round uses the other.
	/// </summary>
	public static bool GO_count=true;
	public GameObject Player;
	public GameObject ActionCamera;
	public GameObject CanvasObject;
	public GameObject Objects;
	public GameObject Enemies;
	public GameObject Environment;
	public GunHanddle ZoomingPurpose;
	public Slider HealthAmount;
	public Text TimerText;
	public float GameTime;
	public GameObject PauseScreen;
	public GameObject FailScreen;
	public GameObject CompleteScreen;
	public Text timePause;
	public Text EnemyPause;
	public Text HealthPause;
	public Text timeFail;
	public Text EnemyFail;
	public Text HealthFail;
	public Text timeComplete;
	public Text ScoreComplete;
	public Text HealthComplete;
	private float minutes;
	private float seconds;
	private bool Pause;
	private bool finish;
	/// <summary>
	/// Limits the ad calls and the GO_count flip to the first frame of an end state. Start resets
	/// it for each load.
	/// </summary>
	private bool onceAds = true;
	private GameObject[] enemiesLeft;
	public GameObject[] ey;
	public GameObject Pause1, Health1, Time1;
	// Use this for initialization
	void Start () {

		onceAds = true;
		Time.timeScale = 1.0f;
		Player.SetActive(true);
		Enemies.SetActive(true);
		Environment.SetActive(true);
		Objects.SetActive(true);
        enemiesLeft = GameObject.FindGameObjectsWithTag("Enemy");

		AdsManager.Instance.NativeaSmalldestroy ();
		AdsManager.Instance.Nativealargedestroy ();

	}
	
	// Update is called once per frame
	void Update () {

        // Recounted every frame, so destroyed enemies drop out, and inactive ones are not found by
        // the tag search either.
        enemiesLeft = GameObject.FindGameObjectsWithTag("Enemy");

		if(ActionCamera.GetComponent<Camera>().enabled == true)
		{
            CanvasObject.SetActive(false);
		}
		else
		{
            CanvasObject.SetActive(true);
		}
		HealthAmount.value = Player.GetComponent<DamageManager> ().hp;
		// The countdown advances only while time runs, since pausing and ending a round set
		// timeScale to 0.
		if (Time.timeScale > 0.5) {
			GameTime -= Time.deltaTime;
		}
		// Example: GameTime 125.4 gives minutes 2.09 and seconds 5.4, shown as 2:05. From 10
		// seconds on the padding zero is dropped.
		minutes = GameTime  / 60;
		seconds = GameTime % 60;
		if (seconds >= 10) {
			TimerText.text = ( ((int)minutes)).ToString()
				+ ":" + ( ((int)seconds) % 60);
		}
		else {
			TimerText.text = ( ((int)minutes)).ToString()
				+ ":0" + ( ((int)seconds) % 60);
		}
		// Defeat check. hp and GameTime are clamped to 0 for display, and the condition stays
		// true, so this block repeats every frame after it is first met.
		if (Player.GetComponent<DamageManager>().hp <=0 || GameTime <= 0.0f)
		{
			finish = true;

			if (Player.GetComponent<DamageManager>().hp <= 0)
			{
				Player.GetComponent<DamageManager>().hp = 0;
			}
			if (GameTime <= 0.0f)
			{
				GameTime = 0.0f;
			}
			Time.timeScale = 0.0f;
			HealthFail.text = Player.GetComponent<DamageManager>().hp.ToString();
			if (seconds >= 10) {
				timeFail.text = ( ((int)minutes)).ToString()
					+ ":" + ( ((int)seconds) % 60);
			}
			else {
				timeFail.text = ( ((int)minutes)).ToString()
					+ ":0" + ( ((int)seconds) % 60);
			}
			EnemyFail.text = enemiesLeft.Length.ToString();
            EnemyFail.text = ey.Length.ToString();
			FailScreen.SetActive(true);
			Pause1.SetActive(false);
			Health1.SetActive(false);
			Time1.SetActive(false);
			AdsManager.Instance.nativeaddsmall ();
			AdsManager.Instance.nativeaddLarge ();
			
			// GO_count true uses one ad call and false the other. Both are skipped once onceAds
			// has been cleared.
			if (GO_count && onceAds) {
				AdsManager.Instance.ShowHeyzappadd();
			}
			else if(!GO_count && onceAds)
			{
				AdsManager.Instance.ShowUnityAdd();
			}
			
			if (onceAds) {
				GO_count = !GO_count;
			}
			onceAds = false;
		}

		// In scene level2 only the level1 key can match below, so a win there unlocks the first
		// menu button. The win test is the same as in the branch for other scenes.
		if(Application.loadedLevelName.Equals("level2"))
		{
			print ("level2 " );
			if (Player.GetComponent<DamageManager> ().hp > 0 && GameTime > 0.0f) {
				
				
				// A win needs zero active Enemy-tagged objects while hp and time remain. The guard
				// above keeps a round that has failed in the same frame out of this block.
				if (enemiesLeft.Length <= 0)
				{
					finish = true;
					Time.timeScale = 0.0f;
					HealthComplete.text = Player.GetComponent<DamageManager>().hp.ToString();
					if (seconds >= 10) {
						timeComplete.text = ( ((int)minutes)).ToString()
							+ ":" + ( ((int)seconds) % 60);
					}
					else {
						timeComplete.text = ( ((int)minutes)).ToString()
							+ ":0" + ( ((int)seconds) % 60);
					}
					ScoreComplete.text = "100";
				if (Application.loadedLevelName.Equals ("level2")) {
					PlayerPrefs.SetInt ("level1", 1);
				}
				
				if (Application.loadedLevelName.Equals ("level3")) {
					PlayerPrefs.SetInt ("level2", 1);
				}
				
				if (Application.loadedLevelName.Equals ("level4")) {
					PlayerPrefs.SetInt ("level3", 1);
				}
				
				if (Application.loadedLevelName.Equals ("level5")) {
					PlayerPrefs.SetInt ("level4", 1);
				}
			
					CompleteScreen.SetActive(true);
					AdsManager.Instance.nativeaddsmall ();
					AdsManager.Instance.nativeaddLarge ();
					Pause1.SetActive(false);
					Health1.SetActive(false);
					Time1.SetActive(false);
					if (GO_count && onceAds) {
						AdsManager.Instance.ShowHeyzappadd();
					}
					else if(!GO_count && onceAds)
					{
						AdsManager.Instance.ShowUnityAdd();
					}
					
					if (onceAds) {
						GO_count = !GO_count;
					}
					onceAds = false;
				}
			}
		}
		else if (Player.GetComponent<DamageManager> ().hp > 0 && GameTime > 0.0f) {
			if (enemiesLeft.Length <= 0)
			{
				finish = true;
				Time.timeScale = 0.0f;
				HealthComplete.text = Player.GetComponent<DamageManager>().hp.ToString();
				if (seconds >= 10) {
					timeComplete.text = ( ((int)minutes)).ToString()
						+ ":" + ( ((int)seconds) % 60);
				}
				else {
					timeComplete.text = ( ((int)minutes)).ToString()
						+ ":0" + ( ((int)seconds) % 60);
				}
				ScoreComplete.text = "100";
				// Completing a scene sets the menu unlock key listed for it: level2 sets level1,
				// level3 sets level2, level4 sets level3, level5 sets level4 and level6, and level1
				// sets level5.
				if (Application.loadedLevelName.Equals ("level2")) {
					PlayerPrefs.SetInt ("level1", 1);
				}
				
				if (Application.loadedLevelName.Equals ("level3")) {
					PlayerPrefs.SetInt ("level2", 1);
				}
				
				if (Application.loadedLevelName.Equals ("level4")) {
					PlayerPrefs.SetInt ("level3", 1);
				}
				
				if (Application.loadedLevelName.Equals ("level5")) {
					PlayerPrefs.SetInt ("level4", 1);
				}
				if (Application.loadedLevelName.Equals ("level1")) {
					PlayerPrefs.SetInt ("level5", 1);
				}
				
				if (Application.loadedLevelName.Equals ("level5")) {
					PlayerPrefs.SetInt ("level6", 1);
				}
				CompleteScreen.SetActive(true);
				AdsManager.Instance.nativeaddsmall ();
				AdsManager.Instance.nativeaddLarge ();
				Pause1.SetActive(false);
				Health1.SetActive(false);
				Time1.SetActive(false);
				if (GO_count && onceAds) {
					AdsManager.Instance.ShowHeyzappadd();
				}
				else if(!GO_count && onceAds)
				{
					AdsManager.Instance.ShowUnityAdd();
				}
				
				if (onceAds) {
					GO_count = !GO_count;
				}
				onceAds = false;
			}
		}


		// Keeps time frozen after the round ends, so a later reset to 1 lasts at most until the
		// next frame.
		if(finish) {
			Time.timeScale = 0.0f;
		}
		// Update keeps running at timeScale 0, so the flag stops Escape from calling PauseGame
		// again until ResumeGame clears it.
		if(Input.GetKeyUp(KeyCode.Escape) && !Pause)
		{
			Pause = true;
			PauseGame();
			Time.timeScale = 0.0f;
		}
	}
	
	public void ZoomIn() {	
		
		ZoomingPurpose.ZoomAdjust(+2);
	}
	
	public void ZoomOut() {	
		
		ZoomingPurpose.ZoomAdjust(-2);
	}
	
	
	/// <summary>
	/// Fills the pause screen with hp, the time last computed in Update and the enemy count, then
	/// hides the HUD pieces.
	/// </summary>
	public void PauseGame(){
		Time.timeScale = 0.0f;
		Pause = true;
		Player.SetActive(false);
		HealthPause.text = Player.GetComponent<DamageManager> ().hp.ToString();

		if (seconds >= 10) {
			timePause.text = ( ((int)minutes)).ToString()
				+ ":" + ( ((int)seconds) % 60);
		}
		else {
			timePause.text = ( ((int)minutes)).ToString()
				+ ":0" + ( ((int)seconds) % 60);
		}
		EnemyPause.text = enemiesLeft.Length.ToString();
		PauseScreen.SetActive(true);
		Pause1.SetActive(false);
		Health1.SetActive(false);
		Time1.SetActive(false);
		AdsManager.Instance.ShowUnityAdd();
		AdsManager.Instance.nativeaddsmall ();
		AdsManager.Instance.nativeaddLarge ();
	}
	/// <summary>
	/// timeScale is global and survives a scene load, so it is reset to 1 before the current build
	/// index reloads.
	/// </summary>
	public void RestartGame()
	{
		Time.timeScale = 1.0f;
		Application.LoadLevel (Application.loadedLevel);
		AdsManager.Instance.NativeaSmalldestroy ();
		AdsManager.Instance.Nativealargedestroy ();
	}
	/// <summary>
	/// Loads the next build index, or index 0 once the scene name contains level6, so build order
	/// must follow level order.
	/// </summary>
	public void Next()
	{
		if (!Application.loadedLevelName.Contains ("level6"))
		{
			Application.LoadLevel(Application.loadedLevel + 1);
		}
		else
		{
			Application.LoadLevel(0);
		}
		AdsManager.Instance.NativeaSmalldestroy ();
		AdsManager.Instance.Nativealargedestroy ();
	}
	public void ResumeGame(){
		Time.timeScale = 1.0f;
		Pause = false;
		Player.SetActive(true);
		PauseScreen.SetActive(false);
		Pause1.SetActive(true);
		Health1.SetActive(true);
		Time1.SetActive(true);
		AdsManager.Instance.NativeaSmalldestroy ();
		AdsManager.Instance.Nativealargedestroy ();

	}
	public void MenuGame() {
		Time.timeScale = 1.0f;
		
		Application.LoadLevel(0);
		AdsManager.Instance.NativeaSmalldestroy ();
		AdsManager.Instance.Nativealargedestroy ();
	}
}
