/*
 * Runs a timed snow-shovelling task. Awake sets the countdown from TaskTime minutes, and OnEnable
 * points the display at the shared timer text and draws the starting time. Picking up the shovel
 * places the player and sequences the hand IK into a two-handed grip. Each finished shovel stroke
 * refreshes the fill bar, and the first stroke starts a one-second countdown. A full bar wins two
 * seconds later. If the countdown reaches zero first, snowfall starts and the task is reported
 * lost two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level3Manager : MonoBehaviour {
    CleanerTool[] tools;
    public Texture2D texture;
    float currentTime;
    Image bar;
    Image timer;
    public float TaskTime = 2f;
    public GameObject snowfall;
    public CleanerTool cleanTool;
    bool isWin = false;
    public GameObject Decoration_hanging;
    public Transform shovelPickPosition;
    public Transform handTarget;
    public Text TimerText;
    public Transform hand_LTargetInPlayer;
    private bool isTimerStarted;

    void Awake()
    {
        // TaskTime counts minutes: 2 gives 120 seconds, shown as 02:00.
        currentTime = 60 * TaskTime;
        DoorMesh[] Doors = FindObjectsOfType<DoorMesh>();
        for (int i = 0; i < Doors.Length; i++)
        {
            if(Doors[i].Name=="GarageDoor")
            {
                // Only the first child of the door named "GarageDoor" loses its tag; other doors
                // keep theirs.
                Doors[i].transform.GetChild(0).tag = "Untagged";
            }
        }
    }
    void OnEnable()
    {
        CleanSnow.onEndShovel += CleanSnow_onEndShovel;
        HandPosition.onPickItem += HandPosition_onPickItem;
        SingletonForScripts<References>.Instance.DigitalClockSprite.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(42f, -76f);
        // Overwrites any inspector value with the shared timer text. UpdateTimer then shows the
        // full time before any tick.
        TimerText = SingletonForScripts<References>.Instance.Timer_Text;
        UpdateTimer();
    }

    /// <summary>
    /// The float time is truncated to an int before splitting. For example, 65.7 gives 1 minute and
    /// 5 seconds, shown as "01:05". Single digits get a leading zero, and minutes above 99 show
    /// three digits.
    /// </summary>
    void UpdateTimer()
    {
        int Minute;
        int Second;
        Minute = (int)currentTime / 60;
        Second = (int)currentTime % 60;
        string minuteString = string.Concat(Minute,string.Empty);
        string secondString = string.Concat(Second, string.Empty);

        if (minuteString.Length <= 1)
        {
            minuteString = "0" + Minute;
        }
       
        if (secondString.Length <= 1)
        {
            secondString = "0" + (Second);
        }

        TimerText.text = minuteString + ":" + secondString;
    }

    void OnDisable()
    {
        CleanSnow.onEndShovel -= CleanSnow_onEndShovel;
        HandPosition.onPickItem -= HandPosition_onPickItem;
    }

    /// <summary>
    /// Only "Shovel" reacts. The player root is matched to shovelPickPosition and the right hand
    /// reaches for handTarget. IK turns off at 0.25 s, and the shovel grip starts at 0.45 s.
    /// </summary>
    private void HandPosition_onPickItem(string _name)
    {
        switch (_name)
        {
            case "Shovel":
                CharacterIK ik = FindObjectOfType<CharacterIK>();
                ik.transform.root.transform.CopyTransform(shovelPickPosition);
                ik.Hand_Target_R = handTarget;
                ik.LevelNo = 3;
                ik.isActiveIK = true;
                Invoke("DeActiveIK", 0.25f);
                Invoke("ActicveShoverIK",0.45f);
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
    /// <summary>
    /// Transform.Find with a plain name searches only direct children, so "ShoweRightHandIK" must
    /// sit directly under the IK object. Weight restarts at 0 with 0.85 as targetWieght.
    /// </summary>
    void ActicveShoverIK()
    {
        CharacterIK ik = FindObjectOfType<CharacterIK>();
        ik.isActiveIK = true;
        ik.weight = 0f;
        ik.FollowRotation = true;
        ik.targetWieght = 0.85f;
        ik.Hand_Target_R = ik.transform.Find("ShoweRightHandIK");
        ik.Hand_Target_L = hand_LTargetInPlayer;
    }
    void Start()
    {
        GameObject mainDoorOut = GameObject.Find("MainDoorOut");
        Decoration_hanging.transform.SetParent(mainDoorOut.transform);
        isWin = false;
        timer = SingletonForScripts<References>.Instance.TimerImage;
        tools = FindObjectsOfType<CleanerTool>();
        GameObject.Find("Outer Floor").GetComponent<Renderer>().material.mainTexture = texture;
    }

    /// <summary>
    /// The timer starts on the first finished stroke only. The bar is looked up by name once and
    /// then reused.
    /// </summary>
    void CleanSnow_onEndShovel()
    {
        if(!isTimerStarted)
        {
            InvokeRepeating("TimerCount", 1, 1);
            isTimerStarted = true;
        }
        if(bar==null)
        {
          bar = GameObject.Find("FillBarFlies").GetComponent<Image>();
        }
        // Progress is doubled, so half the tool's work fills the bar: 0.3 done shows 0.6, and 0.5
        // reaches 1.
        bar.fillAmount = cleanTool.percentageDone*2;
        if (bar.fillAmount>=1)
        {
            isWin = true;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            Invoke("EndTaskWon", 2f);
        }

    }

    /// <summary>
    /// Each second, while the task is not won, the time drops by one and is redrawn. Once isWin is
    /// set, the next tick stops the repeat.
    /// </summary>
    void TimerCount()
    {
        if (isWin == false)
        {
            if (timer)
            {
                timer = SingletonForScripts<References>.Instance.TimerImage;
            }
            currentTime--;
            UpdateTimer();
            if (currentTime <= 0)
            {
                snowfall.SetActive(true);
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                CancelInvoke("TimerCount");
                Invoke("EndTaskLost", 2f);
            }
        }
        else
        {
            CancelInvoke("TimerCount");
        }
    }

    /// <summary>
    /// Both end handlers free the player and report to QuestSystem; only the completion flag
    /// differs.
    /// </summary>
    void EndTaskWon()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(isComplete: true);
    }
    void EndTaskLost()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(isComplete: false);
    }
}
