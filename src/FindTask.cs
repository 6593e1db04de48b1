/*
 * Completes the quest task the first time Picked is called. isFound, reset in Start, ignores later
 * calls.
 */
using UnityEngine;

public class FindTask : MonoBehaviour
{

    private bool isFound;
    // Use this for initialization
    void Start()
    {
        isFound = false;
    }	

    public void Picked()
    {
        if (!isFound)
        {
            isFound = true;
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }
}
