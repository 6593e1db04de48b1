/*
 * Advances the objective the first time an object tagged Player enters this trigger; disabling the
 * box collider and setting playerReached keep later entries from doing anything.
 */
using UnityEngine;

public class PlayerReachedShop : MonoBehaviour
{
    bool playerReached;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !playerReached)
        {
            this.GetComponent<BoxCollider>().enabled = false;
            playerReached = true;
            print("Reached Shop!!!");
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();


        }
    }
}
