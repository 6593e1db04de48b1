/*
 * Runs a parking level in which the player, on arrival, solves a car puzzle and then drives home.
 * OnPlayerReached freezes the player, and 2 seconds later initPuzzle shows the difficult or easy
 * puzzle chosen by the parity of UserPrefs.restartedCarPuzzle. PuzzleCompleted uses the same
 * parity to stop the matching particles. It then clears the blocking cars and hands control to
 * carControls with the car camera and car UI. EndTask stops the car, and End reports the task won
 * 4 seconds later.
 */
using UnityEngine;

public class Level16_Parking : MonoBehaviour
{
    public GameObject[] blockingCars;
    public GameObject puzzleDifficult, puzzleEasy;
    public ParticleSystem difficult;
    public ParticleSystem easy;

    public Transform carCam;
    public TSSimpleCar carControls;
    //tuts

    public GameObject DiffSwipeTutHorizontal,
        DiffSwipeTutVertical,
        EasySwipeTutHorizontal,
        EasySwipeTutVertical;



    public GameObject reachHome;
    public GameObject dadInCar;
    public GameObject returnHomeText;
    [HideInInspector] public bool horizontalTut;
    bool once;
    // Use this for initialization
    void Start()
    {
        GameObject.Find("DadCar").SetActive(false);
    }

    public void OnPlayerReached()
    {
        FindObjectOfType<PlayerController>().isBusy = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
        Invoke("initPuzzle", 2);
    }

    void initPuzzle()
    {
        GetComponent<LevelTargets>().DisableTarget();

        // Even counts give the difficult puzzle and odd counts the easy one, e.g. 0 or 2 pick
        // puzzleDifficult and 1 or 3 pick puzzleEasy. PuzzleCompleted must make the same choice.
        if ((UserPrefs.restartedCarPuzzle % 2) == 0)
        {
            puzzleDifficult.SetActive(true);
        }
        else
        {
            puzzleEasy.SetActive(true);
        }
    }

    public void PuzzleCompleted()
    {
        if ((UserPrefs.restartedCarPuzzle % 2) == 0)
        {
            difficult.Stop();
        }
        else
        {
                easy.Stop();
        }
        // The map is pointed at the car before driving starts.
        MapCanvasController.Instance.Initialize(carControls.transform);
        puzzleDifficult.SetActive(false);
        puzzleEasy.SetActive(false);

        // The player is parked at the world origin while the car is driven.
        GameObject.FindWithTag("Player").transform.position = Vector3.zero;
        GameObject.FindWithTag("Player").transform.localEulerAngles = Vector3.zero;

        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
        SingletonForScripts<References>.Instance.CarUI.SetActive(true);

        foreach (GameObject item in blockingCars)
        {
            item.SetActive(false);
        }

        FindObjectOfType<SmoothFollow>().target = carCam;
        carControls.enabled = true;

        reachHome.SetActive(true);
        dadInCar.SetActive(true);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        returnHomeText.SetActive(true);
    }

    public void EndTask()
    {
        // A kinematic rigidbody is no longer moved by physics, so the car stays where it stopped
        // once control is taken away.
        carControls.GetComponent<Rigidbody>().isKinematic = true;
        carControls.enabled = false;
        SingletonForScripts<References>.Instance.CarUI.SetActive(false);
        Invoke("End", 4);
    }

    void End()
    {
        // Each EndTask call schedules its own End. The once flag makes the HUD, target and task
        // completion happen a single time.
        if (!once)
        {
            once = true;
            SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
            GetComponent<LevelTargets>().EnableTarget();

            FindObjectOfType<QuestSystem>().TaskComplete(true);
        }
    }

}
