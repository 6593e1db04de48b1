/*
 * Recruits three neighbours one by one. Each NeighborAsked call plays a two-line exchange, marks
 * the asked neighbour, and unlocks the next one by tagging it UseItem and enabling its collider.
 * After the third, the park target and the objective appear. End then freezes the player for three
 * seconds before completing the task.
 */
using UnityEngine;

public class Level5_ParkCleanStory : MonoBehaviour
{
    public GameObject ParkPos;
    public GameObject[] neighbors;
    public GameObject[] glows;
    /// <summary>
    /// Count of neighbours asked so far, from 0 to 3. neighbors must hold at least three entries.
    /// </summary>
    int reached;

    public void NeighborAsked()
    {
        if (reached < 3)
        {
            if (reached == 0)
            {
                SingletonForScripts<ObjectiveManager>.Instance.Objective.SetActive(false);

            }
            neighbors[reached].tag = "TrafficPlayer";
            if (reached < glows.Length)
            {
                glows[reached].SetActive(true);
            }
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Will you come with me to clean the park?", 3);

            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            Invoke("dialog", 2);
            reached++;
            if (reached < 3)
            {
                neighbors[reached].tag = "UseItem";
                neighbors[reached].GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                ParkPos.SetActive(true);
                SingletonForScripts<ObjectiveManager>.Instance.Objective.SetActive(true);
            }

        }
        // NextObjective runs on every call, including calls made after the third neighbour.
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
    private void Start()
    {
        GameObject.Find("DadCar").SetActive(false);
    }
    void dialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Sure!", 3);
        Invoke("Dialog2", 2);
    }
    void Dialog2()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty, 3f);
        // reached was already incremented in NeighborAsked, so reached - 1 is the neighbour just
        // asked. For example, after the first ask reached is 1 and neighbors[0] starts following.
        neighbors[reached - 1].GetComponent<NPC_Follow_Level5>().follow = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = false;

    }
    public void End()
    {
        FindObjectOfType<PlayerController>().isBusy = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        Invoke("EndTask", 3);
    }
    void EndTask()
    {
        FindObjectOfType<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
