using UnityEngine;

public class EnemyAttack : MonoBehaviour {

	/// <summary>
	/// Plays the shot on this object's AudioSource unless it is already playing; loop says
	/// whether the shot repeats.
	/// </summary>
	public void Fire (bool loop) {
		AudioSource source = GetComponent<AudioSource> ();
		if (!source.isPlaying) {
			source.loop = loop;
			source.Play ();
		}
	}
}
