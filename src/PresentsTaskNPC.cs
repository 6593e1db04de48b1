/*
 * Sends an NPC walking to target with a NavMeshAgent. Within 0.5 units it snaps to the target's
 * position and angles, plays the sit trigger and disables this component, so Update stops
 * checking.
 */
using UnityEngine;

public class PresentsTaskNPC : MonoBehaviour {

    public Transform target;
    public bool reached;

    public void WalkToTVLoudge() {
        GetComponent<Animator>().SetTrigger("walk");
        GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(target.position);
    }

    void Update () {
        // The distance is checked every frame from the start, and reached keeps the snap from
        // running twice.
        if(Vector3.Distance(target.position, transform.position) < 0.5f && !reached) {
            reached = true;
            GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            transform.position = target.position;
            transform.localEulerAngles = target.localEulerAngles;
            GetComponent<Animator>().SetTrigger("sit");
            enabled = false;
        }
	}
}
