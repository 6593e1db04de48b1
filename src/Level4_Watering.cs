/*
 * Runs the watering cutscene: the dad walks a list of points with a NavMeshAgent and waters at
 * each, then the player is returned to init and the quest task completes. WateringCan starts the
 * walk to points[0]. DadReached stops him, turns his hand IK on and plays the leak sound.
 * WateringDone turns IK and looped sound off before moving on or scheduling EndTask. The won flag
 * limits EndTask to a single run.
 */
using UnityEngine;
using UnityEngine.AI;

public class Level4_Watering : MonoBehaviour
{
    public Transform init;
    public GameObject area, arrow, waterCam,dad;
    int currentPoint = 0;
    public Transform[] points;
    public Material joggingTexure;
    bool won;
    private void Awake()
    {
        // Level 10 leaves the dad unchanged. Level 6 swaps the material of his "man" child, but
        // only when that child and its Renderer exist.
        if (Constants.selectedLevel == 10)
        {

        }
        else if (Constants.selectedLevel == 6)
        {
            if (dad && dad.transform.Find("man") && dad.transform.Find("man").GetComponent<Renderer>())
            {
                dad.transform.Find("man").GetComponent<Renderer>().material = joggingTexure;
            }
        }
        Invoke("SetTag", 5f);
    }
    private void Start()
    {
        if (GameObject.Find("DirectionalCricle"))
        {
            // If the directional arrow object exists, it is aimed at the watering camera object.
            GameObject.Find("DirectionalCricle").gameObject.GetComponent<DirectionalArrowController>().
       AssignTarget(waterCam.transform);
        }
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
        FindObjectOfType<SmoothFollow>().target = GameObject.Find("CameraFollow").transform;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, true);
        dad.GetComponent<CharacterIK>().LevelNo = 3;
    }
    void SetTag()
    {
        area.tag = "dropPlace";
    }
    public void WateringCan()
    {
        
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
        GetComponent<LevelTargets>().DisableTarget();
        waterCam.SetActive(true);
        arrow.SetActive(false);
        GameObject.FindWithTag("Player").
            GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").
            GetComponent<Animator>().SetFloat("motion", 0);
        GameObject.FindWithTag("Player").
            transform.position = Vector3.zero;
        GameObject.FindWithTag("Player").
            transform.localEulerAngles = Vector3.zero;
        dad.SetActive(true);
        dad.GetComponent<Animator>().
            SetBool("Walk", true);

        dad.GetComponent<NavMeshAgent>().SetDestination(points[currentPoint].position);
    }
    public void WateringDone()
    {
        dad.GetComponent<CharacterIK>().
           isActiveIK = false;
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        currentPoint++;
        // A null slot in points also ends the route early. With four points where index 2 is
        // empty, the dad waters at 0 and 1, and then EndTask is scheduled.
        if (currentPoint < points.Length && points[currentPoint])
        {
            dad.GetComponent<NavMeshAgent>().Resume();
            dad.GetComponent<Animator>().
                SetBool("Walk", true);
            dad.GetComponent<NavMeshAgent>().SetDestination(points[currentPoint].position);
        }
        else
        {
            Invoke("EndTask", 2);
        }

    }
    public void DadReached()
    {
        dad.GetComponent<CharacterIK>().
            isActiveIK = true;
        dad.GetComponent<NavMeshAgent>().Stop();
        dad.GetComponent<Animator>().
            SetBool("Walk", false);
        dad.GetComponent<Animator>().SetTrigger("Water");
        // WateringDone calls StopLoopedSound before the next leg.
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.WATERLEAK);

    }


    void EndTask()
    {
        if (!won)
        {
            GetComponent<LevelTargets>().EnableTarget();
            SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
            won = true;
            waterCam.SetActive(false);
            dad.SetActive(false);
            GameObject.FindWithTag("Player").transform.CopyTransform(init);
            FindObjectOfType<QuestSystem>().
            TaskComplete(true);
            GameObject.FindWithTag("Player").
            GetComponent<PlayerController>().isBusy = false;
            // These UserPrefs values change once per win: isDug is set and watered grows by one on
            // each completed run.
            UserPrefs.isDug = true;
            UserPrefs.watered += 1;
        }
    }
}
