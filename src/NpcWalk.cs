/*
 * Walks an NPC through the Positions waypoints in order with a NavMeshAgent, advancing when within
 * 0.3 units of the current one. After the last waypoint it plays its AudioSource when sound is
 * enabled, sets motion to 0 and stops.
 */
using UnityEngine;
using UnityEngine.AI;

public class NpcWalk : MonoBehaviour {
    public Transform[] Positions;
    private Animator _ani;
    private NavMeshAgent _agent;
    Vector3 currentPosition;
    private Vector3 CurrentEularAngle;
    private bool canmove;
    private bool stop;
    private int positionIndex;

    private void Start()
    {
        _ani = GetComponent<Animator>();
        _agent = GetComponent<NavMeshAgent>();
        // positionIndex starts at 0, so Positions needs at least one entry or Start throws.
        currentPosition = Positions[positionIndex].position;
        canmove = true;
    }

    void Update() {

        // The stop flag keeps NextPosition from running again, and from indexing past the array,
        // once the last waypoint is reached.
        if (Vector3.Distance(transform.position, currentPosition) < 0.3f && !stop)
              {
            NextPosition();

        }
        if (canmove)
        {
            _ani.SetFloat("motion", 1);
            _agent.SetDestination(currentPosition);
        }
    }

    private void NextPosition()
    {
        positionIndex++;
        if(Positions.Length > positionIndex)
        {
            canmove = true;
            currentPosition = Positions[positionIndex].position;
            CurrentEularAngle = Positions[positionIndex].localEulerAngles;
        }
        else
        {
            if (UserPrefs.isSound)
                GetComponent<AudioSource>().Play();
            _ani.SetFloat("motion", 0);
            // Clearing canmove also ends the per-frame SetDestination calls in Update.
            canmove = false;
            stop = true;
           
        }
      
     
        
    }

    public void PickInHand()
    {
        _ani.SetTrigger("pick");
    }

    
}
