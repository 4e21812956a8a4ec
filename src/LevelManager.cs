using UnityEngine;

public class LevelManager : MonoBehaviour {

	public GameObject[] enemyToBeActive;
	public Transform Playertransform;
	public Transform LevelTwoTransform;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This runs every frame. A stored level1 of 0, which is also the default when unset,
		// enables the first enemy. A value of 1 moves the player to the level-two spawn and needs
		// at least four entries in enemyToBeActive.
		int level = PlayerPrefs.GetInt ("level1");
		if (level == 0) {
			enemyToBeActive [0].SetActive (true);
		} 

		else if (level == 1) {
			Playertransform.position = LevelTwoTransform.position;
			Playertransform.rotation = LevelTwoTransform.rotation;
			enemyToBeActive [1].SetActive (true);
			enemyToBeActive [2].SetActive (true);
			enemyToBeActive [3].SetActive (true);
		}


	}
}
