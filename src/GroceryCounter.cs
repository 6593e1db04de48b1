/*
 * When the player enters the counter's trigger, shows a checkout line, advances the objective and
 * marks shopping as done on the linked doorway, then hides the dialog two seconds later.
 */
using UnityEngine;

public class GroceryCounter : MonoBehaviour
{
    public GameObject doorway;
    private void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Player")
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true,"Have a good day Ma'am... :) ",3);
            // Disabling the collider makes this trigger fire once, so NextObjective is not called
            // again on later entries.
            GetComponent<BoxCollider>().enabled = false;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            doorway.GetComponent<DoorwayScript>().shoppingDone = true;
            Invoke("HideShow",2f);
        }
    }

    public void HideShow()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false,"Have a good day Ma'am... :) ",3);
    }
}
