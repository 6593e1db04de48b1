/*
 * Makes an NPC wander on the NavMesh. On start and on enable it picks a random point within
 * wanderRadius and, if enableNavmesh is set, walks there. It chooses a new point whenever it comes
 * within 3 units of the current one.
 */
using UnityEngine;
using UnityEngine.AI;

public class WanderingAI : MonoBehaviour
{
    public bool enableNavmesh;

    NavMeshAgent agent;
    Animator _ani;

    public float wanderRadius = 50f;
    public bool isMove = true;

    float timer;

    public bool isOccupied;
    Vector3 newPos;

    void Start()
    {
		_ani = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        isOccupied = false;
        isMove = true;
        _ani.SetFloat("motion",1);
        newPos = RandomNavSphere(transform.position, wanderRadius, 3);
        if (enableNavmesh)
            agent.SetDestination(newPos);
    }

    void OnEnable()
    {
        isMove = true;
        agent = GetComponent<NavMeshAgent>();
        _ani = GetComponent<Animator>();
        _ani.SetFloat("motion", 1);
        newPos = RandomNavSphere(transform.position, wanderRadius, -1);
        if (enableNavmesh)
            agent.SetDestination(newPos);
    }
    void Update()
    {
        if (!enableNavmesh)
        { 
            return;
        }

        if (!isMove)
            return;
        

        if (Vector3.Distance(transform.position, newPos) < 3f)
        {
            // isMove is cleared while the next point is chosen and set again by setNextPosition.
            isMove = false;
            setNextPosition();
        }

    }

    /// <summary>
    /// Offsets origin by a random vector of length up to dist, then snaps it to the nearest NavMesh
    /// point within dist on the given area mask; -1 allows every area.
    /// </summary>
    public static Vector3 RandomNavSphere(Vector3 origin, float dist, int layermask)
    {
        Vector3 randDirection = UnityEngine.Random.insideUnitSphere * dist;

        randDirection += origin;

        NavMeshHit navHit;

        NavMesh.SamplePosition(randDirection, out navHit, dist, layermask);

        return navHit.position;
    } 

    void setNextPosition()
    {
        newPos = RandomNavSphere(transform.position, wanderRadius, -1);
        agent.SetDestination(newPos);
        isMove = true;
    }
	
}
