/*
 * Start sends the dog running toward the meat with its NavMeshAgent and starts a repeating dialog
 * loop. Update waits until the dog is within 2 units of this object and stops its run animation.
 * Once the player is within 4 units, it sets end and completes the task three seconds later.
 */
using UnityEngine;

public class FindDogTask : MonoBehaviour
{

    public GameObject Dog;
    public Transform meat;
    private bool hasDog;
    private int msg;
    private bool end;

    // Use this for initialization
    void Start()
    {
        msg = 0;
        hasDog = false;
        Dog.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(meat.position);
        Dog.GetComponent<Animator>().SetBool("dogRun", true);
        CallPet();
    }


    void Update()
    {
        if (!end)
        {
            // hasDog must be set before the player check can pass. end makes the completion Invoke
            // run only once.
            if (Vector3.Distance(Dog.transform.position, transform.position) < 2 && !hasDog)
            {
                hasDog = true;
                Dog.GetComponent<Animator>().SetBool("dogRun", false);

            }
            else if (Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, transform.position) < 4 && hasDog)
            {
                end = true;
                Invoke("EndTask", 3);
            }

        }
    }

    /// <summary>
    /// Reschedules itself every six seconds until end is set. The first call always shows message
    /// 0, and later messages are picked at random as 0 or 1. Each dialog is hidden two seconds
    /// after it appears.
    /// </summary>
    void CallPet()
    {
        if (msg == 0)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hello, there!", 3);
        }
        else
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Your today's task will be to complete 4 excercises.", 3);
        }
        Invoke("ShowHide", 2);
        if (!end)
        {
            Invoke("CallPet", 6);
            msg = Random.Range(0, 2);
        }
    }

    void ShowHide()
    {
        // Hides the dialog box. The text passed here is not the one being hidden.
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "clean this grass patch", 3);
    }

    void EndTask()
    {
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
