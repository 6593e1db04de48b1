/*
 * Runs the window-cleaning task and the car drive that follows it. BoilWater.OnDropped leads,
 * three seconds later, to StartMiniGame, which switches to the cleaning camera and UI and enables
 * the CleanerTool. CleanerTool's start event makes the selected tool icon follow the cursor. Its
 * completion event resets the tool, restores the normal view after two seconds and stores the
 * result in canOpenDoor. A failure also ends the task as lost. EnableCarDrive then either
 * completes the quest and drives the car toward carMove in Update, or shows a dialog and
 * re-enables the Door collider.
 */
using UnityEngine;
using System.Collections;

public class Level7Manager : MonoBehaviour
{
    public GameObject throwWaterGlow;
    public GameObject Door;
    public GameObject WindowCleanCamera;
    public GameObject CleanUI;
    GameObject DefaultUI;
    public CleanerTool paintingScript;
    public GameObject[] toolObjects;
    GameObject selectedTool;
    Vector3 startPosition;
    Camera MainCam;
    public Transform car, carMove, JugHandPos;
    bool driveCar;
    bool canOpenDoor;
    public GameObject EndDad;
    public Transform DropPosition;

    void Start()
    {
        MainCam = Camera.main;
        DisableGarageDoorOpener();

    }
    /// <summary>
    /// ResetTool returns the icon to startPosition, here anchored position 0,0.
    /// </summary>
    void OnEnable()
    {
        selectedTool = toolObjects[0];
        startPosition = Vector3.zero;
        CleanerTool.onStartCleaning += OnStartCleaning;
        CleanerTool.onTaskComplete += PaintingScript_onTaskComplete;
        BoilWater.OnDropped += StartWindowCleaning;
    }
    void OnDisable()
    {
        CleanerTool.onStartCleaning -= OnStartCleaning;
        CleanerTool.onTaskComplete -= PaintingScript_onTaskComplete;

        PaintingScript.onStartCleaning -= OnStartCleaning;
        PaintingScript.onTaskComplete -= PaintingScript_onTaskComplete;
        BoilWater.OnDropped -= StartWindowCleaning;
    }

    void DisableGarageDoorOpener()
    {
        GameObject.Find("DoorOpenerGarage").GetComponent<Collider>().enabled = false;
    }
    /// <summary>
    /// Cursor following is stopped before the icon is reset. The player is freed at once, even
    /// though the view is restored two seconds later.
    /// </summary>
    void PaintingScript_onTaskComplete(bool isComplete)
    {
        StopAllCoroutines();
        ResetTool();
        Invoke("OnWindowCleanDone", 2f);
        this.canOpenDoor = isComplete;
        if(isComplete == false)
        {
            Invoke("EndLost", 3f);
        }
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }

    [ContextMenu("Start Window task")]
    public void StartWindowCleaning()
    {
        Invoke("StartMiniGame", 3f);
    }

    void StartMiniGame()
    {
        GetComponent<LevelTargets>().DisableTarget();
        MainCam.enabled = false;
        paintingScript.enabled = true;
        // GameObject.Find cannot see inactive objects, so the gameplay UI is looked up while still
        // active. OnWindowCleanDone relies on this cached reference.
        DefaultUI = GameObject.Find("GamePlayUI");
        CleanUI.SetActive(true);
        DefaultUI.SetActive(false);
        WindowCleanCamera.SetActive(true);
    }
    [ContextMenu("end Window task")]
    void OnWindowCleanDone()
    {
        GetComponent<LevelTargets>().EnableTarget();
        MainCam.enabled = true;
        paintingScript.enabled = false;
        CleanUI.SetActive(false);
        DefaultUI.SetActive(true);
        WindowCleanCamera.SetActive(false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, true);
    }

    public void OnStartCleaning()
    {
        StartCoroutine("FollowCursor");
    }

    /// <summary>
    /// Index 0 selects the scraper; any other index selects the towel and must be valid for
    /// toolObjects.
    /// </summary>
    public void OnSelectToolDown(int index)
    {
        if (index == 0)
        {
            paintingScript.type = CleanerTool.ToolType.Scraper;
        }
        else
        {
            paintingScript.type = CleanerTool.ToolType.Towel;
        }
        selectedTool = toolObjects[index];
        StartCoroutine("FollowCursor");
    }
    /// <summary>
    /// While the left button is held, each frame starts a fresh copy of this coroutine, so the icon
    /// tracks the cursor's screen position. On release, the icon returns to its start position.
    /// With no selected tool it does nothing.
    /// </summary>
    IEnumerator FollowCursor()
    {
        if (selectedTool != null)
        {
            selectedTool.transform.position = Input.mousePosition;
            yield return null;
            if (Input.GetMouseButton(0))
            {
                StartCoroutine(FollowCursor());
            }
            else
            {
                ResetTool();
            }
        }
        yield return null;
    }

    void ResetTool()
    {
        selectedTool.GetComponent<RectTransform>().anchoredPosition = startPosition;
    }

    public void EnableCarDrive()
    {
        if (canOpenDoor)
        {
            // Clearing the flag makes a successful clean unlock the drive only once.
            canOpenDoor = false;
            EndDad.SetActive(true);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            FindObjectOfType<QuestSystem>().TaskComplete();
            GameObject.FindGameObjectWithTag("Player").SetActive(false);
            driveCar = true;
           
        }
        else
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Clean snow from screen first... ", 3f);
            Invoke("deleteDialog", 2f);
        }
    }
    void Update()
    {
        if(driveCar)
        {
            // Moves at most 0.1 units per frame, so speed depends on frame rate (6 units per
            // second at 60 fps) and the car stops exactly on carMove.
            car.position=Vector3.MoveTowards(car.position, carMove.position,0.1f);
        }
    }

    void EndLost()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(isComplete:false);
    }
    /// <summary>
    /// Hides the dialog and turns the Door collider back on.
    /// </summary>
    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Add water in pan. ", 3f);
        Door.GetComponent<Collider>().enabled = true;
    }
}
