/*
 * Moves the player into and out of a car through its door. A door-opening event for this car, with
 * the static request flag set, parks the player at the door, hides the gameplay UI and puts the
 * left hand IK on the handle. The following door-open event swaps the animator controller, turns
 * the player's colliders off and has CUSTOMIK move the player from outside to the seat; its
 * callback closes the door, parents the player to the car and enables driving. Exit first checks
 * that the exit side is clear, reopens the door, runs the reverse path and restores the saved
 * animator, camera target and UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class SitInsideCar : MonoBehaviour
{
    public Transform handle_pos;//! target of HAND IK
    /// <summary>
    /// Pose the player is copied to when door IK starts and again just before sitting begins.
    /// </summary>
    public Transform DoorOpenPosition;
    /// <summary>
    /// Camera target while seated; the previous target is kept in oldCamFollow and restored in
    /// OnEndExit.
    /// </summary>
    public Transform cam_follow;
    CharacterIK characterIK;
    GameObject Player;
    Animator player_animator;
    /// <summary>
    /// Seat end of the CUSTOMIK path and its look direction; after entering, the player is set to
    /// its x and z with y forced to 0.
    /// </summary>
    public Transform carInPos;

    /// <summary>
    /// Outside end of the path: entering goes from here to carInPos, exiting goes from carInPos
    /// back here.
    /// </summary>
    public Transform carOutPos;

    /// <summary>
    /// Controller used while seated; the player's own controller is saved in OldAnimator and put
    /// back on exit.
    /// </summary>
    public RuntimeAnimatorController sitAnimator;

    RuntimeAnimatorController OldAnimator;

    Transform oldCamFollow;

    /// <summary>
    /// Scale CUSTOMIK is given while getting in; the exit path always uses 1.
    /// </summary>
    public float characterScaleInCar = 1;

    DoorOpener doorOpener;

    public GameObject ArrowObject;
    /// <summary>
    /// Static, so one request flag is shared by every car: both door handlers require it,
    /// OnDoorOpened clears it once sitting starts, and each OnEnable resets it.
    /// </summary>
    public static bool wantToSitInCar = false;



    public bool wantToSittttt;

    public bool canExt;

    //! Reference To InteractionManager.
    private InteractionManager manager;
    /// <summary>
    /// Looks up the InteractionManager on first use and caches it; a null result is searched for
    /// again on the next access.
    /// </summary>
    InteractionManager ItManager
    {
        get
        {
            if (this.manager != null)
                return manager;
            this.manager = FindObjectOfType<InteractionManager>();
            return this.manager;
        }
    }

    /// <summary>
    /// Full path hash of the layer 1 state of the InteractionManager's animator, saved when the
    /// held item is hidden and replayed on exit so that pose resumes.
    /// </summary>
    private int CurrentAnimationHash;

    private void OnEnable()
    {
        wantToSitInCar = false;

        // Every SitInsideCar hears every door, so both handlers also check the task name, the
        // static flag and that the door is this car's own.
        DoorOpener.onDoorOpening += DoorOpener_onDoorOpening;
        DoorOpener.onDoorOpen += OnDoorOpened;
    }

    private void OnDisable()
    {
        DoorOpener.onDoorOpening -= DoorOpener_onDoorOpening;
        DoorOpener.onDoorOpen -= OnDoorOpened;
    }

    private void DoorOpener_onDoorOpening(string taskName, DoorOpener doorOpener)
    {
        if (taskName == "SitInSideTheCar" && wantToSitInCar && doorOpener.gameObject == gameObject)
        {
            if (ArrowObject)
            {
                ArrowObject.SetActive(false);
            }

            // Kept for the Close and Open calls made later during entry and exit.
            this.doorOpener = doorOpener;
            StartDoorIK(doorOpener);

        }
    }

    void Start()
    {
        this.manager = FindObjectOfType<InteractionManager>();
    }
    private void OnDoorOpened(bool isOpen, string taskName)
    {
        // The hand still reaching for this car's handle marks the car whose door was opened.
        if (taskName == "SitInSideTheCar" && wantToSitInCar && characterIK && characterIK.Hand_Target_L == handle_pos)
        {
            this.characterIK.isActiveIK = false;

            StartSitting();

            // Cleared after sitting starts, so a later door opening does not start a second entry.
            wantToSitInCar = false;
        }
    }

    /// <summary>
    /// Starts entry. Hides any held item and saves its animation state, hides the gameplay UI,
    /// snaps the player to DoorOpenPosition, turns off this door's collider, aims the left hand at
    /// the handle and marks the player busy. The door shares this GameObject, so the collider
    /// turned off here is the BoxCollider OnEndExit turns back on.
    /// </summary>
    public void StartDoorIK(DoorOpener doorOpener)
    {
        if (ItManager && ItManager.ToPickUp)
        {
            ItManager.ToPickUp.SetActive(false);
            CurrentAnimationHash = ItManager.GetComponent<Animator>().GetCurrentAnimatorStateInfo(1).fullPathHash;
        }

        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
        Player = FindObjectOfType<PlayerController>().gameObject;
        Player.transform.CopyTransform(DoorOpenPosition);

        characterIK = Player.GetComponent<CharacterIK>();

        doorOpener.GetComponent<Collider>().enabled = false;

        // This hand target is also what OnDoorOpened compares against to tell which car is being
        // entered.
        characterIK.Hand_Target_L = handle_pos;
        characterIK.isActiveIK = true;

        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
    }

    /// <summary>
    /// Re-snaps the player to the door, swaps the animator, turns off the colliders, configures
    /// CUSTOMIK for the outside-to-seat path, moves the camera to cam_follow, and passes OnEndSit
    /// as the completion callback.
    /// </summary>
    private void StartSitting()
    {

        Player.transform.CopyTransform(DoorOpenPosition);

        // Saved before the swap; OnEndExit restores it.
        OldAnimator = Player.GetComponent<Animator>().runtimeAnimatorController;
        Player.GetComponent<Animator>().runtimeAnimatorController = sitAnimator;

        // They stay off for the whole ride and only come back on in OnEndExit.
        SetCharacterCollidersEnabled(false);

        CUSTOMIK ch = Player.GetComponent<CUSTOMIK>();
        // Reuses a CUSTOMIK left from an earlier ride and adds one only the first time.
        if (ch == null)
        {
            ch = Player.AddComponent<CUSTOMIK>();
        }

        ch.P1 = carOutPos;
        ch.P2 = carInPos;
        ch.useDirection = true;
        ch.targetScale = characterScaleInCar;
        ch.sitInCar = true;
        ch.LookDirection = carInPos;
        ch.enabled = true;


        SmoothFollow cam_f = FindObjectOfType<SmoothFollow>();

        oldCamFollow = cam_f.target;

        cam_f.target = cam_follow;

        ch.SitInCar(OnEndSit);
    }

    void OnEndSit()
    {
        // Lets the car's rigidbody move for driving; OnExitFromCar makes it kinematic again.
        GetComponentInParent<Rigidbody>().isKinematic = false;

        Debug.LogError("Closing Door");

        // Puts the hand back on the handle while the door closes; this IK stays active until
        // OnEndExit turns it off.
        characterIK.Hand_Target_L = handle_pos;
        characterIK.isActiveIK = true;

        doorOpener.Close();

        UserPrefs.CurrentCarInPlayerUse = this;

        // Y is forced to 0 before parenting, and SetParent keeps the world position, so the player
        // rides at this spot under the car.
        Player.transform.position = new Vector3(carInPos.position.x, 0, carInPos.position.z);
        Player.transform.SetParent(transform.parent);

        SingletonForScripts<References>.Instance.CarUI.SetActive(true);
        GetComponentInParent<TSSimpleCar>().enabled = true;

        // Engine audio is enabled 1.3 seconds after the start sound is requested.
        Invoke("PlayEngineSound", 1.3f);

        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.CARSTART);


    }

    private void PlayEngineSound()
    {
        GetComponentInParent<AudioSource>().enabled = true;
    }


    /// <summary>
    /// Exits only when CanExitFromCar finds the exit side clear. It then opens the door, hides the
    /// car UI, stops the car's physics and schedules ExitFromCar 1.5 seconds later.
    /// </summary>
    [ContextMenu("Exit From Car")]
    public void OnExitFromCar()
    {
        if (CanExitFromCar())
        {
            doorOpener.Open();

            Invoke("ExitFromCar", 1.5f);

            SingletonForScripts<References>.Instance.CarUI.SetActive(false);
            GetComponentInParent<Rigidbody>().isKinematic = true;
        }

    }

    /// <summary>
    /// Runs CUSTOMIK from the seat to carOutPos at scale 1 with OnEndExit as the callback, and
    /// stops driving and engine audio right away.
    /// </summary>
    void ExitFromCar()
    {
        CUSTOMIK ch = Player.GetComponent<CUSTOMIK>();
        if (ch == null)
        {
            ch = Player.AddComponent<CUSTOMIK>();
        }

        ch.P1 = carInPos;
        ch.P2 = carOutPos;
        ch.targetScale = 1;
        ch.sitInCar = false;
        ch.onComplete = null;
        ch.useDirection = false;
        ch.LookDirection = carInPos;
        ch.enabled = true;

        ch.SitInCar(OnEndExit);

        GetComponentInParent<TSSimpleCar>().enabled = false;

        GetComponentInParent<AudioSource>().enabled = false;

    }
    /// <summary>
    /// Undoes entry: it closes the door, turns off CUSTOMIK and the hand IK, restores the animator
    /// and camera target, puts the player at carOutPos with y 0 and unparented, and turns the
    /// colliders back on. It then frees the player, shows the UI and arrow again and resumes the
    /// held item's saved animation.
    /// </summary>
    void OnEndExit()
    {

        Debug.LogError("Closing Door");

        doorOpener.Close();

        Player.GetComponent<CUSTOMIK>().enabled = false;
        Player.GetComponent<CharacterIK>().isActiveIK = false;
        Player.GetComponent<Animator>().runtimeAnimatorController = OldAnimator;
        FindObjectOfType<SmoothFollow>().target = oldCamFollow;

        Player.transform.position = new Vector3(carOutPos.position.x, 0, carOutPos.position.z);
        Player.transform.parent = null;

        SetCharacterCollidersEnabled(true);

        Player.GetComponent<PlayerController>().isBusy = false;



        GetComponent<BoxCollider>().enabled = true;
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);

        if (ArrowObject)
        {
            ArrowObject.SetActive(true);
        }

        if (ItManager && ItManager.ToPickUp)
        {
            ItManager.ToPickUp.SetActive(true);
            ItManager.GetComponent<Animator>().Play(CurrentAnimationHash, 1);
        }


    }

    /// <summary>
    /// True turns the player controller, CharacterController and every child collider on, and
    /// false turns them off.
    /// </summary>
    void SetCharacterCollidersEnabled(bool isActive)
    {
        Player.GetComponent<PlayerController>().enabled = isActive;
        Player.GetComponent<CharacterController>().enabled = isActive;
        var cols = Player.transform.GetComponentsInChildren<Collider>();

        for (int i = 0; i < cols.Length; i++)
        {
            cols[i].enabled = isActive;
        }
    }

    public float radious;
    public Transform targetPos;
    public float maxDistance;
    /// <summary>
    /// Sphere-casts with radius radious from targetPos along the car's right axis for maxDistance,
    /// using the layer mask 19, and logs the name of each hit. Any hit blocks the exit.
    /// </summary>
    bool CanExitFromCar()
    {
        Ray ray = new Ray(targetPos.position, transform.right);
        Debug.DrawRay(targetPos.position, ray.direction);
        var hits = Physics.SphereCastAll(ray, radious, maxDistance, 19);

        foreach (var item in hits)
        {
            Debug.LogError(item.collider.name);
        }


        return hits.Length <= 0;
    }


    private void OnDrawGizmos()
    {
        Gizmos.DrawSphere(targetPos.position, radious);
    }

    Transform shape;

    /// <summary>
    /// Sizes a cylinder to enclose a sphere of the given radius swept along p1 to p2 and then along
    /// dir for distance. With radius 0.5, p1 and p2 one unit apart and distance 3, the scale is (1,
    /// 2, 4). The centre is the segment midpoint plus 1.5 along dir.
    /// </summary>
    void RenderVolume(Vector3 p1, Vector3 p2, float radius, Vector3 dir, float distance)
    {

        if (!shape)
        {
            shape = GameObject.CreatePrimitive(PrimitiveType.Cylinder).transform;
            Destroy(shape.GetComponent<Collider>());
        }


        float offsetHeight = 2 * radius;
        Vector3 scales;
        scales.x = offsetHeight;
        scales.y = (Vector3.Distance(p2, p1) + offsetHeight);
        scales.z = distance + offsetHeight;

        shape.localScale = scales;

        shape.position = ((p1 + p2) + (dir.normalized * distance)) / 2;

        shape.rotation = Quaternion.LookRotation(dir, (p2 - p1));

        shape.GetComponent<Renderer>().enabled = true;
    }


}
