using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SplatterOff : MonoBehaviour {

	private bool hiding;

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Hides the Scope 1 image three seconds later. An object with that name and an Image must
	/// exist. Only one runs at a time, so a splatter shown later gets its own three seconds.
	/// </summary>
	IEnumerator OffIt()
	{
		
		yield return new WaitForSeconds(3); 
		GameObject.Find("Scope 1").GetComponent<Image>().enabled = false;
		hiding = false;
	}

	// A deactivated object loses its coroutines, so the next one may start after reactivation.
	void OnDisable () {
		hiding = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(GameObject.Find("Scope 1").GetComponent<Image>().enabled == true && !hiding)
		{
            hiding = true;
            StartCoroutine(OffIt());
		}
	}
}
