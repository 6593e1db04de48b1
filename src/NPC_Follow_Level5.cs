/*
 * While follow is set, a NavMeshAgent chases target and stops within 0.5 units. Walk or Run, with
 * speed 2 or 3.5, matches whether the player runs.
 */
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine;

public class NPC_Follow_Level5 : MonoBehaviour
{

    public Transform target;
    public bool follow;


    private NavMeshAgent agent;
    private Animator anim;

    // Use this for initialization
    void Start()
    {
         agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (follow)
        {
            if (Vector3.Distance(transform.position, target.position) < .5f)
            {
                anim.SetBool("Walk", false);
                anim.SetBool("Run", false);
                agent.Stop();
            }
            else
            {
                if (GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isRun)
                {
                    // The GetBool checks mean the animator bools and speed are written only when
                    // the gait changes.
                    if (!anim.GetBool("Run"))
                    {
                        anim.SetBool("Walk", false);
                        anim.SetBool("Run", true);
                       agent.speed = 3.5f;
                    }
                }
                else
                {
                    if (!anim.GetBool("Walk"))
                    {
                        anim.SetBool("Walk", true);
                         anim.SetBool("Run", false);
                        agent.speed = 2;
                    }
                }
                // Resume undoes the Stop from the close-range branch, and the destination is
                // refreshed each frame to track a moving target.
                agent.Resume();
                agent.SetDestination(target.position);
            }
        }
    }
}
