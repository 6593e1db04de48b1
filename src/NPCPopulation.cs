/*
 * Drives a wandering NPC that walks to random points inside a rectangle. On Start it detaches its
 * child "Flag" marker, appends a shared static counter to the flag's name and its own, and
 * activates itself if isFamily is set. EnableNPC schedules MoveTowardTarget after 3 seconds and
 * CustomUpdate every 0.1 seconds. MoveTowardTarget sends the agent to a random point, moves the
 * flag there, and reschedules itself. CustomUpdate halts the agent while the ChatBehaviour reports
 * busy, and DisableNPC cancels both scheduled calls.
 */
using UnityEngine;
using UnityEngine.AI;

public class NPCPopulation : MonoBehaviour
{
    [Range(10, 50)]
    [SerializeField] private float moveRadious;

    public Vector2 xLimmits;
    public Vector2 yLimmits;
    
    private Transform _flag;
    private Animator anim;
    private NavMeshAgent agent;
    private ChatBehaviour cb;
    private static int Count = 0;

    public bool isFamily;

    private void Start()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        cb = GetComponent<ChatBehaviour>();

        _flag = transform.Find("Flag");
        // Unparenting leaves the flag at a fixed world point instead of following the NPC.
        _flag.transform.parent = null;
        // For example, the third NPC to run Start gets the suffix 2 on both names.
        _flag.name += Count;
        transform.gameObject.name += Count;
        Count++;

        if (isFamily)
        {
            EnableNPC();
        }
    }

    private void MoveTowardTarget()
    {
        // Keeps the NPC's current height; yLimmits bounds the world z axis.
        Vector3 point = new Vector3(0f, transform.position.y, 0f);
        point.x = Random.Range(xLimmits.x, xLimmits.y);
        point.z = Random.Range(yLimmits.x, yLimmits.y);

        if (agent && agent.isOnNavMesh)
        {
            agent.SetDestination(point);
            agent.Resume();
        }

        _flag.transform.position = point;
        // The int overload of Random.Range excludes the maximum, so the next move comes after 15
        // to 24 seconds.
        Invoke("MoveTowardTarget", Random.Range(15, 25));
    }

    public void DisableNPC()
    {
        // CancelInvoke stops both the MoveTowardTarget chain and the repeating CustomUpdate.
        CancelInvoke();

        if (agent && agent.enabled && agent.isOnNavMesh)
        {
            agent.Stop();
        }

        agent.enabled = false;

        if (anim)
        {
            anim.enabled = false;
        }
    }

    public void EnableNPC()
    {
        // Cancelling first means repeated EnableNPC calls do not stack extra CustomUpdate repeats
        // or move chains.
        CancelInvoke();

        if (anim)
        {
            anim.enabled = true;
        }


        if (agent)
        {
            agent.enabled = true;
            if (agent.isOnNavMesh)
            {
                agent.Resume();
            }

            Invoke("MoveTowardTarget", 3f);
            InvokeRepeating("CustomUpdate", 0.1f, 0.1f);
        }
    }

    private void CustomUpdate()
    {
        if (cb.isBusy)
        {
            anim.SetFloat("Speed", 0f);
            agent.Stop();
        }
        else
        {
            // The animator speed is clamped to 0..1, so a velocity of 3.5 still sets Speed to 1.
            anim.SetFloat("Speed", Mathf.Clamp(agent.velocity.magnitude, 0f, 1f));
            if (agent.isOnNavMesh)
            {
                agent.Resume();
            }
        }
    }
}
