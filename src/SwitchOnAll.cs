using UnityEngine;

public class SwitchOnAll : MonoBehaviour {

	public GameObject canvas;
	public GameObject Admanager;
	public GameObject adsCallers;
	// Use this for initialization
	void Start () {

	    // Activates the canvas and the ad callers at scene start; Admanager is not touched here.
	    canvas.SetActive (true);
		adsCallers.SetActive (true);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
