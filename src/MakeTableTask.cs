using UnityEngine;

/// <summary>
/// Each instance is one place setting. Picking a plate enables the setting's collider and glow, and
/// placing cutlery marks it done. When sf1 to sf5 all report hasSF, the task ends two seconds
/// later.
/// </summary>
public class MakeTableTask : MonoBehaviour
{
    public bool hasSF;
    public MakeTableTask sf1, sf2, sf3, sf4, sf5;
    public GameObject glow;

    // Start is called before the first frame update
    void Start()
    {
        hasSF = false;
    }

    public void PickedPlate()
    {
        GetComponent<BoxCollider>().enabled = true;
        glow.SetActive(true);
    }

    public void PlaceSpoonFork()
    {
        if (!hasSF)
        {
            hasSF = true;
            GetComponent<BoxCollider>().enabled = false;
            glow.SetActive(false);
            // The check runs after this instance's own flag is set. So the setting placed last
            // among the five sees them all true and schedules EndTask.
            if (sf1.hasSF && sf2.hasSF && sf3.hasSF && sf4.hasSF && sf5.hasSF)
            {
                Invoke("EndTask", 2f);
            }
        }
    }
    public void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
