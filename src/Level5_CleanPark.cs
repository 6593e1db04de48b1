/*
 * Equips the player with the trash bag and stick at initPos. When End is called, it returns the
 * player to initPos and freezes them for two seconds, then hides the tools and completes the task.
 */
using UnityEngine;

public class Level5_CleanPark : MonoBehaviour
{
    public Transform initPos;
    bool end;
    void Start()
    {
        GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(initPos);
        FindObjectOfType<InteractionManager>().TrashBag.SetActive(true);
        FindObjectOfType<InteractionManager>().TrashStick.SetActive(true);
        Invoke("DisableTargets", 4.3f);
    }
    void DisableTargets()
    {
        GetComponent<LevelTargets>().DisableTarget();
    }
    public void End()
    {
        // The end flag makes repeated End calls do nothing, so EndTask is scheduled only once.
        if (!end)
        {
            end = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(initPos);
            // LerpDistance is set to 5 here, and EndTask does not restore it.
            FindObjectOfType<SmoothFollow>().LerpDistance = 5;
            Invoke("EndTask", 2);
        }
    }
    void EndTask()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<InteractionManager>().TrashBag.SetActive(false);
        FindObjectOfType<InteractionManager>().TrashStick.SetActive(false);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
