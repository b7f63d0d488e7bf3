using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy that walks back to its spawn point until the player is within runThreshold, then chases
/// and turns toward them, and attacks inside AttackThreshold.
/// </summary>
public class AIController : MonoBehaviour {

	NavMeshAgent  agent;
	Vector3 defaultLocation;
	Vector3 prevLocation;
	
	public Animator Anim;
	GameObject player;
	public bool hudOverride;
	public bool isDead;
    public bool isAttacking;
    int attackID;
    IEnumerator attackRoutine;

    public float AttackThreshold = 2.0f;
    public float runThreshold = 4.0f;
    public float movementThreshold = 1.0f;

	IEnumerator Start () {
        player = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
		agent = gameObject.GetComponent<NavMeshAgent>();
		defaultLocation = gameObject.transform.position;
		prevLocation = defaultLocation;
        // The agent stays off until after the first physics step and only then turns on.
        agent.enabled = false;
        yield return new WaitForFixedUpdate();
        agent.enabled = true;
        StartCoroutine(attackRoutine = RandomAttack());
    }
    void Update()
    {
        if (!hudOverride)
        {
            // player comes from the tag lookup in Start; a scene with no object tagged as the
            // player makes this throw every frame.
            var distFromPlayer = Vector3.Distance(gameObject.transform.position, player.transform.position);
            // Distance moved since the last frame; movementThreshold is compared against one
            // frame's movement, so State 1 needs fast motion or a long frame.
            var distFromLastLocation = Vector3.Distance(gameObject.transform.position, prevLocation);
            prevLocation = gameObject.transform.position;

            if (distFromLastLocation >= movementThreshold)
            {
                Anim.SetInteger("State", 1);
            }
            else
            {
                Anim.SetInteger("State", 0);
            }
            // Out of chase range: stop attacking and head home. The chase branch below runs when
            // this one does not.
            if (distFromPlayer > runThreshold)
            {
                stopAttack();
                MoveToDefaultLocation();

            }
            if (distFromPlayer <= runThreshold) // Agressive
            {            
                if (agent && agent.enabled)
                {
                    agent.SetDestination(player.transform.position);
                    Anim.SetBool("IsAngry", true);
                }
                var speed = 2.0f;
                var rotation = Quaternion.LookRotation(player.transform.position - gameObject.transform.position);
                // Turns toward the player at a rate of 2 per second through Slerp, independent of
                // the agent's own steering.
                gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, rotation, Time.deltaTime * speed);
            }
            if (distFromPlayer <= AttackThreshold)
            {
                // Only sets the flag; the RandomAttack loop fires the attack triggers.
                isAttacking = true;
            }
            else
            {
                stopAttack();
                isAttacking = false;
            }
        }
    }
    void stopAttack()
    {
        attackID = 0;
        Anim.SetBool("Attacking", false);
    }
	//update the location every interval of time to determine how strong the movement in the animation should be
	IEnumerator updatePrevLocation()
	{
		yield return new WaitForSeconds (1f);
		prevLocation = gameObject.transform.position;
	}

    IEnumerator RandomAttack()
    {
        while (true)
        {
            if (isAttacking && !isDead)
            {
                Anim.SetTrigger("TriggerAttack");
                // The int overload of Random.Range excludes the maximum, so attackID is 0 or 1.
                attackID = Random.Range(0, 2);
                Anim.SetBool("Attacking", true);
                Anim.SetFloat("AttackID", attackID);
            }
            attackID = 0;
            // Waits 0 to 6 seconds between attack rolls, so attacks come irregularly.
            float randomwait = Random.Range(0f, 6f);
            yield return new WaitForSeconds(randomwait);
        }
    }
    public void stopRandomAttack()
    {
        // Stops the attack loop that Start began.
        StopCoroutine(attackRoutine);
	}
	
	//called by the animation controller once the animation is at the attack setting
	public void OnAttackStart()
	{
        isAttacking = true;
        UpdateAttackStateMachine();
	}

	//once the animation is indicating that it should have stopped attacking then toggle the boolean value
	public void OnAttackEnd()
    {  
        isAttacking = false;
        UpdateAttackStateMachine();
	}

    void UpdateAttackStateMachine()
    {
        Anim.SetBool("Attacking", isAttacking);
    }

	//send the character back to their original location and not encroach upon the player
	public void MoveToDefaultLocation()
	{
        // The agent stays off during the first physics frame, and calling SetDestination on a
        // disabled agent fails, hence the check.
        if (agent && agent.enabled)
        {
            agent.SetDestination(defaultLocation);
        }        
	}

	//if the player exits the characters patrol zone send them back to their default location
	void OnTriggerExit (Collider other)
    {
        if (other.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            Debug.Log("trigger exit");
            MoveToDefaultLocation();
        }
	}

	//if the player enters the characters patrol zone then let the AI agent proceed with its default agro mechanicsm (see update above)
	void OnTriggerEnter (Collider other) {
        if (other.CompareTag(Constants.TANK3D_TAG_PLAYER)) {
             if(agent && agent.enabled){
                 agent.SetDestination(other.transform.position);
             }
		}

	}
	void PlayerIsNear()
	{
        if (agent && agent.enabled)
        {
            agent.SetDestination(player.transform.position);
        }
   	}
}
