/*
 * Runs a two-step hand-over at a drop point. A call made while the player holds the school bag
 * parents the bag to a fixed slot. A later call made while the player holds the water bottle
 * parents the bottle inside the bag. The check flags keep the progress, so a bottle offered before
 * the bag changes nothing. Finishing the bottle step shows a thank-you line and starts the NPC
 * follow behaviour.
 */
using UnityEngine;

public class GiveLunchToChildren : MonoBehaviour
{
    public GameObject bag, bagPosition;
    public GameObject lunchBox;
    public GameObject waterBottle;
    InteractionManager interactionManager;
    GameObject player;
    public GameObject glow;
    bool lunchBoxCheck;
    bool waterBottleCheck;
    bool schoolBagCheck;

    // Start is called before the first frame update
    void Start()
    {
        interactionManager = GameObject.FindWithTag("Player").GetComponent<InteractionManager>();
        player= GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Reads the held item by its object name. After the bag branch runs, control still falls
    /// through to the bottle check and the button hiding in the same call.
    /// </summary>
    public void GiveLunch()
    {
        if(player.GetComponent<InteractionManager>().ToPickUp.name=="SchoolBag")
        {
            player.GetComponent<Animator>().SetBool("holdBag", false);
            FindObjectOfType<ArrowsController>().ActivateNextArrows();
            bag.transform.SetParent(bagPosition.transform);
            bag.transform.localPosition = Vector3.zero;
            bag.transform.localEulerAngles = Vector3.zero;
            schoolBagCheck = true;
            player.GetComponent<HandPosition>().Grabed=false;
            // The bottle's collider is switched on only here, so the bottle can be picked up only
            // after the bag has been placed.
            waterBottle.GetComponent<BoxCollider>().enabled = true;
            glow.SetActive(true);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
        else if(!schoolBagCheck)
        {
            // Returning here also skips hiding the pickup button, so a call before the bag step
            // has no effect at all.
            return;
        }
        if(player.GetComponent<InteractionManager>().ToPickUp.name == "WaterBottle")
        {
            waterBottle.GetComponent<BoxCollider>().enabled = false;
            waterBottle.transform.SetParent(bag.transform);
            waterBottle.transform.localPosition = Vector3.zero;
            waterBottle.transform.localEulerAngles = Vector3.zero;
            waterBottleCheck = true;
            player.GetComponent<HandPosition>().Grabed = false;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }

        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);

        // This is true only once the bottle branch has run, so completion happens in the same call
        // that places the bottle. Disabling this object's own collider then stops any further
        // hand-overs.
        if (waterBottleCheck)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true,"Thanks Mom!\nYou are the best.",3);
            StartCoroutine(SingletonForScripts<TutorialManager>.Instance.HideDialogueBox(3f));
            GetComponent<BoxCollider>().enabled = false;
            FindObjectOfType<ArrowsController>().ActivateNextArrows();
            EndTask();
        }
    }
    void EndTask()
    {
        FindObjectOfType<NPCFollow>().StartBehavior();
    }
}
