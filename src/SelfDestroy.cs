using UnityEngine;

public class SelfDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes this object three seconds after it starts.
		Destroy (gameObject , 3.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
