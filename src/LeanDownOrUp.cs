/*
 * A mouse release on this object's collider sets the static climb flag; the next Update moves
 * player onto the static To object and, the heights now matching, clears the flag.
 */
using UnityEngine;

public class LeanDownOrUp : MonoBehaviour {
    public static bool climb;
    public static GameObject From;
    public static GameObject To;

    public GameObject player;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(climb == true)
        {
            player.transform.position = To.transform.position;
           
            if(player.transform.position.y  >= To.transform.position.y)
            {
                climb = false;
            }
        }
	}
    void OnMouseUp()
    {
        climb = true;
    }
}
