/*
 * Counts items placed in the basket and gives feedback. Names containing "Good" or "Bad" each show
 * a message, which HideShow hides two seconds later. On the tenth placement of any kind, the
 * objective advances, the basket leaves the player's hand and the counter's collider is enabled.
 */
using UnityEngine;

public class ShoppingBasket : MonoBehaviour
{
    int itemsCount;
    public GameObject counter,Items;
    // Start is called before the first frame update
    void Start()
    {
        itemsCount = 0;
    }

    public void OnItemPlaced(GameObject item)
    {
        // The count rises before the name tests, so bad items and items with neither word also
        // count toward ten.
        itemsCount++;

        if (item.name.Contains("Good")) {

            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Good item purchased..  :D", 3);
            Invoke("HideShow", 2);
        }
        else if(item.name.Contains("Bad"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Bad choice!!  Item not required..  :(", 3);
            Invoke("HideShow", 2);

        }
        // Equality means only the tenth call runs this block; an eleventh does not repeat it.
        if (itemsCount == 10)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "All items purchased...  Now go back to the Counter...",3);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            Invoke("HideShow", 2f);
            GameObject.FindGameObjectWithTag("Player").GetComponent<HandPosition>().basketInHand = false;
            counter.GetComponent<BoxCollider>().enabled = true;
        }
    }
    void HideShow()
    {
        // Called with false to close the box; the same call closes the good, bad and all-purchased
        // messages.
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Bad choice!!  Item not required..  :(", 3);
    }
 

}
