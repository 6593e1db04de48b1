/*
 * Runs a level as an ordered series of tasks. Awake hides the menu bar and gathers camera points
 * from each task prefab, then a tenth of a second later spawns the first task and the player.
 * TaskComplete advances the shared taskNumber, and the CheckMissionComplete overloads then
 * schedule the next task, show the fail screen, or end the level once taskNumber equals the task
 * count. Showing a task types out its description and runs a coroutine that moves the preview
 * camera through the task's camera points, then restores the menu bar and enables level targets.
 * Many steps run after Invoke delays of a few seconds, so the menu, the camera and the end screens
 * depend on those timings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class QuestSystem : SingletonForScripts<QuestSystem>
{
    /// <summary>
    /// When true, OnStart plays the task intro after the task is spawned. ShowNextTask passes the
    /// negation of this flag to ShowMission, so the intro is played by only one of the two paths.
    /// </summary>
    public bool showTaskOnStart = true;
    /// <summary>
    /// Seconds the preview camera holds at each camera point. showCam raises it to 7 under one
    /// level condition, and it stays 7 for later tasks.
    /// </summary>
    public float camViewTime = 2f;
    public delegate void InitializeDone();
    /// <summary>
    /// Raised by ShowMission after every task spawn, not only the first one.
    /// </summary>
    public static event InitializeDone onInitializeDone;

    public GameObject TextForGarbage;
    public GameObject currentTask;
    public GameObject MissionDiscription;
    public Camera CamShow;
    public bool ShowTaskFailPanel;
    /// <summary>
    /// Set by CheckMissionComplete(bool) to the inverse of the reported result.
    /// </summary>
    public bool isTaskFail;
    GameObject player;
    /// <summary>
    /// Guards the level-end branch so the completion or failure sequence runs only once.
    /// </summary>
    public bool isMissionCompleted;
    GameObject MissionDisc;

    void Awake()
    {
        SingletonForScripts<AdsManager>.Instance.RequestForAd();

        // Restores normal time flow, because timeScale keeps its value across scene loads.
        Time.timeScale = 1f;
        taskNumber = 0;
        // Requires a scene object named Camshow that has a Camera component. Otherwise Find
        // returns null and this line throws.
        CamShow = GameObject.Find("Camshow").GetComponent<Camera>();
        CamShow.enabled = false;

        // The menu bar stays hidden and blocks no input during the intro. showCam or ActiveUI
        // turns it back on.
        if (GameObject.FindWithTag("MenuBar"))
        {
            CanvasGroup canvasGroup = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }

        // Must run before the first ShowMission, because showCam and the completion checks read
        // the CamPosition and finalCam values filled in here.
        FillAlldata();

        // Invoke calls the method by name after 0.1 s. ShowMission(false) leaves the intro to
        // OnStart.
        Invoke("InitializeMissions", 0.1f);
        // The level is logged one-based, so selectedLevel 0 logs LevelStart:1.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelStart:" + (Constants.selectedLevel + 1));
    }

    void InitializeMissions()
    {
        ShowMission(false);
    }

    void OnStart()
    {
        // The player is looked up by tag each time a task is shown. For the first task,
        // ShowMission creates it just before this call.
        player = GameObject.FindWithTag("Player");
        if (showTaskOnStart)
        {
            Debug.Log("player setting :" + GameObject.FindWithTag("Player").gameObject.transform.position);

            // For selectedLevel 7, the third task (taskNumber 2) moves the player to a fixed pose
            // before the intro plays.
            if ((Constants.selectedLevel == 7) && (taskNumber == 2))
            {
                Debug.Log("It means its Water to plants Activity");
                player.transform.localPosition = new Vector3(173.2742f, 0.5780991f, 94.11303f);
                player.transform.localEulerAngles = new Vector3(0, 84, 0);
            }
            SowTaskTargets();

        }
    }

    /// <summary>
    /// Indexed by Constants.newLevelOrder. selectedLevel is used only for the per-level special
    /// cases, analytics and saving.
    /// </summary>
    public Mission[] AllLevels;

    /// <summary>
    /// Index into the current mission's LevelTask. TaskComplete increments it before the completion
    /// check runs, so at that point taskNumber - 1 is the task just finished.
    /// </summary>
    int taskNumber;
    public void ShowMission(bool callTask = true)
    {
        Debug.Log("Selected" + Constants.selectedLevel + " Task No " + taskNumber);

        // This object is hidden again by MissionCompleteDisplay.
        if (Constants.selectedLevel == 12 && taskNumber == 1)
        {
            TextForGarbage.SetActive(true);
        }
        // Destroys the previous task instance and schedules the menu to reappear before the next
        // task is spawned.
        ResetAll();
        if (callTask)
        { SowTaskTargets(); }
        // Callers keep taskNumber below the task count here, because finishing the last task takes
        // the level-end branch instead of coming back here.
        currentTask = Instantiate(AllLevels[Constants.newLevelOrder].LevelTask[taskNumber].TaskPrefab);
        currentTask.transform.rotation = Quaternion.identity;
        // The player is created only for the first task, and later tasks reuse it.
        if (taskNumber == 0)
            initPlayerForLevel(AllLevels[Constants.newLevelOrder]);
        if (onInitializeDone != null)
            onInitializeDone();
        OnStart();
    }

    /// <summary>
    /// Saves a character choice under PlayerPrefs key PlayerChar (2 for Dad or Mom, 0 for Boy or
    /// Girl). It then spawns the first player prefab, places it at
    /// playerPositions[startPositionIndex] and publishes it as References.player.
    /// </summary>
    public void initPlayerForLevel(Mission mission)
    {
        Debug.Log("InitPlayerForLevel");
        GameObject ThePlayer = null;
        switch (mission.current_player)
        {
            case PlayerTypes.Dad:
                PlayerPrefs.SetInt("PlayerChar", 2);
                PlayerPrefs.Save();
                ThePlayer = Instantiate(SingletonForScripts<References>.Instance.players[0]);
                break;
            case PlayerTypes.Mom:
                PlayerPrefs.SetInt("PlayerChar", 2);
                PlayerPrefs.Save();
                ThePlayer = Instantiate(SingletonForScripts<References>.Instance.players[0]);
                break;
            case PlayerTypes.Boy:
                PlayerPrefs.SetInt("PlayerChar", 0);
                PlayerPrefs.Save();
                ThePlayer = Instantiate(SingletonForScripts<References>.Instance.players[0]);
                break;
            case PlayerTypes.Girl:
                PlayerPrefs.SetInt("PlayerChar", 0);
                PlayerPrefs.Save();
                ThePlayer = Instantiate(SingletonForScripts<References>.Instance.players[0]);
                break;
            // An unlisted enum value is reset to Dad and the method runs again, which then takes
            // the Dad case.
            default:
                mission.current_player = PlayerTypes.Dad;
                initPlayerForLevel(mission);
                break;
        }

        if (ThePlayer)
        {
            Debug.Log("Index For Starting Position" + mission.startPositionIndex);
            // startPositionIndex must be a valid index into playerPositions.
            ThePlayer.transform.CopyTransform(SingletonForScripts<References>.Instance.playerPositions[mission.startPositionIndex]);
            SingletonForScripts<References>.Instance.player = ThePlayer;

        }
        else
        {
            Debug.LogError("Player Not Found");
        }

    }

    /// <summary>
    /// The typed description is skipped when selectedLevel is 2 or a GirlRainAI exists in the
    /// scene. The camera tour always runs.
    /// </summary>
    public void SowTaskTargets()
    {
        if(Constants.selectedLevel != 2 && !FindObjectOfType<GirlRainAI>())
        {
            MissionDisc = Instantiate(MissionDiscription, Vector3.zero, Quaternion.identity);
            StartCoroutine(MissionDisc.GetComponent<MissionTypeWriterController>().TypeWriter(AllLevels[Constants.newLevelOrder].LevelTask[taskNumber].TaskText));
        }
       
        StartCoroutine(showCam());
    }

    /// <summary>
    /// Lerp with factor 1 returns its target, so the camera jumps straight to each point. For
    /// example, three points with camViewTime 2 give 6 s plus the final 2 s, so the menu and
    /// targets return after 8 s.
    /// </summary>
    IEnumerator showCam()
    {
        CamShow.enabled = true;

        if ((Constants.selectedLevel == 2)&&(FindObjectOfType<GirlRainAI>()))
        {
            camViewTime = 7;
        }
        foreach (Transform t in AllLevels[Constants.newLevelOrder].LevelTask[taskNumber].CamPosition)
        {
            CamShow.transform.position = Vector3.Lerp(CamShow.transform.localPosition, t.localPosition, 1);
            CamShow.transform.localEulerAngles = Vector3.Lerp(CamShow.transform.localEulerAngles, t.localEulerAngles, 1);
            yield return new WaitForSeconds(camViewTime);
        }

        yield return new WaitForSeconds(2f);
        if (GameObject.FindWithTag("MenuBar"))
        {
            CanvasGroup canvasGroup = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
            canvasGroup.alpha = 1;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }

        CamShow.enabled = false;
        // Level targets are enabled only if a LevelTargets instance exists.
        if (LevelTargets.Instance)
        {
            LevelTargets.Instance.EnableTarget();
        }
    }

    void CheckMissionComplete()
    {
        // For a mission with 3 tasks, the third TaskComplete makes taskNumber 3, which equals
        // NumberOfTask and ends the level.
        if (AllLevels[Constants.newLevelOrder].NumberOfTask == taskNumber && isMissionCompleted == false)
        {
            if (GameObject.FindWithTag("MenuBar"))
            {
                CanvasGroup canvasGroup = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
                canvasGroup.alpha = 0;
                canvasGroup.interactable = false;
                canvasGroup.blocksRaycasts = false;
            }
            if (AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam != null)
            {
                CamShow.enabled = true;
                CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.position;
                CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.localEulerAngles;
            }
            // Stops the walk animation and marks the player busy so it stays still during the end
            // sequence.
            player.GetComponent<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0);
            player.GetComponent<PlayerController>().isBusy = true;
            isMissionCompleted = true;
            // The next level is saved at once, while the completion screen appears 4 s later.
            Invoke("MissionCompleteDisplay", 4f);
            SingeltonBase<GameManager>.Instance.SaveNextLevel(Constants.selectedLevel);
            FindObjectOfType<PlayerParticleSystem>().ShowHide("levelcomplete", true);
            SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelComplete:" + (Constants.selectedLevel + 1));
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELCOMPLETIONSOUND);
        }
        else
        {
            if (AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam != null)
            {
                CamShow.enabled = true;
                CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.position;
                CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.localEulerAngles;
                if (GameObject.FindWithTag("MenuBar"))
                {
                    CanvasGroup canvasGroup = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
                    canvasGroup.alpha = 0;
                    canvasGroup.interactable = false;
                    canvasGroup.blocksRaycasts = false;
                }
            }
            // The next task is spawned after 3 s, leaving the final camera shot on screen.
            Invoke("ShowNextTask", 3f);
        }
    }


    // --------------- For Task Fail and Pass-----
    void CheckMissionComplete(bool complete)
    {
        // From here, a failed last task still ends the level, but it shows the fail screen and
        // does not save progress.
        isTaskFail = !complete;
        if (AllLevels[Constants.newLevelOrder].NumberOfTask == taskNumber && isMissionCompleted == false)
        {
            Transform t = transform.Find(string.Empty);

            if (GameObject.FindWithTag("MenuBar"))
            {
                Debug.Log("1");
                CanvasGroup canvasGroup = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
                canvasGroup.alpha = 0;
                canvasGroup.interactable = false;
                canvasGroup.blocksRaycasts = false;
            }
            if (AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam != null)
            {
                CamShow.enabled = true;
                CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.position;
                CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.localEulerAngles;
            }
            // The player is checked for null here before its components are used.
            if (player)
            {
                player.GetComponent<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0);
                player.GetComponent<PlayerController>().isBusy = true;
            }
            isMissionCompleted = true;
            if (complete)
            {
                Debug.Log("3 ");
                Invoke("MissionCompleteDisplay", 4f);
                SingeltonBase<GameManager>.Instance.SaveNextLevel(Constants.selectedLevel);
                if(FindObjectOfType<PlayerParticleSystem>())
                FindObjectOfType<PlayerParticleSystem>().ShowHide("levelcomplete", true);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelComplete:" + (Constants.selectedLevel + 1));
                // Stops the SoundManager's current clip so the jingle plays alone.
                SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().Stop();
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELCOMPLETIONSOUND);
            }
            else
            {
                Invoke("MissionFailedDisplay", 4);
                SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().Stop();
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELFAIL);
            }
        }
        else
        {
            Debug.Log("Level Complete else ");
            // A failed task that is not the last one shows the fail screen and steps taskNumber
            // back to the failed task. For example, failing task 1 makes taskNumber 2, which then
            // returns to 1, so RestartCurrentTask respawns task 1.
            if (complete == false)
            {
                Debug.Log("Next Activity");
                Invoke("MissionFailedDisplay", 4);
                CamShow.enabled = true;
                CamShow.transform.position =  AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.position;
                CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.localEulerAngles;
                SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().Stop();
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELFAIL);
                taskNumber--;
            }
            else
            {
                if (AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam != null)
                {
                    Debug.Log("Next Activity2");

                    CamShow.enabled = true;
                    CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.position;
                    CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.localEulerAngles;
                    if (GameObject.FindWithTag("MenuBar"))
                    {
                        CanvasGroup canvasGroup = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
                        canvasGroup.alpha = 0;
                        canvasGroup.interactable = false;
                        canvasGroup.blocksRaycasts = false;
                    }
                }
                Invoke("ShowNextTask", 3f);
            }


        }
    }

    /// <summary>
    /// ContextMenu lets this run from the inspector. It respawns the task at taskNumber without the
    /// intro and without ResetAll's menu timing.
    /// </summary>
    [ContextMenu("Restart Current")]
    public void RestartCurrentTask()
    {
        CamShow.enabled = false;
        if (currentTask)
            Destroy(currentTask);
        currentTask = Instantiate(AllLevels[Constants.newLevelOrder].LevelTask[taskNumber].TaskPrefab);
    }

    void ShowNextTask()
    {
        // For selectedLevel 9, the intro is left to OnStart's showTaskOnStart check.
        if (Constants.selectedLevel == 9)
        {
            ShowMission(false);
        }
        else
        {
            ShowMission(!showTaskOnStart);
        }
        // Lets the player's InteractionManager clean up objects left over from the previous task.
        if (player.GetComponent<InteractionManager>())
        {

            player.GetComponent<InteractionManager>().DestroyOnNewTask();
        }
    }
    void MissionCompleteDisplay()
    {
        // Hides the text shown by ShowMission for selectedLevel 12, then hands the end screen to
        // GameManager.
        if (TextForGarbage.activeInHierarchy)
        {
            TextForGarbage.SetActive(false);
        }
        SingeltonBase<GameManager>.Instance.LevelComplete();
    }


    void MissionFailedDisplay()
    {
        SingeltonBase<GameManager>.Instance.LevelFail();

    }
    /// <summary>
    /// Treats the task as passed. Use the bool overload to report a failure.
    /// </summary>
    public void TaskComplete()
    {
        taskNumber++;
        CheckMissionComplete(true);

    }
       
    public void TaskComplete(bool isComplete)
    {
        taskNumber++;
        CheckMissionComplete(isComplete);
    }

    /// <summary>
    /// Acts only when a task instance exists, so the first ShowMission changes nothing here. At
    /// this point taskNumber is already the new task's index: the menu comes back after 6.5 s for
    /// level 0 task 1 and for level 1 after task 0, and after 3 s otherwise.
    /// </summary>
    void ResetAll()
    {
        if (currentTask)
        {
            Destroy(currentTask.gameObject);
            CamShow.enabled = false;

            if (GameObject.FindWithTag("MenuBar"))
            {
                if ((Constants.selectedLevel == 0) && (taskNumber == 1))
                {
                    Invoke("ActiveUI", 6.5f);
                }
                else if (Constants.selectedLevel == 1 && taskNumber>0)
                {
                    Invoke("ActiveUI", 6.5f);
                }
                else
                {
                    Invoke("ActiveUI", 3f);
                }

            }

        }

    }
    /// <summary>
    /// Runs from Invoke only after ResetAll has found the MenuBar object.
    /// </summary>
    void ActiveUI()
    {
        CanvasGroup canvasGroup = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// Rebuilds each task's CamPosition from the prefab's direct children named CamPosition1,
    /// CamPosition2 and CamPosition3, in that order. finalCam falls back to CamPosition1, so every
    /// prefab needs at least one of those two children, or this throws.
    /// </summary>
    void FillAlldata()
    {
        foreach (Task t in AllLevels[Constants.newLevelOrder].LevelTask)
        {
            t.CamPosition.Clear();
            if (t.TaskPrefab.transform.Find("CamPosition1"))
            {
                t.CamPosition.Add(t.TaskPrefab.transform.Find("CamPosition1").transform);
            }
            if (t.TaskPrefab.transform.Find("CamPosition2"))
            {
                t.CamPosition.Add(t.TaskPrefab.transform.Find("CamPosition2").transform);
            }
            if (t.TaskPrefab.transform.Find("CamPosition3"))
            {
                t.CamPosition.Add(t.TaskPrefab.transform.Find("CamPosition3").transform);
            }
            if (t.TaskPrefab.transform.Find("finalCam"))
                t.finalCam = t.TaskPrefab.transform.Find("finalCam").transform;
            else
                t.finalCam = t.TaskPrefab.transform.Find("CamPosition1").transform;
        }
    }

    /// <summary>
    /// Serializable, so each entry of AllLevels can be edited in the inspector.
    /// </summary>
    [Serializable]
    public class Mission
    {
        public PlayerTypes current_player = PlayerTypes.Boy;
        public int startPositionIndex;
        public Task[] LevelTask;
        /// <summary>
        /// Returns 0 for a null or empty LevelTask array, and its length otherwise.
        /// </summary>
        public int NumberOfTask
        {
            get
            {
                if (LevelTask == null || LevelTask.Length == 0)
                {
                    return 0;
                }
                else
                    return LevelTask.Length;
            }
        }

    }
    /// <summary>
    /// The spawned prefab, its intro text, and the camera points that FillAlldata fills from the
    /// prefab's children.
    /// </summary>
    [Serializable]
    public class Task
    {
        public GameObject TaskPrefab;
        public string TaskText;
        public List<Transform> CamPosition;
        public Transform finalCam;

    }
}
