/*
 * Runs the washing machine stain task together with TouchListener. Start picks stainType 1 to 3,
 * which decides the correct bottle in TouchListener. Wash records that clothes are in, enables the
 * aa, bb and cc colliders and saves the player's pose. It then moves the player to finalposition
 * and points the camera at bottleCam, which unlocks bottle clicks. A correct bottle makes
 * TouchListener set hasMaterial and call ResetMom, which restores the pose and camera.
 * StartMachine then runs the cycle and completes the task three seconds later, or shows a hint
 * about what is missing.
 */
using UnityEngine;

public class StainTask : MonoBehaviour
{
    bool hasCloths;
    public bool hasMaterial;
    bool Washing;
    public int stainType;

    public GameObject aa, bb, cc, bottleCam;
    public Transform finalposition;
    Vector3 MomPos; Quaternion MomRot;
    public TouchListener touch;
    /// <summary>
    /// show allows one hint at a time; HideShow clears it.
    /// </summary>
    bool show;
    // Start is called before the first frame update
    void Start()
    {
        show = false;
        hasCloths = false;
        hasMaterial = false;
        Washing = false;
        // Integer Random.Range excludes the max, so the values are 1, 2 or 3, matching the three
        // cases in TouchListener.resetBottle.
        stainType = Random.Range(1, 4);
    }

    public void Wash()
    {
        hasCloths = true;
        if (!(hasMaterial) && !show)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "add appropriate Material inside Machine. ",3);
            show = true;
            Invoke("HideShow", 2);
        }
        aa.GetComponent<BoxCollider>().enabled = true;
        bb.GetComponent<BoxCollider>().enabled = true;
        cc.GetComponent<BoxCollider>().enabled = true;
        // ResetMom restores the pose saved by the latest Wash call, so Wash has to run before
        // ResetMom.
        MomPos = GameObject.FindGameObjectWithTag("Player").transform.position;
        MomRot= GameObject.FindGameObjectWithTag("Player").transform.rotation;
        GameObject.FindWithTag("Player").transform.position = finalposition.position;
        GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
        // Clearing this lets TouchListener.Update accept bottle clicks.
        touch.bottleSelected = false;
        Camera.main.GetComponent<SmoothFollow>().target = bottleCam.transform;
        // Zero height and distance put the camera on the bottleCam target itself.
        Camera.main.GetComponent<SmoothFollow>().height = 0;
        Camera.main.GetComponent<SmoothFollow>().distance = 0;
    }

    
    public void StartMachine()
    {
        // Washing stops a second start while the cycle's EndTask is still pending.
        if (!Washing)
        {
            if (hasCloths && hasMaterial)
            {
                if (UserPrefs.isSound)
                    this.GetComponent<AudioSource>().Play();
                GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");
                Washing = true;
                Invoke("EndTask", 3);
            }
            else
            {
                // A missing-clothes hint takes priority: with neither clothes nor material, only
                // that hint shows.
                if (!hasCloths)
                {
                    if (!show)
                    {
                        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "place Cloths in side Machine", 3);
                        show = true;
                        Invoke("HideShow", 3);
                    }
                }
                else if (!(hasMaterial) && !show)
                {
                    SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "add appropriate Material inside Machine. ", 3);
                    show = true;
                    Invoke("HideShow", 3);
                }
            }
        }
    }
    public void ResetMom()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        GameObject.FindWithTag("Player").transform.position= MomPos;
        GameObject.FindWithTag("Player").transform.rotation = MomRot;
        Camera.main.GetComponent<SmoothFollow>().target = GameObject.FindWithTag("Player").transform;
        Camera.main.GetComponent<SmoothFollow>().height = 2.8f;
        // These values give the normal follow-camera view of the player that Wash replaced.
        Camera.main.GetComponent<SmoothFollow>().distance = 1.2f;

    }

    void HideShow()
    {
        show = false;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Thank you for your help!", 3);
        // Each hint's timeout also enables this object's collider again.
        GetComponent<BoxCollider>().enabled = true;
    }
    void EndTask()
    {
        // ResetMom and EndTask each advance the objective once, so a full run moves it two steps.
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        GameObject.FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
