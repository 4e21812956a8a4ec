using UnityEngine;
using UnityEngine.UI;

public class DemoScene : MonoBehaviour {

	public AnimationClip[] anim;
	public AnimationClip Allanim;
	private int currentValue ;
	private string animName  ;
	private Animation animat ;
	public Text DisplayText;
	// Use this for initialization
	void Start () {
		animat = GetComponent<Animation>();
	}
	
	/// <summary>
	/// Plays the clips in order, each looping, and after the last one starts again from the first.
	/// Each clip is added under its own name before it plays.
	/// </summary>
	public void Next () {
		if (currentValue < anim.Length) {
			print (anim.Length);
			print (currentValue);
			animName =  anim[currentValue].name; 
			animat.AddClip (anim [currentValue], animName);
			animat.Play (animName);
			currentValue ++; 
			animat.wrapMode = WrapMode.Loop;
			DisplayText.text = animName;

		} else if (currentValue == anim.Length) {
			currentValue = 0 ; 
			animName =  anim[currentValue].name; 
			animat.AddClip (anim [currentValue], animName);
			animat.Play (animName);
			currentValue ++; 
			animat.wrapMode = WrapMode.Loop;
			DisplayText.text = animName;
		} 

	}


	/// <summary>
	/// Plays the clip at currentValue and then steps back, wrapping from 0 to the last index.
	/// After Next has played the last clip, currentValue is past it, and Back plays the last clip.
	/// </summary>
	public void Back () {
		if (currentValue == anim.Length) {
			currentValue --;
		}
		if (currentValue >= 0) {
			animName =  anim[currentValue].name; 
			animat.AddClip (anim [currentValue], animName);
			animat.Play (animName);
			if (currentValue >0){
				currentValue --; 
			}else if (currentValue == 0){
				currentValue = anim.Length - 1 ; 
			}
			
			
			animat.wrapMode = WrapMode.Loop;
			 DisplayText.text = animName;
		} 
		
	}
}
