using UnityEngine;

/// <summary>
/// Health of the object it sits on. The first frame hp is 0 or less, Die is sent once to the
/// object's scripts.
/// </summary>
public class DamageManager : MonoBehaviour {

	public int hp = 100;
	private bool dead;

	// Update is called once per frame
	void Update () {
		if (hp <= 0 && !dead) {
			dead = true;
			gameObject.SendMessage ("Die", SendMessageOptions.DontRequireReceiver);
		}
	}
}
