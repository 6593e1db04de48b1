/*
 * While the Player is inside this trigger, the parent rigidbody is kinematic, and leaving turns
 * physics back on.
 */
using UnityEngine;

public class PlayerDetection : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            GetComponentInParent<Rigidbody>().isKinematic = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GetComponentInParent<Rigidbody>().isKinematic = false;
        }
    }
}
