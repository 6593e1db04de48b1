/*
 * Plays a timed instructor talk. Instructor snaps the player to a pose, marks it busy, zeroes its
 * motion, moves the camera to a fixed target and hides the gameplay UI. ChangeDialogs then steps
 * through the lines with Invoke, and Reset returns the camera to the player's CameraFollow child,
 * frees the player, shows the gym objects and UI and advances the objective.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TriggerDialog : MonoBehaviour
{
    public Transform cam;
    public Transform player;

    public GameObject[] gym;
    int dialog;
    public void Instructor()
    {

        gameObject.tag = "Untagged";
        GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(player);
        FindObjectOfType<PlayerController>().isBusy = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
        FindObjectOfType<SmoothFollow>().target = cam;
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);

        Invoke("ChangeDialogs", 2);
    }

    //! To Change The Dialogs
    void ChangeDialogs()
    {
        // dialog counts the calls. Line one appears 2 s after Instructor, line two 2 s later, line
        // three 4 s later, the box closes 4 s after that and Reset follows in 2 s. Values above 4
        // match no case and end the chain.
        dialog++;

        switch (dialog)
        {
            case 1:
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hello, there!", 3);
                Invoke("ChangeDialogs", 2);
                break;
            case 2:
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Your today's task will be to complete 4 excercises.", 3);
                Invoke("ChangeDialogs", 4);
                break;
            case 3:
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "You have to work on each excercise for 20-25 minutes.", 3);
                Invoke("ChangeDialogs", 4);
                break;
            case 4:
                SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "", 3);
                Invoke("Reset", 2);
                break;
        }
    }


    void Reset()
    {
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
        // Needs a child named CameraFollow under the object tagged Player.
        FindObjectOfType<SmoothFollow>().target = GameObject.FindGameObjectWithTag("Player").transform.Find("CameraFollow").transform;
        FindObjectOfType<PlayerController>().isBusy = false;
        foreach (GameObject gymObject in gym) { gymObject.SetActive(true); }
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }





}
