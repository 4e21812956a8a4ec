/*
 * Runs the main menu. Awake applies the saved sound setting, and Update polls Escape for the exit
 * panel and unlocks level buttons from level keys that the in-level manager writes to PlayerPrefs.
 * The public methods are UI handlers that switch panels, load scenes, open the store, share, or
 * toggle sound.
 */
using UnityEngine;
using UnityEngine.UI; 

public class MainMenuManager : MonoBehaviour {
	public GameObject levelScreen; 
	public GameObject MainScreen; 
	public GameObject Exit;
	public GameObject loading;
	public GameObject[] buttons;
	public GameObject SoundOut;
	public GameObject SoundIn;
	public static bool Go;
	public AudioClip Soundclip;
	public AudioClip VoiceClip;
	AudioSource source ; 
	void Awake(){
		source = transform.GetComponent<AudioSource> ();
		// GetInt returns -1 only when the key was never stored, so the first launch starts with
		// sound on and saves 1. A stored 1 plays the clip, and any other value, such as the 0 that
		// Sound writes, pauses all audio.
		if (PlayerPrefs.GetInt ("sound", -1) == -1) 
		{
			AudioListener.pause = false;
			SoundIn.SetActive (true);
			SoundOut.SetActive (false);

			// set audio clip 
			source.clip = Soundclip;
			//play the audio 
			source.Play();


			PlayerPrefs.SetInt ("sound", 1);
			PlayerPrefs.Save ();
		}
		else if (PlayerPrefs.GetInt ("sound") == 1) 
		{
			AudioListener.pause = false;
			SoundOut.SetActive (false);
			SoundIn.SetActive (true);
			// set audio clip 
			source.clip = Soundclip;
			//play the audio 
			source.Play();
		} 
		else 
		{
			
			AudioListener.pause = true;
			SoundOut.SetActive (true);
			SoundIn.SetActive (false);
		}
	}  
	// Use this for initialization
	void Start () {
   
	}
	
	// Update is called once per frame
	void Update () { 
		// Escape toggles the exit confirmation panel, and an ad is requested only when the panel
		// opens.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(Exit.activeSelf == false)
			{
				Exit.SetActive(true);
				AdsManager.Instance.ShowUnityAdd();
			}
			else
			{
				Exit.SetActive(false);
				
			}
		}

		// These checks run every frame, so a newly written key shows without a reload, and nothing
		// here locks a button again. Key levelN enables buttons[N-1] and hides its first child, so
		// buttons needs at least four entries.
		if (PlayerPrefs.GetInt ("level1") == 1) 
		{
			buttons [0].GetComponent<Button>().enabled = true;
			buttons [0].transform.GetChild (0).gameObject.SetActive (false);
		}
		
		if (PlayerPrefs.GetInt ("level2") == 1) 
		{
			buttons [1].GetComponent<Button>().enabled = true;
			buttons [1].transform.GetChild (0).gameObject.SetActive (false);
		}
		
		if (PlayerPrefs.GetInt ("level3") == 1) 
		{
			buttons [2].GetComponent<Button>().enabled = true;
			buttons [2].transform.GetChild (0).gameObject.SetActive (false);
		}
		
		if (PlayerPrefs.GetInt ("level4") == 1)
		{
			buttons [3].GetComponent<Button>().enabled = true;
			buttons [3].transform.GetChild (0).gameObject.SetActive (false);
		}
	}
	public void No(){
		Exit.SetActive (false);
	}
	public void Yes(){
		Application.Quit();
	}
	public void Play()
	{
		levelScreen.SetActive (true); 
		MainScreen.SetActive (false);
		AdsManager.Instance.ShowUnityAdd();
	}
	public void Show()
	{
	}
	/// <summary>
	/// Each handler shows the loading panel and loads a scene one number above its own suffix;
	/// SelectLevel loads level2, and SelectLevel6 wraps to level1.
	/// </summary>
	public void SelectLevel()
	{
		loading.SetActive (true);
		Application.LoadLevel ("level2");
	}
	public void SelectLevel2()
	{
		loading.SetActive (true);
		Application.LoadLevel ("level3");
	}
	public void SelectLevel3()
	{
		loading.SetActive (true);
		Application.LoadLevel ("level4");
	}
	public void SelectLevel4()
	{
		loading.SetActive (true);
		Application.LoadLevel ("level5");
	}
	public void SelectLevel5()
	{
		loading.SetActive (true);
		Application.LoadLevel ("level6");
	}
	public void SelectLevel6()
	{
		loading.SetActive (true);
		Application.LoadLevel ("level1");
	}
	public void Back(){
		levelScreen.SetActive (false); 
		MainScreen.SetActive (true);
	}
	public void More() {
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Developer");
	}
	public void Share() {
		SocialNetworks.ShareURL ("Duty commando shooter",
		                         "https://play.google.com/store/apps/details?id=com.example.duty.commando.shooter");
	}
	/// <summary>
	/// Flips the stored sound flag. A stored 1 becomes 0 and pauses the listener, and anything
	/// else, including an unset key, becomes 1 and restarts the menu clip.
	/// </summary>
	public void Sound(){
		if (PlayerPrefs.GetInt ("sound") == 1) 
		{
			AudioListener.pause = true;
			SoundOut.SetActive (true);
			SoundIn.SetActive (false);
			PlayerPrefs.SetInt ("sound", 0);
			PlayerPrefs.Save ();
		} 
		else 
		{
			AudioListener.pause = false;
			SoundOut.SetActive (false);
			SoundIn.SetActive (true);
			// set audio clip 
			source.clip = Soundclip;
			//play the audio 
			source.Play();
			PlayerPrefs.SetInt ("sound", 1);
			PlayerPrefs.Save ();
		}
	}
}
