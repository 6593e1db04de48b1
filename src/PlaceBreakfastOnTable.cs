/*
 * Runs a two-stage breakfast step. StartBehavior advances the objective, frees the player, hides
 * the use button and shows the place target. PlaceBreakfast then shows both meat objects, and
 * three seconds later it advances the objective again and completes the task.
 */
using UnityEngine;

public class PlaceBreakfastOnTable : MonoBehaviour
{
    public GameObject placeItem;
    public GameObject meat1, meat2;
    public GameObject deepPan,useIteam;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void StartBehavior()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        // The PickupItem tag is what makes deepPan pickable, and useIteam loses its tag.
        deepPan.tag = "PickupItem";
        useIteam.tag = "Untagged";
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton,false);
        placeItem.SetActive(true);
    }
    public void PlaceBreakfast()
    {
        meat1.SetActive(true);
        meat2.SetActive(true);
        Invoke("EndTask", 3);
    }

    void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
