/*
 * Runs a scripted bus-stop scene in which an NPC either walks out of the bus or walks to it and
 * boards. Start sets up the camera, an optional bus, and a car-drive UI held in a static field.
 * ReachedAtBusStop stages the scene. While the component is enabled it listens to
 * BusController.atStopPoint, which starts the NPC walking along its MoveAtPath. MoveAtPath calls
 * NPCReachAtTarget when the walk ends, and that method ends the task through QuestSystem after a
 * timed delay.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class Level18Manager : MonoBehaviour {

	public Transform camFollow;
	public LookatTarget lookatCam;

	public int startDriveDirection=1;
	public GameObject NpcMom;
	public GameObject bus;
	public bool isMomInBus;
	public bool enableBusAtStart;
	GameObject MainPlayer;
	public Transform HidePosition;

	public bool CompleteLevelonStart;

    public bool showCarUI = false;
    public GameObject CarUI_Prefab;
    public bool hideCarUI = false;
    /// <summary>
    /// Static, so a UI instantiated in one scene is reused by later managers until Unity destroys
    /// it; a destroyed object compares equal to null, which triggers a new Instantiate.
    /// </summary>
    static GameObject CarUI;
    public bool showDialog = false;

    /// <summary>
    /// Saved before the officer's line shifts the dialog child, so that HideDialog can put it back.
    /// </summary>
    Vector3 dialogStartPosition;

	void Start(){

        // This path ends the task after 4 seconds and skips all other setup, including the flag on
        // QuestSystem at the end of Start.
        if (CompleteLevelonStart)
        {
            Invoke("TaskComplete", 4f);
            return;
        }

		if (camFollow) {
			FindObjectOfType<SmoothFollow> ().target = camFollow;
		}

		if (enableBusAtStart) {
			ReachedAtBusStop();
		}

		if (showCarUI) {
            if (CarUI == null)
            {
                // ToggleDrive is called while the UI is still inactive, and ActiveUI shows it 4
                // seconds later.
                CarUI = Instantiate(CarUI_Prefab);
            }
            CarUI.SetActive(false);
            Invoke("ActiveUI", 4f);
            CarUI.GetComponent<CarDriveUI>().ToggleDrive(startDriveDirection);
           
		}	

		// This also hides a UI left over from an earlier scene when showCarUI is false.
		if (hideCarUI && CarUI) {
            CarUI.SetActive(false);
		}
        FindObjectOfType<QuestSystem>().ShowTaskFailPanel = true;
    }

	void ActiveUI(){
		GameObject jumpIndicator = GameObject.Find ("Jump Indicator");
		if (jumpIndicator)
			jumpIndicator.SetActive (false);
			// This call is not part of the if above, so the UI is shown whether or not a jump
			// indicator exists.
			CarUI.SetActive (true);
	}

	void OnEnable(){
		BusController.atStopPoint += BusController_atStopPoint;
	}

	void OnDisable(){
		BusController.atStopPoint -= BusController_atStopPoint;
	}

	public void TaskComplete(){

        if (CarUI)
			CarUI.SetActive (false);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
	}

    public void TaskFail()
    {
        if (CarUI)
            CarUI.SetActive(false);
        FindObjectOfType<QuestSystem>().TaskComplete(false);
    }

	public void ReachedAtBusStop(){

		// The MenuManager is stored on CarDriveUI before it is deactivated, because
		// FindObjectOfType does not return inactive objects.
		if (GameObject.FindWithTag ("MenuBar")) {
			_Debug.LogError ("Hide Ui .... ");
			MenuManager menuManager = FindObjectOfType<MenuManager> ();
			CarDriveUI.menuManager = menuManager;
			menuManager.gameObject.SetActive (false);
		}

		bus.SetActive(true);
		// When the NPC starts outside the bus, the look-at camera is activated now so it can
		// follow her walk toward the bus.
		if (!isMomInBus) {
			lookatCam.gameObject.SetActive (true);
		}

		if (FindObjectOfType<CharacterIK> ()) {
			MainPlayer = FindObjectOfType<CharacterIK> ().gameObject;
				if(HidePosition){
					// The controller is disabled so that player input cannot move the player away
					// from the hide position.
					MainPlayer.GetComponent<PlayerController>().enabled=false;
					MainPlayer.transform.position = HidePosition.position;
				}
		}

		NpcMom.SetActive (true);

	}

	void EnableBusMove(){
		FindObjectOfType<BusController> ().enableMove = true;
	}

	void BusController_atStopPoint (){
		// The NPC starts walking at each stop, in either direction. With the NPC in the bus, she
		// is parented to this manager so she stays put when the bus drives off 3 seconds later.
		NpcMom.GetComponent<MoveAtPath> ().enableMove = true;
		if(isMomInBus){
			Invoke ("EnableBusMove",3f);
			NpcMom.transform.SetParent(transform);
			lookatCam.enabled = true;
		}
	}

	public void NPCReachAtTarget(){
		if (!isMomInBus) {
			FindObjectOfType<BusController>().enableMove=true;
			// Parenting to the bus makes the NPC ride along once the bus starts moving.
			NpcMom.transform.SetParent(bus.transform);
			lookatCam.enabled = false;
			Invoke ("TaskComplete",3f);
		} else {
            // Timeline: the question appears at 0 s and is hidden at 3 s. The reply appears at 3.5
            // s, and its own HideDialog runs at 6.5 s, the same moment the task completes.
            if (showDialog)
            {
                dialogStartPosition = SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition;

                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "How can I get driving licence?", 3f);
                Invoke("HideDialog", 3f);
                Invoke("OfficerReplay", 3.5f);
            }
			Invoke("TaskComplete",6.5f);
           
		}
	}

    void OfficerReplay()
    {
        // This adds 200 units along the manager's right axis, a world-space direction, to the
        // child's local position, which moves the reply bubble sideways.
        SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition += transform.right * 200;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "You need to prove your driving skills.",3f);
        Invoke("HideDialog", 3f);
    }

    void HideDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition = dialogStartPosition;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty, 3f);
    }

}
