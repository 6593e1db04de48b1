/*
 * Opens the sliding door at start. RemoveFire runs once: it moves the player to finalposition,
 * shows the first child of the held item, plays the fire animation and makes the player busy. Six
 * seconds later, Unfire advances the objective and hides the fire and that child. Three seconds
 * after that, EndTask frees the player and completes the quest.
 */
using UnityEngine;

public class FireTask : MonoBehaviour
{
    public Transform finalposition;
    public GameObject slidingDoor;
    public GameObject fire;
    private bool isFireRemoved;

    // Use this for initialization
    void Start()
    {
        slidingDoor.GetComponent<OpenBehaviour>().open = true;
    }

    public void RemoveFire()
    {
        if (!isFireRemoved)
        {
            GameObject.FindWithTag("Player").transform.position = finalposition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
            // Unfire reads ToPickUp again, so the child it hides belongs to whatever ToPickUp
            // holds at that moment.
            GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(true);
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("fire");
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            isFireRemoved = true;
            Invoke("Unfire", 6);
        }
    }

    void Unfire()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        fire.SetActive(false);
        // Hides the same first child that RemoveFire showed, as long as the held item has not
        // changed.
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(false);
        Invoke("EndTask", 3);
    }

    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
