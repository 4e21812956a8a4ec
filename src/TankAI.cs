/*
 * Controls an enemy tank. While inactive and alive, it drives straight at the Player once within
 * listenDistance. On reaching attackDistance it switches for good to an attack stance. In that
 * stance it faces the player, enables the turret script and effects, fires through EnemyAttack,
 * stops NavMesh patrol, and removes one hp about every three seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 

public class TankAi : MonoBehaviour {
    /// <summary>
    /// Once true, Update skips chasing and attacking and only repeats the forward raycast. Only
    /// GotActive sets it and GotDeactive clears it.
    /// </summary>
    [SerializeField]
    bool isActive = false ; 
    bool isDead = false ; 

    public Transform Player;
    public float chaseSpeed = 2f;
    public float listenDistance;
    public float attackDistance = 10f;

    CharacterController controller;
    AnimationController anim;
    NavMeshAgent navMeshAgent;

	public GameObject Turrent, smallflames, small, S;
    // Use this for initialization
    void Start()
    {
        // An unassigned Player falls back to the object tagged Player.
        Player = Player == null ? GameObject.FindGameObjectWithTag("Player").transform : Player;
        controller = GetComponent<CharacterController>();
        anim = GetComponent<AnimationController>();
        navMeshAgent = GetComponent<NavMeshAgent>();
    }
    
	// Update is called once per frame

    bool HeroHealthFlag = false;
    bool canChase = true;
	void Update () {
     
        if (!isActive && !isDead)
        {
            
            float distance = GetDistance();
            
            if (distance < listenDistance)
            {
                if (distance > attackDistance && canChase)
                {
                    chase();
                }
                else
                {
                    // canChase never returns to true, so after one attack frame the tank stays in
                    // place even if the player leaves attackDistance.
                    canChase = false;

                    transform.LookAt(Player.position);
                    Turrent.GetComponent<RotateTurret>().enabled = true;

                    GetComponent<EnemyAttack>().Fire(false);

                    smallflames.SetActive(true);
                    small.SetActive(true);
                    S.SetActive(true);
                   

                    // The agent and the patrol script are disabled only on the first attack frame.
                    // That frame raises HeroHealthFlag, which starts the first damage coroutine.
                    if (GetComponent<NavMeshAgent>().enabled == true)
                    {
                        GetComponent<NavMeshAgent>().enabled = false;
                        GetComponent<Navigationer>().enabled = false;
                        HeroHealthFlag = true;


                    }

                    if (HeroHealthFlag == true)
                    {
                        StartCoroutine(HealthDecreaser());
                        HeroHealthFlag = false;
                    }


                }
                

            }
        }else if(CanSeePlayer() == true && !isDead)
        {
            // Reached only while isActive is true, because every inactive, living tank takes the
            // first branch.
            GotActive();
            HeroHealthFlag = true;
        }

	}

    public void GotActive()
    {
        if (!isDead)
        {
            isActive = true;
            HeroHealthFlag = true;
        }
    }


    /// <summary>
    /// Waits three scaled seconds, so a pause delays it, then removes one hp and shows the Scope 1
    /// splatter image that SplatterOff hides again. Raising the flag lets the next attack frame
    /// start another wait, so hp falls about one per three seconds.
    /// </summary>
    IEnumerator HealthDecreaser() {

		yield return new WaitForSeconds(3);

		Player.GetComponent<DamageManager> ().hp = Player.GetComponent<DamageManager> ().hp - 1;
		
		GameObject.Find("Scope 1").GetComponent<Image>().enabled = true;
		
		 HeroHealthFlag = true;
	}

    public void GotDeactive()
    {
        isActive = false;
    }
    /// <summary>
    /// Setting isDead stops every Update branch and makes GotActive do nothing.
    /// </summary>
    void Die()
    {
        GotDeactive();
        isDead = true;
    }

    /// <summary>
    /// SimpleMove takes a speed in units per second and applies gravity, while the Lerp turns the
    /// tank gradually toward the player.
    /// </summary>
    void chase()
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Player.position - transform.position), Time.deltaTime);
        controller.SimpleMove(transform.forward * chaseSpeed);
    }

    
    /// <summary>
    /// Skips when the straight-line distance exceeds the path's remaining distance. Between
    /// attackDistance and listenDistance it walks toward the player. Otherwise it stops, triples
    /// listenDistance and turns, and it clears the path when no finite or complete path exists.
    /// </summary>
    void chase_Nav()
    {
        if (Vector3.Distance(Player.position, transform.position) > navMeshAgent.remainingDistance)
            return;
        if (navMeshAgent.remainingDistance > attackDistance && navMeshAgent.remainingDistance < listenDistance)
        {
            navMeshAgent.destination = Player.position;
            anim.UpdateAnimation(AnimationType.walk);
        }
        else
        {
            navMeshAgent.destination = Player.position;
            navMeshAgent.Stop();
            listenDistance *= 3f;
            RotateTowards(Player.position);
        }
        if (navMeshAgent.remainingDistance == Mathf.Infinity || navMeshAgent.remainingDistance <= 0.03f || navMeshAgent.pathStatus != NavMeshPathStatus.PathComplete)
        {
            navMeshAgent.destination = Player.position;
            navMeshAgent.ResetPath();
        }
    }
    void GoOutOfSight()
    {
    }

    float GetDistance()
    {
        return Vector3.Distance(Player.position, transform.position);
    }

    public bool CanSeePlayer()
    {
        RaycastHit hit;
        // Only a hit within 10 units straight ahead on a collider tagged Player counts.
        if (Physics.Raycast(transform.position, transform.forward, out hit, 10f) && hit.collider.tag == "Player")
            return true;
        return false;
    }
    
    /// <summary>
    /// Returns true within 0.5 horizontal units. Otherwise speed scales with the clamped facing dot
    /// product: 60 degrees off gives 0.5 of chaseSpeed, and 90 or more gives none.
    /// </summary>
    bool MoveTowards(Vector3 position)
    {
        Vector3 direction = (position - transform.position);
        direction.y = 0f;
        if (direction.magnitude < 0.5f)
        {
            return true;
        }

        
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), (3f * Time.deltaTime));
        transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);

        Vector3 forward = transform.TransformDirection(Vector3.forward);
        float targetAngle = Vector3.Dot(forward, direction.normalized);
        targetAngle = Mathf.Clamp01(targetAngle);

        direction = forward * chaseSpeed * targetAngle;

        controller.SimpleMove(direction);
        return false;
    }

    void RotateTowards(Vector3 position)
    {
        Vector3 direction = (position - transform.position);
        if (direction.magnitude < 0.01f)
        {
            return;
        }

        // The Slerp factor is 20 times deltaTime. At 60 fps that is about 0.33 per frame, and from
        // 20 fps down Slerp clamps it to 1 and the tank snaps to face.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), (2f * Time.deltaTime) * 10f);
        transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
    }

    /// <summary>
    /// Above 3 units per second plays run, above 0.2 plays walk, and slower leaves the animation
    /// unchanged.
    /// </summary>
    void OnAnimatorMove()
    {
        if (navMeshAgent.desiredVelocity.magnitude > 3f)
            anim.UpdateAnimation(AnimationType.run);
        else if (navMeshAgent.desiredVelocity.magnitude > 0.2f)
            anim.UpdateAnimation(AnimationType.walk);
    }
}
