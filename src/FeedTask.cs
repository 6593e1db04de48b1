/*
 * Completes the quest task on the first Feed call only. isFeeded blocks repeats and, being public,
 * can also be preset in the scene.
 */
using UnityEngine;

public class FeedTask : MonoBehaviour
{

    public bool isFeeded;

    // Use this for initialization
    void Start()
    {

    }

    public void Feed()
    {
        if (!isFeeded)
        {
            isFeeded = true;
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }
}
