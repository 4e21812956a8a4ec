using UnityEngine;

public class RotateTurret : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// A zero rotation leaves the orientation unchanged, so enabling this component has no
		// visible effect.
		transform.Rotate(0.0f, 0.0f, 0.0f);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
