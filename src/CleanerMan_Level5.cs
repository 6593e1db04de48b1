/*
 * Drives an NPC with a NavMeshAgent from one GarbageTriggerScript to the next, then to finalPos.
 * Update reads the garbage list again every frame. GarbageTriggerScript calls GarbageReached on
 * contact and sets trash. OnStick attaches that object to StickPos. ThrowTrash destroys it, which
 * removes it from the list, and clears isPicking so walking resumes. On reaching finalPos it calls
 * Level5_CleanPark.End and disables itself.
 */
using UnityEngine;
using UnityEngine.AI;

public class CleanerMan_Level5 : MonoBehaviour
{

    GarbageTriggerScript[] garbage;

    int currentTarget;

    NavMeshAgent agent;
    Animator anim;
    bool isPicking;

    public Transform StickPos;
    public Transform trashbag;

    [HideInInspector]
    public GameObject trash;

    public Transform finalPos;
    // Use this for initialization
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        garbage = FindObjectsOfType<GarbageTriggerScript>();
        currentTarget = Random.Range(0, garbage.Length);
        // The first destination; Update sets it again every frame while not picking.
        agent.SetDestination(garbage[currentTarget].transform.position);
        anim.SetBool("Walk", true);
    }

    // Update is called once per frame
    void Update()
    {
        garbage = FindObjectsOfType<GarbageTriggerScript>();

        if (garbage.Length > 0)
        {
            // The list shrinks as trash is destroyed, so an index past the end is chosen again at
            // random. An index still in range now points to whatever object sits at that position.
            if (currentTarget >= garbage.Length)
                currentTarget = Random.Range(0, garbage.Length);

            if (!isPicking)
            {
                agent.SetDestination(garbage[currentTarget].transform.position);
                if (!anim.GetBool("Walk"))
                    anim.SetBool("Walk", true);
            }
        }
        else
        {
            // Being within 0.2 units counts as arrived.
            if (Vector3.Distance(transform.position, finalPos.position) > 0.2)
            {
                if (!anim.GetBool("Walk"))
                    anim.SetBool("Walk", true);
                agent.SetDestination(finalPos.position);
            }
            else
            {
                anim.SetBool("Walk", false);
                agent.Stop();
                FindObjectOfType<Level5_CleanPark>().End();
                // Disabling the component stops Update, so End runs only once.
                this.enabled = false;
            }
        }
    }

    public void GarbageReached()
    {
        // Stops Update from setting a new destination until ThrowTrash clears this flag.
        isPicking = true;

        agent.Stop();
        anim.SetBool("Walk", false);
        anim.SetTrigger("TrashPick");
    }

    void OnStick()
    {
        trash.transform.SetParent(StickPos);
        trash.transform.localPosition = Vector3.zero;
        trash.transform.localRotation = Quaternion.identity;

    }

    void ThrowTrash()
    {
        // Destroy takes effect at the end of the frame, so the picked item drops out of
        // FindObjectsOfType on a later Update.
        Destroy(trash);
        trash = null;
        isPicking = false;
        anim.SetBool("Walk", true);
        agent.Resume();
    }
}
