/*
 * Runs a two-stage leak repair. First, an item whose name contains "CorrectTool" stops the leak.
 * Then an item containing "CorrectPipe" opens a mini-game, whose result comes back through
 * EndTaskWon or EndTaskLost and is passed on to the QuestSystem. The clog flag records which stage
 * is active, and the two Collider components on this object are swapped when the first stage ends,
 * so their order on the object matters. A wrong item shows a hint that is hidden two seconds
 * later.
 */
using UnityEngine;

public class FixPipe : MonoBehaviour {
    public GameObject leakage;
    public GameObject MiniGame;
    public GameObject hole;
    bool clog;
    public Collider[] colliders;
    public GameObject[] glows;
    void Awake()
    {
        // Needs at least two Collider components: index 0 stays off until the leak is stopped, and
        // index 1 is turned off at that point.
        colliders = GetComponents<Collider>();
        colliders[0].enabled = false;

        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.WATERLEAK);
    }
    public void OnFixedPipeUsed(string item)
    {
        if (!clog)
        {
            if (item.Contains("CorrectTool"))
            {
                glows[0].SetActive(false);
                clog = true;
                leakage.SetActive(false);
                colliders[1].enabled = false;
                colliders[0].enabled = true;

                // Stops the looping leak sound started in Awake.
                SingeltonBase<SoundManager>.Instance.StopLoopedSound();
            }
            else
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Wrong tool...  Bring the right one.. ", 3);
                Invoke("deleteDialog", 2);
            }
        }
        else if (clog)
        {
            if (item.Contains("CorrectPipe"))
            {
                glows[1].SetActive(false);
                // Marks the player busy and zeroes the motion parameter so the character stands
                // still while the mini-game runs.
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0);
                MiniGame.SetActive(true);
            }
            else
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Wrong pipe...  Go and buy the right one.. ", 3);
                Invoke("deleteDialog", 2);
            }
        }
    }
    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Wrong pipe...  Go and buy right one.. ", 3);
    }
    public void EndTaskWon()
    {
        hole.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
    public void EndTaskLost()
    {
        // A lost mini-game turns the leak back on, but clog stays true, so the next item must
        // again be the pipe.
        leakage.SetActive(true);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(false);
    }
}
