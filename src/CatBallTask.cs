using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Sits on the cat (and on the boy, if PlayTask has one). Once PlayTask sets active after the
/// throw, it runs to the ball, takes it in mouth and brings it back to the player; arriving with
/// it reports PlayTask.GotBackBall. A chaser that finds the ball already taken just comes back.
/// </summary>
public class CatBallTask : MonoBehaviour
{
    public bool active;
    public Transform mouth;
    // How near past the agent's stopping distance counts as reaching the ball or the player.
    public float reachDistance = 0.5f;

    NavMeshAgent agent;
    Animator animator;
    Transform ball;
    bool hasBall;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        ball = FindObjectOfType<ThrowBall>().transform;
    }

    void Update()
    {
        if (!active)
            return;

        animator.SetBool("Run", true);
        // The thrown ball has no parent until someone takes it.
        if (!hasBall && ball.parent == null)
        {
            agent.SetDestination(ball.position);
            if (Vector3.Distance(transform.position, ball.position) < agent.stoppingDistance + reachDistance)
            {
                hasBall = true;
                ball.GetComponent<Rigidbody>().isKinematic = true;
                ball.SetParent(mouth);
                ball.localPosition = Vector3.zero;
            }
        }
        else
        {
            Transform player = GameObject.FindWithTag("Player").transform;
            agent.SetDestination(player.position);
            if (Vector3.Distance(transform.position, player.position) < agent.stoppingDistance + reachDistance)
            {
                active = false;
                agent.ResetPath();
                animator.SetBool("Run", false);
                if (hasBall)
                    FindObjectOfType<PlayTask>().GotBackBall();
            }
        }
    }
}
