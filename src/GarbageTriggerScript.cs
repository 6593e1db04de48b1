/*
 * Garbage pickup trigger for both the player and the Level5 cleaner NPC. In either case it
 * disables its BoxCollider so it fires once, and hands this GameObject over as the item to carry.
 */
using UnityEngine;

public class GarbageTriggerScript : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GetComponent<BoxCollider>().enabled = false;
            other.GetComponent<PlayerController>().isBusy = true;
            other.GetComponent<Animator>().SetTrigger("TrashPick");
            other.GetComponent<HandPosition>().Trash = gameObject;
        }else if(other.GetComponent<CleanerMan_Level5>())
        {
            GetComponent<BoxCollider>().enabled = false;
            other.GetComponent<CleanerMan_Level5>().GarbageReached();
            Vector3 turnDirr = transform.position - other.transform.position;
            // Turns the cleaner toward the garbage on the horizontal plane only; the y difference
            // is dropped so the cleaner does not tilt.
            other.transform.forward = new Vector3(turnDirr.x, 0, turnDirr.z);
            other.GetComponent<CleanerMan_Level5>().trash = gameObject;

        }
    }
}
