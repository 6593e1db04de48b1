/*
 * Drives the player character: each frame it reads joystick or Up-button input into a turn value x
 * and a forward level y, then moves a CharacterController with gravity and turns it about the
 * vertical axis. Awake picks one of three character models from the PlayerChar preference and
 * wires its avatar and hand transforms into HandPosition, and Start attaches the camera and map.
 * isActive and isBusy gate all input, and stopAnime stops movement but not turning. On level 0 the
 * first move swaps the joystick tutorial for the swipe one.
 */
using UnityEngine;
using UnityEngine.AI;

public class PlayerController : MonoBehaviour
{
    public float Walkspeed = 1.5f;
    public float Runspeed = 3.5f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;

    public bool isActive;
    public bool isBusy;
    public bool isRun;

    public Transform CamFollow;

    CharacterController CharController;
    [HideInInspector]
    public Animator ani;


    public GameObject[] players;

    public AnimatorOverrideController dadAnime;

    public Avatar[] playerAvatar;
    public Transform[] handPos;
    public GameObject handArrow;

    [HideInInspector]
    public bool stopAnime;

    HandPosition hp;

    float x, y, smoothedMotion;

    Vector3 moveDirection = Vector3.zero;

    public GameObject target;
    /// <summary>
    /// Can be run from the component's context menu in the editor; it needs a NavMeshAgent on this
    /// object and an assigned target.
    /// </summary>
    [ContextMenu("MoveToTarget")]
    public void StartNagAgent()
    {
        var agent = transform.GetComponent<NavMeshAgent>();
        agent.enabled = true;
        agent.destination = target.transform.position;
    }

    private void Awake()
    {
        Debug.Log("Plaer Controller");
        hp = GetComponent<HandPosition>();
        ani = GetComponent<Animator>();


        Debug.Log("PlayerChar:" + PlayerPrefs.GetInt("PlayerChar"));
        // PlayerChar 0, which is also what a missing key reads as, uses players[0] and hands 0 and
        // 1; 2 uses players[2] with its own animator controller, hands 4 and 5 and a higher,
        // farther camera; any other value uses players[1] and hands 2 and 3, so the arrays need at
        // least 3 players and avatars and 6 hands.
        if (PlayerPrefs.GetInt("PlayerChar") == 0)
        {
            Debug.Log("Plaer Controller1");
            players[0].SetActive(true);
            ani.avatar = playerAvatar[0];
            ani.enabled = true;
            hp.Hand = handPos[0];
            hp.LeftHand = handPos[0];
            hp.RightHand = handPos[1];
            hp.enabled = true;
        }
        else if (PlayerPrefs.GetInt("PlayerChar") == 2)
        {
            Debug.Log("Plaer Controller2");
            CamFollow.transform.localPosition = Vector3.up * 2.1f;
            SmoothFollow sm = FindObjectOfType<SmoothFollow>();
            if (sm)
            {
                sm.LerpDistance = 3f;
                sm.TargetDistance = 3f;
            }
            players[2].SetActive(true);
            ani.runtimeAnimatorController = dadAnime;
            ani.avatar = playerAvatar[2];
            // Character 2 starts at animator speed 0.6, the speed ToggleRun gives it while
            // running.
            ani.speed = 0.6f;
            ani.enabled = true;
            hp.Hand = handPos[4];
            hp.LeftHand = handPos[4];
            hp.RightHand = handPos[5];
            hp.enabled = true;
        }
        else
        {
            Debug.Log("Plaer Controller3");
            players[1].SetActive(true);
            ani.avatar = playerAvatar[1];
            ani.enabled = true;
            hp.Hand = handPos[2];
            hp.LeftHand = handPos[2];
            hp.RightHand = handPos[3];
            hp.enabled = true;
        }
    }


    // Use this for initialization
    void Start()
    {
        SmoothFollow sm = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>();

        // An existing camera target is kept; only an empty one is pointed at CamFollow.
        if (sm.target == null)
        {
            sm.target = CamFollow;
        }

        if (MapCanvasController.Instance)
        {
            MapCanvasController.Instance.Initialize(transform);
        }

        PauseMapCanvas.Player = transform;
        CharController = GetComponent<CharacterController>();
        isActive = true;
        isBusy = false;
        stopAnime = false;

        // walk_tutorial is still false here, so on level 0 the joystick tutorial always shows at
        // start.
        if ((Constants.selectedLevel == 0) && !walk_tutorial)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Level1, true);
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Joystick, true);
        }

        if (Constants.selectedLevel == 1)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Level2, true);
        }
    }

    bool walk_tutorial;

    void Update()
    {
        // Resetting x and y each frame keeps input from carrying over, which makes the check below
        // always true.
        x = y = 0;
        // Falling below -1 snaps the player back to height 0 without changing x or z.
        if (transform.position.y < -1) { 
            transform.position = new Vector3(transform.position.x, 0, transform.position.z); 
        }
        if (isActive && !isBusy)
        {
            if (x == 0 && y == 0)
            {
                // With Ct1 present the vertical axis drives movement and touch steering is damped,
                // e.g. Horizontal 0.5 and HorizontalTouch 1 give x = 0.5 + 1 / 5 = 0.7; without it
                // the Up button sets y.
                if (GameObject.Find("Ct1"))
                {

                    x = ETCInput.GetAxis("Horizontal") + ETCInput.GetAxis("HorizontalTouch") / 5f;
                    y = ETCInput.GetAxis("Vertical");

                }
                else
                {
                    x = ETCInput.GetAxis("Horizontal");
                    x = x / 5f;

                    ReadUpButton();
                }
            }
            // Any forward input becomes level 1 when walking or 2 when running, while negative
            // analog values pass through unchanged.
            if (y > 0)
            {
                if (isRun)
                {
                    y = 2;
                }
                else
                {
                    y = 1;
                }
            }

            // Turning is cut to a sixth while the use target has an active LawnMowerTask.
            if (GetComponent<InteractionManager>().ToUse != null && GetComponent<InteractionManager>().ToUse.GetComponent<LawnMowerTask>() && GetComponent<InteractionManager>().ToUse.GetComponent<LawnMowerTask>().isActiveAndEnabled)
            {
                x = x / 6;
            }
            if (!stopAnime)
            {
                Move();
            }


            Rotate();

        }
    }

    void ReadUpButton()
    {
        if (ETCInput.GetButton("Up"))
        {
            if (isRun)
            {
                y = 2;
            }
            else
            {
                y = 1;
            }
        }
        else
        {
            y = 0;
        }
    }

    /// <summary>
    /// The direction is rebuilt only on the ground; in the air the last horizontal velocity is kept
    /// while gravity keeps adding downward speed. Running forward gives 2 × 3.5 = 7 units per
    /// second, and y = -1 while walking gives -1 × 1.5 × 0.3 = -0.45.
    /// </summary>
    void Move()
    {
        if (CharController.isGrounded)
        {
            moveDirection = new Vector3(0, 0, y);
            moveDirection = transform.TransformDirection(moveDirection);


            if (!walk_tutorial && y != 0)
            {
                WalkTutorialEnd();
            }

            if (y > 0)
            {
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PLAYERRUNSOUND);
                moveDirection *= CurrentSpeed();
            }
            else
            {
                moveDirection *= CurrentSpeed() * 0.3f;
            }

            if (Input.GetButton("Jump"))
            {
                moveDirection.y = jumpSpeed;
            }
        }
        MoveAnimation(y);

        moveDirection.y -= gravity * Time.deltaTime;
        CharController.Move(moveDirection * Time.deltaTime);
    }

    void Rotate()
    {
        SwipTutorialEnd();

        // The turn is x × speed in degrees per frame, e.g. x 0.2 while walking turns 0.3 degrees
        // each frame.
        CharController.transform.localEulerAngles = new Vector3(0, CharController.transform.localEulerAngles.y + x * CurrentSpeed(), 0);
    }
    void MoveAnimation(float value)
    {
        // Smoothing example: smoothedMotion 0, target 2 and deltaTime 0.02 give 0 + 2 × 0.08 = 0.16.
        smoothedMotion = Mathf.Lerp(smoothedMotion, value, Time.deltaTime * 4);
        // While layer 1 plays HoldBag, a smoothed motion of 1.8 or more jumps to 3.
        if (ani.GetCurrentAnimatorStateInfo(1).IsName("HoldBag") && smoothedMotion >= 1.8f)
        {
            ani.SetFloat("motion", 3);

        }
        else
        {
            ani.SetFloat("motion", smoothedMotion);
        }
    }
    float CurrentSpeed()
    {
        if (isRun)
            return Runspeed;
        return Walkspeed;
    }
    /// <summary>
    /// The button shows the mode it switches to, walkSprite while running; character 2 animates at
    /// 0.6 while running and 1 while walking.
    /// </summary>
    public void ToggleRun()
    {
        isRun = !isRun;
        if(isRun)
        {
            References.Instance.runButton.GetComponent<UnityEngine.UI.Image>().sprite = References.Instance.walkSprite;
            if (PlayerPrefs.GetInt("PlayerChar") == 2)
            {
                ani.speed = 0.6f;
            }
        }
        else
        {
            References.Instance.runButton.GetComponent<UnityEngine.UI.Image>().sprite = References.Instance.runSprite;
            if (PlayerPrefs.GetInt("PlayerChar") == 2)
            {
                ani.speed = 1;
            }
        }
    }


    #region TUTORIAL Level 0
    /// <summary>
    /// walk_tutorial is set only on level 0, so on other levels this runs on every grounded frame
    /// with input and does nothing.
    /// </summary>
    void WalkTutorialEnd()
    {
        if (Constants.selectedLevel == 0)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Joystick, false);

            walk_tutorial = true;
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.swipe, true);
        }
    }

    void SwipTutorialEnd()
    {
        if (Constants.selectedLevel == 0)
        {
            // Only a turn stronger than 0.5 either way hides the swipe tutorial.
            if (x > 0.5f || x < -0.5f)
            {
                SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.swipe, false);
            }
        }
    }
    #endregion

    [Header(" Trash Bag And Stick")]
    [Space(5)]
    public GameObject TrashBag;
    public GameObject Stick;
    /// <summary>
    /// Each entry into a TrashBagLevel trigger shows the bag and stick and sets the pickup pose
    /// again.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "TrashBagLevel")
        {
            Debug.Log("Trash Bag and ");
            TrashBag.SetActive(true);
            Stick.SetActive(true);
            ani.SetBool("PuckupPose", true);


        }
    }

}
