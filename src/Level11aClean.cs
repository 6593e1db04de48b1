/*
 * Counts down the junk piles still to clean. Each call to Remove takes one off, and once the count
 * reaches zero or below the task is reported complete two seconds later; any further calls are
 * ignored.
 */
using UnityEngine;

public class Level11aClean : MonoBehaviour {

    public int junk;
    bool isTaskComplete;
    public void Remove()
    {
        if (!isTaskComplete)
        {
            junk--;
            if (junk <= 0)
            {
                isTaskComplete = true;
                Invoke("OnEnd", 2);
            }
        }
    }
    void OnEnd()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
