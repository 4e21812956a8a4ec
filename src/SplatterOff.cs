using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SplatterOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Hides the Scope 1 image three seconds later. An object with that name and an Image must
	/// exist.
	/// </summary>
	IEnumerator OffIt()
	{
		
		yield return new WaitForSeconds(3); 
		GameObject.Find("Scope 1").GetComponent<Image>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(GameObject.Find("Scope 1").GetComponent<Image>().enabled == true)
		{
            StartCoroutine(OffIt());
		}
	}
}
