/*
 * Runs the walk-to-car scene. When `DoorOpener` reports the "level5_DRIVEtObANK" door opening, the
 * player is placed by the car and their left hand is moved to the handle through `CharacterIK`.
 * When the door reports open, the IK is released. After 1 second the "DAD(Clone)" object sits in
 * the car, and 2 seconds later the camera moves to `cam_follow` and the quest task completes.
 * `Player` is found by tag at start, while `player` is a separate reference set in the scene and
 * activated only at the end.
 */
using UnityEngine;

public class trigger_drivescene_lvl5_1 : MonoBehaviour {


    public GameObject arrow;
    public GameObject player;
    public Transform cam_follow;

    public bool onceTRigger;

    public Transform nearCar_PosTransform;

    CharacterIK characterIK;

    GameObject Player;
    public Transform car_door;
    public Transform handle_pos;
    public float yRotation = 0.31f;

    private Animator player_animator;
    private bool ik_off;




    private void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so the static events never call a
        // disabled instance.
        DoorOpener.onDoorOpening += DoorOpener_onDoorOpening;
        DoorOpener.onDoorOpen += OnDoorOpened;
    }

    private void OnDisable()
    {
        DoorOpener.onDoorOpening -= DoorOpener_onDoorOpening;
        DoorOpener.onDoorOpen -= OnDoorOpened;
    }

    private void Awake()
    {
        if (GameObject.Find("DadCar"))
        {
            // Deactivated here in `Awake`; once inactive, `GameObject.Find` no longer finds it.
            GameObject.Find("DadCar").SetActive(false);
        }
        if (GameObject.Find("BonusCar"))
        {
            GameObject.Find("BonusCar").tag = "Untagged";
        }
       
    }
    // Use this for initialization
    void Start () {
        characterIK = FindObjectOfType<CharacterIK>();
        // Level 0 at start; `OnStartTask` switches it to 3 for the door-handle pose.
        characterIK.LevelNo = 0;
        Player = GameObject.FindGameObjectWithTag("Player");
        player_animator = Player.GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void DoorOpener_onDoorOpening(string taskName, DoorOpener doorOpener)
    {
        // Both door events are shared by every `DoorOpener`, so only this task name is handled
        // here.
        if (taskName == "level5_DRIVEtObANK")
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            Player.transform.position = nearCar_PosTransform.position;
            Player.transform.forward = nearCar_PosTransform.transform.forward;
            OnStartTask(doorOpener);
        }
    }

    public void OnStartTask(DoorOpener doorOpener)
    {
        // Disables the door's collider so the same door cannot be used again during the sequence.
        doorOpener.GetComponent<Collider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run, false);
        characterIK.LevelNo = 3;
        characterIK.Hand_Target_L = handle_pos;
        characterIK.isActiveIK =true;
        // Sets `isBusy` on the tagged player's `PlayerController` while the door sequence runs.
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;

    }


    void OnDoorOpened(bool isOpen, string taskName)
    {
        if (taskName == "level5_DRIVEtObANK")
        {
            characterIK.isActiveIK = false;
            Invoke("end", 1f);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
    

        // `onceTRigger` makes this happen only on the first entry of the object named
        // "DAD(Clone)".
        if (!onceTRigger && other.gameObject.name=="DAD(Clone)")
        {
            onceTRigger = true;
            arrow.SetActive(false);
            GameObject.Find("Jump Indicator").SetActive(false);
        }
    }





    void end()
    {
        Player.transform.position = nearCar_PosTransform.position;
        Player.transform.forward = nearCar_PosTransform.transform.forward;
        // Loads an animator controller from Resources and adds a `CUSTOMIK` component whose
        // `SitInCar` call receives `OnSitDone`.
        GameObject.Find("DAD(Clone)").GetComponent<Animator>().runtimeAnimatorController = Resources.Load("VDAD2/INTERACT_car") as RuntimeAnimatorController;
        GameObject.Find("DAD(Clone)").AddComponent<CUSTOMIK>().SitInCar(OnSitDone);
        // Finishing in 2 seconds does not wait for `OnSitDone`, which is empty.
        Invoke("next_scene", 2);
    }

    void OnSitDone()
    {
        
        
    }
  

    void next_scene()
    {
        // Disables whichever `CUSTOMIK` is found first, which is expected to be the one added in
        // `end`.
        FindObjectOfType<CUSTOMIK>().enabled = false;
        // Places the seated figure at a fixed local position and hides its first child.
        GameObject.Find("DAD(Clone)").transform.localPosition = new Vector3(0f, 0.056f, -0.268f);
        GameObject.Find("DAD(Clone)").transform.GetChild(0).gameObject.SetActive(false);
        player.SetActive(true);
        car_door.gameObject.SetActive(false);
        FindObjectOfType<SmoothFollow>().target = cam_follow;
        Debug.Log("fine");
        FindObjectOfType<QuestSystem>().TaskComplete(true);

    }


  





}
