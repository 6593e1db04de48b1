/*
 * Runs the police-station scene. Start pulls the camera in; at 3 s it moves the player to initPos
 * and frees them, and at 4.5 s it points the arrow at the policeman. reachedPoliceStation freezes
 * the player at finalposition, switches to policeCam and opens a dialogue. changeDialog then steps
 * through it on timers until the quest task completes.
 */
using UnityEngine;

public class Level7_PoliceReport : MonoBehaviour
{

    public GameObject Policeman;
    public Transform policeCam;
    public Transform finalposition;

    public Transform initPos;
    /// <summary>
    /// Number of changeDialog steps taken. Steps 1 and 2 show the officer's lines, and step 3 ends
    /// the scene.
    /// </summary>
    int message;
    Vector3 dialogPos;
    // Use this for initialization
    void Start()
    {
        SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().Play();
        FindObjectOfType<SmoothFollow>().distance = 2;
        FindObjectOfType<SmoothFollow>().height = 0.6f;
        Invoke("initPlayer", 3);
        Invoke("Pointer", 4.5f);
    }
    void Pointer()
    {
        FindObjectOfType<DirectionalArrowController>().target = Policeman.transform;
    }
    void initPlayer()
    {
        GameObject.FindGameObjectWithTag("Player").CopyTransform(initPos);
        FindObjectOfType<PlayerController>().isBusy = false;
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
        FindObjectOfType<SmoothFollow>().
            target = GameObject.Find("CameraFollow").transform;
    }
    public void reachedPoliceStation()
    {
        FindObjectOfType<LevelTargets>().DisableTarget();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        GameObject.FindWithTag("Player").transform.position = finalposition.position;
        GameObject.FindWithTag("Player").
            transform.localEulerAngles = finalposition.localEulerAngles;
        Policeman.tag = "Untagged";
        Policeman.GetComponent<BoxCollider>().enabled = false;
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
        FindObjectOfType<SmoothFollow>().
            target = policeCam;
        // The first child of the dialog is saved here so changeDialog can offset it for the
        // officer's lines and restore it at the end.
        dialogPos = SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Help me Sir! There was a robbery at my place last night.", 3);
        Invoke("changeDialog", 4);

    }
    void changeDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).
            localPosition = dialogPos + transform.right * 180;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty, 3);
        message++;
        // Timeline from arrival: the player's line at 0 s, the officer's reply at 4 s, the request
        // at 8 s and the end at 13 s.
        switch (message)
        {
            case 1:
                SingletonForScripts<TutorialManager>.Instance.DialogBox
                    (true, "I’m so sorry to hear about that, Sir. ", 3);
                Invoke("changeDialog", 4);
                break;
            case 2:
                SingletonForScripts<TutorialManager>.Instance.DialogBox
                    (true, "Tell me in detail what happened, and I'll make a report of it. ", 3);
                Invoke("changeDialog", 5);
                break;
            case 3:
                FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
                SingletonForScripts<TutorialManager>.Instance.Dialog.
                    transform.GetChild(0).localPosition = dialogPos;
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
                FindObjectOfType<QuestSystem>().TaskComplete(true);
                break;
        }
    }

}
