/*
 * Counts down the grass pieces left to cut. When CuttingGrass reaches zero or below, the task
 * finishes once. Two seconds later the player is freed and set to the normal animation, and the
 * quest advances.
 */
using UnityEngine;

public class LawnTask : MonoBehaviour
{
    public int CuttingGrass;
    bool isTaskComplete;
    public void Remove()
    {
        // isTaskComplete stops further Remove calls from scheduling OnEnd a second time.
        if (!isTaskComplete)
        {
            CuttingGrass--;
            if (CuttingGrass <= 0)
            {
                isTaskComplete = true;
                Invoke("OnEnd", 2f);
            }
        }
    }

    void OnEnd()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        FindObjectOfType<QuestSystem>().TaskComplete();
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
}
