using UnityEngine;
using UnityEngine.AI;

public class AnimalsWalk : MonoBehaviour
{
    NavMeshAgent _agent;
    Animator _ani;
    float randomwait;
    Vector3 RandomPoint;
    /// <summary>
    /// Caches the agent and animator, which must sit on this object.
    /// </summary>
    void Start()
    {
        _agent = GetComponent<NavMeshAgent>();
        _ani = GetComponent<Animator>();
    }
    // Update is called once per frame
    void Update()
    {
        // Walking until the point is reached; then it stands for randomwait seconds and walks to a
        // new random point within 10 units, picked as WanderingAI picks one.
        if (_agent.remainingDistance > _agent.stoppingDistance + 0.1f)
            return;
        _ani.SetFloat("motion", 0);
        randomwait -= Time.deltaTime;
        if (randomwait > 0)
            return;
        randomwait = Random.Range(2f, 5f);
        RandomPoint = WanderingAI.RandomNavSphere(transform.position, 10f, -1);
        _agent.SetDestination(RandomPoint);
        _ani.SetFloat("motion", 1);
    }
}
