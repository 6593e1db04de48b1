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


    }
}
