/*
 * While move is set and the levelend trigger has not fired, each frame steers the wife's
 * NavMeshAgent toward GirlFollowPoint and sets her Walk animation by distance; calling Move starts
 * this.
 */
using UnityEngine;
using UnityEngine.AI;

public class follow_Husband_surprise : MonoBehaviour {
    public GameObject wife;
    private Transform HUSBAND_follow;

    public bool move;
    void Start()
    {
        HUSBAND_follow = GameObject.Find("GirlFollowPoint").transform;
    }
    void Update()
    {
        if(!FindObjectOfType<levelend>().oncetrig && move){
		wife.GetComponent<NavMeshAgent>().enabled=true;
		wife.GetComponent<NavMeshAgent>().SetDestination(HUSBAND_follow.position);
		// Within 0.5 units she stands idle, and beyond that she walks, so she stops as she arrives
		// and moves again if the point moves away.
		if(Vector3.Distance(HUSBAND_follow.position,wife.transform.position) <= 0.5f)
		{	
			wife.GetComponent<Animator>().SetBool("Walk",false);
		}

		else
		{
			wife.GetComponent<Animator>().SetBool("Walk",true);
		}
		}
    }

    public void Move()
    {
        move = true;
        GameObject.Find("wife").tag = "Untagged";
    }
}
