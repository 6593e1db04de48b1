/*
 * Lets the player mount and dismount a bicycle. SetupForLevel hides the player object and parks it
 * as a child of this bike, hides the HUD, saves the main camera's SmoothFollow settings and points
 * the camera at camFollow. ExitPlayer reverses this: it puts the player at playerPosition, shows
 * the HUD, writes the saved camera values back and stands the bike frame upright. The trigger
 * callbacks show or hide the enter button when the player comes near, and complete the quest once
 * at the race start. ExitPlayer uses smoothFollow and the saved values, so SetupForLevel must have
 * run before it.
 */
using QuickUtils;
using UnityEngine;
using UnityEngine.UI;

public class BicycleLevel : MonoBehaviour
{
    public Transform camFollow;
    [HideInInspector] public GameObject player;
    [HideInInspector] public GameObject hud;
    private SmoothFollow smoothFollow;
    public GameObject enterButton;
    public GameObject exitButton;
    public DumyPlayerChanger dmp;
    public CanvasGroup controlsCanvas;
    public CanvasGroup buttonsCanvas;
    public Transform playerPosition;
    /// <summary>
    /// Camera values saved by each SetupForLevel call, read before they are overwritten, and
    /// restored by ExitPlayer. A later SetupForLevel call saves whatever the camera holds at that
    /// moment.
    /// </summary>
    float oldFieldOfView;
    float oldLerpDistance;
    float oldTargetDistance;
    float oldheight;
    Transform oldTarget;
    public GameObject bicycleChar;
    public GameObject bicycleBehavior;
    public Button resetBikeButton;
    /// <summary>
    /// Makes sure the race-start trigger is handled only on its first hit.
    /// </summary>
    bool callOnce = true;
    /// <summary>
    /// When false, Start does nothing and the bike is set up only when SetupPlayer is called.
    /// </summary>
    public bool isBikeLevel = true;
    
    
    void Start()
    {
        if (!isBikeLevel)
        {
            return;
        }

        SingletonForScripts<References>.Instance.RideBicycle.SetActive(false);
        SetupForLevel();
    }

    private void SetupForLevel()
    {
        player = SingletonForScripts<References>.Instance.player;
        player.SetActive(false);
        // A zero local pose under this transform keeps the hidden player riding along with the
        // bike until ExitPlayer detaches it.
        player.transform.parent = transform;
        player.transform.localPosition = Vector3.zero;
        player.transform.localRotation = Quaternion.identity;

        // A scene may have no MenuBar; the HUD is taken to be its first child.
        if (GameObject.FindGameObjectWithTag("MenuBar"))
        {
            hud = GameObject.FindGameObjectWithTag("MenuBar").transform.GetChild(0).gameObject;
            hud.SetActive(false);
        }

        // The current camera settings are read first so that the overrides below can be undone
        // later.
        smoothFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>();
        oldFieldOfView = smoothFollow.GetComponent<Camera>().fieldOfView;
        oldTarget = smoothFollow.target;
        oldLerpDistance = smoothFollow.LerpDistance;
        oldTargetDistance = smoothFollow.TargetDistance;
        oldheight = smoothFollow.height;

        smoothFollow.GetComponent<Camera>().fieldOfView = 60;
        smoothFollow.target = camFollow;
        smoothFollow.LerpDistance = 2.5f;
        smoothFollow.TargetDistance = 2.5f;
        smoothFollow.height = 1;
    }

    public void SetupPlayer()
    {
        SetupForLevel();
        
        StartCoroutine(SingletonForScripts<References>.Instance.Fade.GetComponent<StartFade>().StartFading(0.5f));
        enterButton.SetActive(false);
        exitButton.SetActive(true);
        controlsCanvas.alpha = 1;
        controlsCanvas.interactable = true;
        controlsCanvas.blocksRaycasts = true;

        // Running the reset button's onClick calls its listeners just as a click would.
        resetBikeButton.onClick.Invoke();

        bicycleChar.SetActive(true);
        dmp.SetupPlayer();

        // controlHub may be absent, so the bike flag is set only when one is found.
        if (FindObjectOfType<controlHub>())
        {
            FindObjectOfType<controlHub>().isOnBike = true;
        }
    }

    public void ExitPlayer()
    {
        StartCoroutine(SingletonForScripts<References>.Instance.Fade.GetComponent<StartFade>().StartFading(0.5f));
        enterButton.SetActive(true);
        exitButton.SetActive(false);
        // The player is detached first so that the world pose set next is not tied to the bike.
        player.transform.parent = null;
        player.transform.position = playerPosition.position;
        player.transform.eulerAngles = playerPosition.eulerAngles;
        bicycleChar.SetActive(false);
        player.SetActive(true);

        if (GameObject.FindGameObjectWithTag("MenuBar"))
        {
            hud = GameObject.FindGameObjectWithTag("MenuBar").transform.GetChild(0).gameObject;
            hud.SetActive(true);
        }

        controlsCanvas.alpha = 0;
        controlsCanvas.interactable = false;
        controlsCanvas.blocksRaycasts = false;

        smoothFollow.GetComponent<Camera>().fieldOfView = oldFieldOfView;
        smoothFollow.target = oldTarget;
        smoothFollow.LerpDistance = oldLerpDistance;
        smoothFollow.TargetDistance = oldTargetDistance;
        smoothFollow.height = oldheight;
        
        // Set the bike frame vertical
        transform.localEulerAngles= new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 90);
        
        if (FindObjectOfType<controlHub>())
        {
            FindObjectOfType<controlHub>().isOnBike = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "GameStartPos" && callOnce)
        {
            callOnce = false;
            FindObjectOfType<QuestSystem>().TaskComplete(true);
            // Hides this bike parent's first child, and the first child of the start object, so
            // the race-start markers are hidden.
            transform.parent.GetChild(0).gameObject.SetActive(false); //hide race start
            other.transform.GetChild(0).gameObject.SetActive(false);
        }

        if (other.gameObject.CompareTag("Player"))
        {
            // The button is offered only when selectedLevel isn't 3 and the saved PlayerChar is 0.
            // A missing key also reads as 0.
            if (Constants.selectedLevel != 3 && PlayerPrefs.GetInt("PlayerChar") == 0)
            {
                buttonsCanvas.blocksRaycasts = true;
                enterButton.SetActive(true);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (Constants.selectedLevel != 3 && PlayerPrefs.GetInt("PlayerChar") == 0)
            {
                // This mirrors the checks in OnTriggerEnter, so the button that was shown there is
                // taken down again.
                buttonsCanvas.blocksRaycasts = false;
                enterButton.SetActive(false);
            }
        }
    }
}
