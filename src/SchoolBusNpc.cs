/*
 * Makes a child NPC chase the object tagged Player by re-issuing its NavMesh destination each
 * frame while active. On entering a BusStop-tagged trigger it deactivates, halts and adds one to
 * BusStopTask's Kids count.
 */
using UnityEngine;
using UnityEngine.AI;

public class SchoolBusNpc : MonoBehaviour {

    public Transform Target;
    NavMeshAgent _agent;
    Animator _ani;

    public bool active;
    private bool nearPlayer;

    // Use this for initialization
    void Start () {
        _ani = GetComponent<Animator>();
        _agent = GetComponent<NavMeshAgent>();
        Target = GameObject.FindWithTag("Player").transform;
        SetTarget(Target);
        
    }
    public void SetTarget(Transform target)
    {
        active = true;
        _ani.SetFloat("motion", 1);
        _agent.SetDestination(target.position);
      
    
    }

    // Update is called once per frame
    void Update () {

        if (active)
        {
            // Within 1 unit the walk animation stops but the last destination stays set; farther
            // away the destination is refreshed to follow a moving player.
            if (Vector3.Distance(transform.position, Target.position) < 1)
            {
                _ani.SetFloat("motion", 0);
            }
            else
            {
                SetTarget(Target);
            }
        }
        else
        {
            _agent.Stop();
            _ani.SetFloat("motion",0);
            nearPlayer = false;
        }
		
	}

    void setFalse()
    {
    }
    void OnTriggerEnter(Collider c)
    {
        // The active check counts each child once, since active is cleared before Kids is
        // incremented.
        if(c.gameObject.CompareTag("BusStop") && active)
        {
            active = false;
            if(FindObjectOfType<BusStopTask>())
            {
                FindObjectOfType<BusStopTask>().Kids++;
            }
        }
    }
}
