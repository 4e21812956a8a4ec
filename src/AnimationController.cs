using UnityEngine;

public enum AnimationType { walk, run }

public class AnimationController : MonoBehaviour {

	/// <summary>
	/// Sets the Animator's bool named after the given type and clears the other one.
	/// </summary>
	public void UpdateAnimation (AnimationType type) {
		Animator animator = GetComponent<Animator> ();
		animator.SetBool (AnimationType.walk.ToString (), type == AnimationType.walk);
		animator.SetBool (AnimationType.run.ToString (), type == AnimationType.run);
	}
}
