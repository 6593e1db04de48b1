/*
 * Counts plants reported through Droped; once at least two are in, Update schedules EndTask for
 * three seconds later, only once, to advance the objective and complete the quest.
 */
using UnityEngine;

public class DropPlantTask : MonoBehaviour
{

    public int PlantDrop;

    bool taskComplete;

    void Update()
    {
        if (!taskComplete && PlantDrop >= 2)
        {
            Invoke("EndTask", 3f);
            taskComplete = true;
        }
    }

    public void Droped()
    {
        PlantDrop++;
    }
    void EndTask()
	{	
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
