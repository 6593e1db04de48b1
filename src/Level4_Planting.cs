/*
 * Runs a digging level driven by two static events, hooked in OnEnable and released in OnDisable.
 * Picking up the item named "Shovel" moves the player to shovelPickPosition and runs a timed IK
 * sequence that ends with both hands on the shovel. Each onEndShovel event copies cleanTool's
 * progress into a fill bar. A full bar locks the player, and 2 seconds later EndTaskWon reports
 * the task won.
 */
using UnityEngine;

public class Level4_Planting : MonoBehaviour
{
    CleanerTool[] tools;
    public Texture2D texture;
    UnityEngine.UI.Image bar;
    public CleanerTool cleanTool;
    public Transform shovelPickPosition;
    public Transform handTarget;
    public Transform hand_LTargetInPlayer;
    bool won;

    private void OnEnable()
    {
        CleanSnow.onEndShovel += CleanSnow_onEndShovel;
        HandPosition.onPickItem += HandPosition_onPickItem;
    }
    private void OnDisable()
    {
        CleanSnow.onEndShovel -= CleanSnow_onEndShovel;
        HandPosition.onPickItem -= HandPosition_onPickItem;

    }
    private void HandPosition_onPickItem(string _name)
    {
        switch (_name)
        {
            case "Shovel":
                CharacterIK ik = FindObjectOfType<CharacterIK>();

                ik.transform.root.CopyTransform(shovelPickPosition);
                ik.Hand_Target_R = handTarget;
                ik.LevelNo = 3;
                ik.isActiveIK = true;
                // The right hand reaches for handTarget until 0.25 s, IK turns off, and at 0.45 s
                // ActicveShoverIK places both hands on the shovel.
                Invoke("DeActiveIK", 0.25f);
                Invoke("ActicveShoverIK", 0.45f);
                break;
            default:
                break;
        }
    }


    void DeActiveIK()
    {
        CharacterIK ik = FindObjectOfType<CharacterIK>();

        ik.isActiveIK = false;
    }
    void ActicveShoverIK()
    {
        CharacterIK ik = FindObjectOfType<CharacterIK>();

        ik.isActiveIK = true;
        // IK restarts from weight 0 with a target weight of 1, and the right hand follows a child
        // transform of the player.
        ik.weight = 0;
        ik.FollowRotation = true;
        ik.targetWieght = 1;
        ik.Hand_Target_R = ik.transform.Find("ShoweRightHandIK");
        ik.Hand_Target_L = hand_LTargetInPlayer;


    }

    // Use this for initialization
    void Start()
    {
        if (GameObject.Find("DirectionalCricle"))
        {
            // Runs only when an active object with that name exists, and hands it the left-hand
            // target as its direction target.
            GameObject.Find("DirectionalCricle").gameObject.GetComponent<DirectionalArrowController>().AssignTarget(hand_LTargetInPlayer);
        }
        
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
        tools = FindObjectsOfType<CleanerTool>();
        FindObjectOfType<Env_AreaDigged>().PlayingLevel4();
    }

    void CleanSnow_onEndShovel()
    {
        if (bar == null)
        {
            // The bar is looked up on the first event and cached after that.
            bar = GameObject.Find("FillBarFlies").GetComponent<UnityEngine.UI.Image>();
        }
        // Progress is doubled, so a percentageDone of 0.5 already fills the bar, e.g. 0.3 shows
        // 0.6.
        bar.fillAmount = cleanTool.percentageDone * 2;

        if (bar.fillAmount >= 1)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            // Every event that arrives at a full bar schedules its own EndTaskWon call.
            Invoke("EndTaskWon", 2);
        }
    }

    void EndTaskWon()
    {
        // The won flag makes the clock, tutorial, IK reset and completion happen only once,
        // however many calls were scheduled.
        if (!won)
        {
            won = true;
            SingletonForScripts<References>.Instance.DigitalClockSprite.SetActive(false);
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, false);
            FindObjectOfType<CharacterIK>().isActiveIK = false;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            FindObjectOfType<QuestSystem>().TaskComplete(true);
        }

    }
}
