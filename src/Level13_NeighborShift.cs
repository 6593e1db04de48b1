/*
 * Tracks three box deliveries plus the neighbour's own drop, which can happen in either order.
 * Whichever comes last, the third BoxDropped call or NeighborDropped, shows the thank-you dialog
 * and calls End 3 s later.
 */
using UnityEngine;

public class Level13_NeighborShift : MonoBehaviour
{
    public GameObject[] Boxes;
    public GameObject[] drops;
    public GameObject[] glows;

    bool neighborDropped;
    bool end;

    int boxesDropped;

    private void Start()
    {
        boxesDropped = 0;
    }


    public void BoxPicked()
    {
        // boxesDropped is the index of the box being carried, so that box's drop marker is shown.
        drops[boxesDropped].SetActive(true);
    }

    public void BoxDropped()
    {
        boxesDropped++;

        if (boxesDropped == 3)
        {
            // The player stays busy after the last box until End releases them.
            FindObjectOfType<PlayerController>().isBusy = true;
            if (neighborDropped)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Thank you for your help!",3f);
                Invoke("End",3f);
            }
        }
        else
        {
            // boxesDropped now points to the next box, whose glow and colliders are turned on.
            // After the first drop it is 1, so Boxes[1] becomes pickable.
            glows[boxesDropped].SetActive(true);
            BoxCollider[] colliders = Boxes[boxesDropped].GetComponents<BoxCollider>();

            foreach (BoxCollider col in colliders)
            {
                col.enabled = true;
            }
        }

        // Runs on every drop, including the third. boxesDropped - 1 is the box just dropped, and
        // it is snapped to its marker 1.2 s later.
        Invoke("placeBox", 1.2f);
    }

    void placeBox()
    {
        Boxes[boxesDropped - 1].transform.CopyTransform(drops[boxesDropped - 1].transform);
        drops[boxesDropped - 1].SetActive(false);
    }

    public void NeighborDropped()
    {
        neighborDropped = true;
        if (boxesDropped == 3)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "TY for your help..  :)", 3f);
            Invoke("End", 3f);
        }
    }

    void End()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty, 3f);
        FindObjectOfType<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
