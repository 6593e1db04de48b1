/*
 * Stops this agent when it enters a trigger whose object name contains "PointAndTrigger", setting
 * the Animator's Idle flag and disabling the NavMeshAgent on the same object.
 */
using UnityEngine;

public class TriggerEnterScript : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Contains("PointAndTrigger"))
        {
            GetComponent<Animator>().SetBool("Idle", true);
            GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        }
    }



}
