/*
 * Counts the player's passes through a doorway and completes the quest on a later entry once
 * shopping is done. Each of the first two entries counts once, and passedDoor blocks recounting
 * until Reset clears it 30 seconds later. After that, an entry with shoppingDone set locks the
 * player and disables the collider so it can't fire again. EndTask then completes the quest two
 * seconds later and clears the basket animation; any other entry shows a reminder, hidden after
 * two seconds.
 */
using UnityEngine;

public class DoorwayScript : MonoBehaviour
{

    public int doorHit;
    private bool passedDoor;
    public bool shoppingDone;
    // Use this for initialization
    void Start()
    {
        doorHit = 0;
        passedDoor = false;
        shoppingDone = false;
    }

    // CHeck if the player passed through the doorway
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // An entry within the 30-second window while doorHit is below 2 does nothing.
            if (doorHit < 2)
            {
                if (!passedDoor)
                {
                    passedDoor = true;
                    doorHit++;
                    Invoke("Reset", 30f);
                }
            }
            else if (doorHit == 2 && shoppingDone)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                GetComponent<BoxCollider>().enabled = false;
                Invoke("EndTask", 2f);
            }
            else
            {
				SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "You have either not bought all items or forgot to pay the bill.\nComplete the Task.",3);
				Invoke("ShowHide", 2f);
            }
        }
    }


    void ShowHide()
    {
		SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "You have either not bought all items or forgot to pay the bill.\nComplete the Task.",3);
    }

    public void Reset()
    {
        passedDoor = false;
    }

    void EndTask()
    {
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("BasketPicked", false);
    }
}
