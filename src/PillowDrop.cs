/*
 * Marks the pillow as placed, only once. If the chips and the bag, book and ball drop already
 * report check, the task ends two seconds later.
 */
using UnityEngine;

public class PillowDrop : MonoBehaviour
{
    public BagBookBallDrop bDrop;
    public ChipsPlace chips;
    public bool check;
    void Start()
    {
        check = false;
    }

    public void PlacePillow()
    {
        if (!check)
        {
            check = true;
            if (chips.check && bDrop.check)
            {
                Invoke("EndTask", 2);
            }
        }
    }
    public void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
