/*
 * Central holder of scene and UI references that other gameplay scripts reach through the
 * SingletonForScripts base. Besides the inspector fields, it finds the tagged player after a short
 * delay, runs screen fades on the Fade image, toggles action buttons by ButtonType, and hides or
 * shows the minimap through its CanvasGroup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

public class References : SingletonForScripts<References>{

	public GameObject RoomCupboardDoor;
    public GameObject Fade;
	public GameObject mainCam;
	#region UI_PENELS
	public GameObject GamePlayUI;
	public GameObject MiniMapUI;
	public GameObject CarUI;
	public GameObject CarEnterButton;
	#endregion

	[Header("UI Elements Hide/Show")]
	public GameObject CT1;
	public GameObject CT2;
	public GameObject PickUp;
	public GameObject Use;
	public GameObject Open;
	public GameObject Interact;
	public GameObject Talk;
	public GameObject TalkFamily;
	public GameObject HelpButton;
	public GameObject AttackButton;
	public GameObject walkButton;
	public GameObject runButton;
	public GameObject DuckButton;
	public GameObject ThrowBallButton;
	public GameObject PauseButton;
	public GameObject OkButton;
	public GameObject shootPannel;
	public GameObject aimIcon;
	public Sprite runSprite;
	public Sprite walkSprite;

	public Text BarText;
	public Image TimerImage;
	public GameObject Timer_Digital;
    public GameObject DigitalClockSprite;
    public Text DigitalTimer;
    public Text Timer_Text;
    public  Image SignalFillImage;

    public GameObject AntennaTutorial;
    public GameObject AntennaUI;

	public Transform[] playerPositions;
	/// <summary>
	/// Hidden in the inspector, so it is set only from code.
	/// </summary>
	[HideInInspector] public int playerGoals;
	public GameObject[] players;
	public GameObject player;
	public GameObject populationManager;
	public int CounterForRoomDecorate= 0;
	public GameObject itsManager;

	[Header("Controls ")]
	[Space(5)]
	public GameObject Control1;
	public GameObject JoySticjCursor;
    public GameObject Control2;
    public GameObject Move;

	[Header("Button for Four Leaves Clover flowers")]
	[Space(5)]
	public GameObject CloverFlowerBtn;

	[Header("Reference for Grow a gardan")]
	[Space(5)]
	public GameObject DirectionArrow;
	public GameObject CamPosition;

	[Header("HUD")]
	[Space(5)]
	public GameObject HUD;
	public GameObject Objective;
	public bool CheckHandArrow;
	public bool CheckForRoomDecorate;
	public int count = 0;
	public GameObject RideBicycle;
	void Start()
	{
		CounterForRoomDecorate = 0;
		// The half second delay gives objects spawned at scene start time to exist before the tag
		// search.
		Invoke(nameof(GetPlayer), 0.5f);
	}
	private void GetPlayer()
	{
		// An inspector assigned player is kept and no search is made.
		if (!player)
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}
	}
    /// <summary>
    /// Run with StartCoroutine. Shows the overlay fully opaque for 0.1 s, fades it to clear over 1
    /// s, then waits the full second before disabling it, so it takes about 1.1 s.
    /// </summary>
    public IEnumerator FadeIn()
    {
		Debug.Log("FADE: " + Fade);
        Fade.SetActive(true);
        // A duration of 0 sets alpha to 1 at once, so each fade starts from opaque.
        Fade.GetComponent<Image>().CrossFadeAlpha(1, 0, true);
        yield return new WaitForSeconds(0.1f);
        Fade.GetComponent<Image>().CrossFadeAlpha(0, 1, true);
        yield return new WaitForSeconds(1);
        Fade.SetActive(false);
    }

	/// <summary>
	/// Plain method form of the fade. The second CrossFadeAlpha starts at once from the opaque
	/// alpha set just above, and the overlay stays active afterwards.
	/// </summary>
	public void FadeIne()
	{
		Fade.SetActive(true);
		Fade.GetComponent<Image>().CrossFadeAlpha(1, 0, true);
		Fade.GetComponent<Image>().CrossFadeAlpha(0, 1, true);
	}

	/// <summary>
	/// Maps each ButtonType to its GameObject and sets it active or inactive. A type not listed
	/// here changes nothing.
	/// </summary>
	public void ShowHideButton(ButtonType _type,bool value)
	{
		switch (_type)
		{
			case ButtonType.OpenButton:
				Open.SetActive(value);
				break;
			case ButtonType.UseButton:
				Use.SetActive(value);
				break;
			case ButtonType.PickupButton:
				PickUp.SetActive(value);
				break;
			case ButtonType.TalkButton:
				Talk.SetActive(value);
				break;
			case ButtonType.TalkFamilyButton:
				TalkFamily.SetActive(value);
				break;
			case ButtonType.HelpButton:
				HelpButton.SetActive(value);
				break;
			case ButtonType.AttackButton:
				AttackButton.SetActive(value);
				break;
			case ButtonType.duck:
				DuckButton.SetActive(value);
				break;
			case ButtonType.throwBall:
				ThrowBallButton.SetActive(value);
				break;
			case ButtonType.pause:
				PauseButton.SetActive(value);
				break;
			case ButtonType.walk:
				walkButton.SetActive(value);
				break;
			case ButtonType.run:
				runButton.SetActive(value);
				break;
			case ButtonType.ok:
				OkButton.SetActive(value);
				break;
			case ButtonType.shootButton:
				shootPannel.SetActive(value);
				break;
			case ButtonType.ct2:
				CT2.SetActive(value);
				break;
			case ButtonType.ct1:
				CT1.SetActive(value);
				break;
			case ButtonType.aim:
				aimIcon.SetActive(value);
				break;
		}
	}

	/// <summary>
	/// Hides the minimap through CanvasGroup alpha, interactable and raycast blocking, so it stays
	/// active and keeps running. Without a CanvasGroup nothing changes.
	/// </summary>
	public void ShoHideMiniMap(bool isShow)
	{
		CanvasGroup panelGroup = MiniMapUI.GetComponent<CanvasGroup>();
		if (panelGroup)
		{
			panelGroup.alpha = isShow ? 1 : 0;
			panelGroup.interactable = isShow;
			panelGroup.blocksRaycasts = isShow;
		}
	}
}
