/*
 * Drives one neighbour's fetch request. Start hides the level target and, for the first neighbour,
 * shows snow for five seconds. It picks the requested item from this object's name:
 * "Level8_NeighboursTask_a" wants Drinks, "Level8_NeighboursTask_b" wants Food, and any other name
 * wants Light Bulb. OnNeighbourUsed asks for the item or accepts it. Handing over the matching
 * item consumes it and reports the task won five seconds later.
 */
using UnityEngine;

public class Level8Controller_New : MonoBehaviour {
    public bool isFirst;
    public GameObject snow;
    public GameObject item;
    string itemName;
    bool asked;

    void Start()
    {
        GetComponent<LevelTargets>().DisableTarget();
        if (isFirst == true)
        {
            FindObjectOfType<QuestSystem>().showTaskOnStart = false;
            snow.SetActive(true);
            Invoke("DeleteSnow", 5);
        }
        // Names are matched with Contains, so copies with extra suffixes still get the same
        // request.
        if (name.Contains("Level8_NeighboursTask_a"))
        {
            itemName = "Drinks";
        }
        else if (name.Contains("Level8_NeighboursTask_b"))
        {
            itemName = "Food";
            Invoke("TargetAssign", 5f);
        }
        else
        {
            itemName = "Light Bulb";
            Invoke("TargetAssign", 5f);
        }
    }

    void TargetAssign()
    {
    }
    void DeleteSnow()
    {
        snow.SetActive(false);
    }

    public void OnNeighbourUsed()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        // With nothing carried, the neighbour asks for the item; only the first request moves the
        // objective on. Carrying a non-matching item does nothing.
        if (FindObjectOfType<InteractionManager>().ToPickUp == null)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Sir can you please get me some " + itemName, 3f);
            // The requested item is made visible so it can be fetched.
            item.SetActive(true);
            if (!asked)
                SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            asked = true;
            Invoke("deleteDialog", 3f);
        }
        else if (FindObjectOfType<InteractionManager>().ToPickUp.name.Contains(itemName))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Thanks a lot Sir...", 3f);
            Invoke("deleteDialog", 3f);
            Invoke("EndTaskWon", 5f);
            FindObjectOfType<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("holdBag", false);
            // The carried item is destroyed and the hand state cleared, so the player is left
            // empty-handed.
            Destroy(FindObjectOfType<InteractionManager>().ToPickUp);
            FindObjectOfType<InteractionManager>().ToPickUp = null;
            FindObjectOfType<HandPosition>().Grabed = false;
        }
    }

    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Thanks a lot Sir...", 3f);
    }

    void EndTaskWon()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(isComplete: true);
    }
    /// <summary>
    /// Re-enabling the target here undoes the hiding done in Start.
    /// </summary>
    void OnDisable()
    {
        GetComponent<LevelTargets>().EnableTarget();
    }
}
