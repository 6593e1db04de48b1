/*
 * Walks the player through asking three relatives what they want from the shop. While the level is
 * unfinished, Update checks the player's distance to the man, the boy and the girl each frame. The
 * first one within HitDist who hasn't been asked is marked visited and counted, and their request
 * is shown; HideShow closes it two seconds later. After the third is counted, the next Update sets
 * levelFinish so the checks stop. EndTask then runs two seconds later to advance the objective,
 * complete the quest and free the player.
 */
using UnityEngine;

public class AskForGroceryTask : MonoBehaviour
{

    public GameObject Mom;
    public GameObject Man;
    public GameObject boy;
    public GameObject girl;
    /// <summary>
    /// Radius in world units around each relative inside which the player counts as having reached
    /// them.
    /// </summary>
    public float HitDist;
    int asked;
    bool levelFinish;
    bool manVisit, boyVisit, girlVisit;

    void Start()
    {
        // Whatever was assigned in the Inspector is replaced by the player object, so distances
        // are measured from the player.
        Mom = GameObject.FindWithTag("Player");
        asked = 0;
        levelFinish = false;

    }

    void Update()
    {
        if (!levelFinish)
        {
            if (asked < 3)
            {
                // Only the first relative in range and not yet visited is checked each frame, so
                // when two are in range the man takes precedence.
                if (!manVisit && Vector3.Distance(Mom.transform.position, Man.transform.position) < HitDist)
                {
                    if (!manVisit)
                    {
                        manVisit = true;
                        asked++;
                        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Bring steak, but do take care of budget...", 3);
                        Invoke("HideShow", 2f);
                    }
                }
                else if (!boyVisit && Vector3.Distance(Mom.transform.position, boy.transform.position) < HitDist)
                {
                    if (!boyVisit)
                    {
                        boyVisit = true;
                        asked++;
                        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "I want Nutella... <3", 3);
                        Invoke("HideShow", 2f);
                    }
                }
                else if (Vector3.Distance(Mom.transform.position, girl.transform.position) < HitDist)
                {
                    if (!girlVisit)
                    {
                        girlVisit = true;
                        asked++;
                        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Please bring chocolates and candies... :P", 3);
                        Invoke("HideShow", 2f);
                    }
                }
            }
            else if (asked == 3)
            {
                levelFinish = true;
                Invoke("EndTask", 2f);
            }
        }
    }

    void Reset()
    {
        manVisit = false;
    }

    void HideShow()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Bring steak, but do take care of budget...", 3);
    }

    void EndTask()
    {
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }
}
