/*
 * Patrols the NavMesh agent back and forth between startPoint and endPoint, switching destination
 * whenever it comes within turnDist of its current target, and destroys the object when a particle
 * hits it.
 */
using UnityEngine;
using UnityEngine.AI;
public class AntAI : MonoBehaviour
{
    public Transform startPoint;
    public Transform endPoint;
    NavMeshAgent nma;
    bool goEnd;
    public float turnDist;
    void Start()
    {
        goEnd = true;
        // Overrides any value set in the Inspector, so turnDist starts at 0.5.
        turnDist = 0.5f;
        nma = GetComponent<NavMeshAgent>();
        nma.destination = endPoint.position;
    }

    // Update is called once per frame
    void Update()
    {
        float dist;
        if(goEnd == true)
        {
            dist = Vector3.Distance(transform.position, endPoint.position);
        }else
        {
            dist = Vector3.Distance(transform.position, startPoint.position);
        }

        if(dist < turnDist)
        {
            if(goEnd == true)
            {
                nma.destination = startPoint.position;
            } else
            {
                nma.destination = endPoint.position;
            }

            // Flipped after the new destination is set, so the next frame measures distance to the
            // new target.
            goEnd = !goEnd;
        }
    }
    void OnParticleCollision(GameObject other)
    {
        print("Collided with ixnofen");
        Destroy(this.gameObject);
    }
}
