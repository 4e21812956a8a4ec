using UnityEngine;

public class Navigationer : MonoBehaviour{

	public Transform[] points;
	private int Destpoint = 0; 
	private NavMeshAgent agent ; 
	private Animator anim ; 



	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent> (); 
		// Without auto-braking the agent keeps its speed between points instead of slowing down at
		// each one.
		agent.autoBraking = false;
		anim = gameObject.GetComponent<Animator> (); 
		anim.SetBool ("walk", true);
		anim.SetBool ("idle", false); 

		GotoNextPoint (); 
	}

	/// <summary>
	/// Example: with 3 points the targets run 0, 1, 2, 0 and so on.
	/// </summary>
	void GotoNextPoint () {
		// Returns if no points have been set up
		if (points.Length == 0)
			return;
		
		// Set the agent to go to the currently selected destination.
		agent.destination = points[Destpoint].position;
		
		// Choose the next point in the array as the destination,
		// cycling to the start if necessary.
		Destpoint = (Destpoint + 1) % points.Length;
	}
	/// <summary>
	/// When the agent is within 0.5 units of its target the next point is set. The agent must be
	/// placed on a NavMesh. While a path is still being computed the distance reads 0, so it is
	/// not checked.
	/// </summary>
	void Update () {

	
			// Choose the next destination point when the agent gets
			// close to the current one.
			if (!agent.pathPending && agent.remainingDistance < 0.5) {
				GotoNextPoint ();
			}
		


	}
}
