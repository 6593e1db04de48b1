/*
 * Counts paper balls as they are thrown in. On exactly the sixth, it waits three seconds, then
 * advances the objective and completes the quest task.
 */
using UnityEngine;

public class DustbinTask : MonoBehaviour
{
    private int paperballs;
	// Use this for initialization
	void Start ()
    {
        paperballs = 0;
	}

    public void throwPaperBall()
    {
        paperballs++;
        if (paperballs == 6)
        {
            Invoke("EndTask", 3);
        }
    }
    void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
