/*
 * Runs the level's cupboard task and keeps one scene-wide reference to itself in Instance. It
 * listens to DoorOpener's static events. When a door reports it is opening with task name
 * "CupboardDRoom", it advances the objective, snaps the player to the cupboard pose, spawns the
 * cloth-selection UI and calls OnStartTask. OnStartTask locks the player into the task, parks the
 * following child NPC and, three seconds later, swaps the main camera for the cupboard view.
 * OnEndTask undoes that swap and reports the task complete, so it must run only after SetCam has
 * stored the camera.
 */
using UnityEngine;

public class Level1Manager : MonoBehaviour
{
    //Level 1 Reference for Task 1.....
    public NPCFollow npcFollow;//for which Child is following.
    public GameObject cupboard;
    private Camera mainCamera;
    public Transform ChildFinalPosition;
    public Transform Cupboard_PosTransform;
    private GameObject Player;
    Animator player_animator;
    CharacterIK characterIK;

    public Material boyMaterial;
    public Texture boyInitialTexture;

    private static Level1Manager instance;
    /// <summary>
    /// Returns the instance that Awake registered. If none exists yet, it creates a new GameObject
    /// named "CharacterTaskManager" with this component, and Unity runs the new component's Awake
    /// during AddComponent.
    /// </summary>
    public static Level1Manager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject s = new GameObject();
                s.name = "CharacterTaskManager";
                instance = s.AddComponent<Level1Manager>();
                return instance;
            }
            else
            {
                return instance;
            }
        }
    }
    /// <summary>
    /// The handlers are added here and removed in OnDisable, so the static DoorOpener events call
    /// this manager only while it is enabled.
    /// </summary>
    void OnEnable()
    {
        DoorOpener.onDoorOpening += DoorOpener_onDoorOpening;
        DoorOpener.onDoorOpen += OnDoorOpened;
    }

    void EnableTarget()
    {
        LevelTargets.Instance.EnableTarget();
    }

    void OnDisable()
    {
        DoorOpener.onDoorOpening -= DoorOpener_onDoorOpening;
        DoorOpener.onDoorOpen -= OnDoorOpened;
    }

    /// <summary>
    /// The Player and player_animator fields cached here are later used by the door handler and
    /// ShowLevelTaskDetail.
    /// </summary>
    void Start()
    {
        characterIK = FindObjectOfType<CharacterIK>();
        characterIK.LevelNo = 0;
        Player = GameObject.FindGameObjectWithTag("Player");
        player_animator = Player.GetComponent<Animator>();
    }



    /// <summary>
    /// Only the "CupboardDRoom" task reacts; other task names are ignored. Setting forward turns
    /// the player to face the same way as the cupboard marker. OnStartTask runs after the UI is
    /// spawned.
    /// </summary>
    void DoorOpener_onDoorOpening(string taskName, DoorOpener doorOpener)
    {
        if (taskName == "CupboardDRoom")
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            Player.transform.position = Cupboard_PosTransform.position;
            Player.transform.forward = Cupboard_PosTransform.transform.forward;
            Instantiate(Resources.Load<GameObject>("ui_winterStory/SelectCloth"));
            OnStartTask(doorOpener);
        }
    }

    /// <summary>
    /// Also stops QuestSystem from showing its task when the level starts. It puts the boy
    /// material's initial texture back, so each load starts from the same look.
    /// </summary>
    void Awake()
    {
        instance = this;
        FindObjectOfType<QuestSystem>().showTaskOnStart = false;
        boyMaterial.mainTexture = boyInitialTexture;
    }

    #region TASKS_FUNCTIONS
    //---------------------------------------------------------------------------------//
    public void OnStartTask(DoorOpener doorOpener)
    {
        // Turning off the door's collider stops the same door from starting the task a second time
        // while it is running.
        doorOpener.GetComponent<Collider>().enabled = false;

        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run, false);

        // SetCam is called by name after 3 seconds, so renaming that method would silently stop
        // the camera swap.
        Invoke("SetCam", 3.0f);

        // The right-hand IK target is the first child of the door's targetMesh. OnDoorOpened
        // switches IK off again.
        characterIK.Hand_Target_R = doorOpener.targetMesh.GetChild(0);
        characterIK.isActiveIK = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        // The NPC stops following and its agent is disabled before it is placed, so the agent no
        // longer moves it away from ChildFinalPosition.
        npcFollow.startWalking = false;
        npcFollow.npcAgent.enabled = false;
        npcFollow.transform.position = ChildFinalPosition.position;
        npcFollow.transform.rotation = ChildFinalPosition.rotation;
    }

    /// <summary>
    /// Every door-open event turns the hand IK off, whatever the arguments.
    /// </summary>
    void OnDoorOpened(bool isOpen, string taskName)
    {
        characterIK.isActiveIK = false;
    }
    /// <summary>
    /// Camera.main only returns an enabled camera, so the reference is stored before disabling it.
    /// OnEndTask turns it back on through this stored field.
    /// </summary>
    public void SetCam()
    {
        mainCamera = Camera.main;
        mainCamera.enabled = false;
        cupboard.SetActive(true);
    }
    public void OnEndTask()
    {
        cupboard.SetActive(false);
        mainCamera.enabled = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(isComplete: true);
    }

    /// <summary>
    /// Subtracts 125 degrees from the player's Y angle, for example 200 becomes 75. It then frees
    /// the player, points the follow camera at PlayerController's CamFollow and shows the task
    /// targets.
    /// </summary>
    public void ShowLevelTaskDetail()
    {
        Vector3 localAngle = Player.transform.localEulerAngles;
        localAngle.y -= 125;
        Player.transform.localEulerAngles = localAngle;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        SmoothFollow SF = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>();
        SF.target = FindObjectOfType<PlayerController>().CamFollow;
        FindObjectOfType<QuestSystem>().SowTaskTargets();
    }
    //---------------------------------------------------------------------------------//
    #endregion
}
