/*
 * Shows the current level's objective lines one at a time in a UI bar and lets the player slide
 * that bar in and out. When QuestSystem raises onInitializeDone, the first line for the selected
 * level is shown. Each later NextObjective call advances a shared index and tells any LevelTargets
 * in the scene to assign its next target. Once the lines run out, the bar is hidden and the target
 * disabled. Each new line makes the close button blink for five seconds, and Visible or
 * HideOrShowBar play the slide tween and swap the button icon.
 */
using UnityEngine;
using UnityEngine.UI;


public class ObjectiveManager : SingletonForScripts<ObjectiveManager>
{
	public GameObject Objective;
	public Text ObjectiveText;
	/// <summary>
	/// True means the bar is shown; Visible flips it and HideOrShowBar sets it, and both choose the
	/// tween and icon from it.
	/// </summary>
	public bool isvisible;
	public ITweenMagic Up;
	public ITweenMagic down;

    public GameObject closeButton;
    public Sprite infoIcon;
    public Sprite downIcon;

	/// <summary>
	/// Position in the current level's line array; ShowText advances it and nothing in this class
	/// resets it, so it carries across calls for the life of this component.
	/// </summary>
	int objectiveIndex;

    void OnEnable()
    {
        // Subscribed only while enabled, so a disabled manager does not advance objectives when
        // initialization finishes.
        QuestSystem.onInitializeDone += OnStart;
    }

    void OnDisable()
    {
        QuestSystem.onInitializeDone -= OnStart;
    }
    void OnStart()
    {
        NextObjective();
    }

	/// <summary>
	/// Each LevelN array holds that level's objective lines in the order they are shown.
	/// </summary>
	string[] Level1 = new string[] {
		"Find the baseball. It is on the 1st floor in the gaming room.",
		"Find the chocolate box. Try looking in your cupboard on 1st floor.",
		"You have to find the cupboard key first. Search your room for the key.",
		"Now use this key to open the cupboard.",
		"Your last task is to find a flag. It may have been placed in the showcase on the ground floor."
	};



	string[] Level2 = new string[]{
		"Go near the plant to find Clovers.",
		"Answer atleast 3 questions right."
	};

	string[] Level3 = new string[] { "Go near to the see-saw"
	};

	string[] Level4 = new string[] {
		"Go to the strawberry tree.","Now cross the road."
	};

	string[] Level5 = new string[]
	{
		"Go to the dining area", "Decorate your home with fresh tulips and daffodils"
	};

	string[] Level6 =new string[] {
		"Let's Make a rain ,Pick bowl from shelf",
		"Put in baking plate",
		"Grab the bottle of water",
		"Put in bowl.",
		"Grab the solid plastic plate",
		"Put it on bowl.",
		"Grab the ice box",
		"Put the ice on plastic plate and see the experiment.",
		"Rain is ready ."
	};

	string[] Level7=new string[]{
		"Press the button when the bar is in the green area to play the perfect shot. You have 3 tries for every shot."
	};

	string[] Level8 = new string[]{
		"Go and pick the Shovel",
		"Dig the area.",
		"Go and pickup the seeds.",
		"Now place the seeds on the digged area.",
		"Now pickup the watercan.",
		"Now water the digged area."
	};

	string[] Level9 = new string[]{
		"Go to the bird house tree","Collect all the litter/rubbish elements in the park area"
	};

	string[] Level10 = new string[] {
		"Go pick the Jar.",
		"Drop jar to pointed area.",
		"Go pick the water",
		"Drop water in jar",
		"Go pick the plate ",
		"Drop plate on jar",
		"Go pick the ice",
		"Drop ice on plate"
	};

	string[] Level11 = new string[] { 
		"Water balloon fight with your friends"
	};

	string[] Level12 = new string[] {
		"Go to the kitchen sink",
		"Complete 2 laps on the RC track."
	
	};

	string[] Level13 = new string[] {
		"Go near to the Dustbin",
		"Collect all the Litter/rubbish elements in the park area." };

    string[] Level14 = new string[] {
        "Go to your bicycle",
        "Go to shop to buy gift",
        "Buy the gift from the counter",
        "Go to your bicycle",
        "Go to the orphanage to donate gift"
    };


	string[] Level15 = new string[] {
		"Go To Girl's Room and Talk to your girl",
		"Help Her in her Homework."
	};

	string[] Level16 = new string[]{
		"Go near your bicycle.",
		"Now ride your bicycle to school."
	};

	string[] Level17 = new string[]{
		"Go Outside and Drive to bank To Get Cash for Donation ",
		"Go To Gift Shop To buy present for Kids. ",
		"Put The Gift In Car. ",
		"Go To Orphanage House and Give Donation to the CareTaker. "};

	string[] Level18 = new string[]{
		"Dog is in TV lounge. ",
		"Take it to the Pet Show, Backside of your house. "
	};

	public void NextObjective ()
	{
		// The stored order value is one-based: 1 selects Level1 and 18 selects Level18, while any
		// value outside 1 to 18 matches no case, so nothing is shown or advanced.
		switch (UserPrefs.LevelOrder [Constants.selectedLevel]-1) {

		case 0:
			ShowText (Level1);
			break;
		
		case 1:
			ShowText (Level2);
				break;
		case 2:
			ShowText (Level3);
				break;

		case 3:
			ShowText (Level4);
				break; 
			
		case 4:
			ShowText (Level5);
				break;

        case 5:
            ShowText(Level6);
                break;

        case 6:
            ShowText(Level7);
                break;

        case 7:
            ShowText(Level8);
                break;

        case 8:
            ShowText(Level9);
                break;

        case 9:
            ShowText(Level10);
                break;

        case 10:
            ShowText(Level11);
                break;

        case 11:
            ShowText(Level12);
                break;

        case 12:
            ShowText(Level13);
                break;

        case 13:
            ShowText(Level14);
                break;

        case 14:
            ShowText(Level15);
                break;

        case 15:
            ShowText(Level16);
                break;

        case 16:
            ShowText(Level17);
                break;

        case 17:
            ShowText(Level18);
                break;
        }
	}


	void ShowText (string[] texts)
	{
		// While texts remain, show the next one; once objectiveIndex passes the end, e.g. a sixth call on
		// a five-entry level, the bar is hidden and the level target disabled.
		if (objectiveIndex < texts.Length) {
            closeButton.GetComponent<Animator>().enabled = true;
            // Invoke calls the method by name after five seconds to turn the blink off again, so
            // renaming DisableCloseButtonBlinking would silently break this.
            Invoke("DisableCloseButtonBlinking", 5);

			ObjectiveText.text = texts [objectiveIndex];
			objectiveIndex ++;
            // LevelTargets is optional, and levels without one just show the text.
            if(FindObjectOfType<LevelTargets>())
			    FindObjectOfType<LevelTargets> ().AssignTarget ();

		} else {
			Objective.SetActive (false);
            if(FindObjectOfType<LevelTargets>())
			    FindObjectOfType<LevelTargets> ().DisableTarget ();
		}
	}

	public void Visible ()
	{
		// A true state plays the reverse tween with the info icon, and a false state plays the
		// forward tween with the down icon.
		isvisible = !isvisible;
		if (isvisible) {
			GetComponent<ITweenMagic> ().PlayReverseUIMovement ();
            closeButton.GetComponent<Image>().sprite = infoIcon;
            closeButton.GetComponent<Image>().SetNativeSize();
		}
		if (!isvisible) {
			GetComponent<ITweenMagic> ().PlayForwardUIMovement ();
            closeButton.GetComponent<Image>().sprite = downIcon;
            closeButton.GetComponent<Image>().SetNativeSize();
        }
	}

	public bool CheckVisibleOrNot()
	{
		return isvisible;
	}
	#region Scene Animation Methods
    public void HideOrShowBar(bool HideShow)
    {
       
        // Unlike Visible, this sets the state outright, so repeated calls with the same value
        // replay the same tween instead of alternating.
        isvisible = HideShow;
		if (isvisible) {
			GetComponent<ITweenMagic> ().PlayReverseUIMovement ();
            closeButton.GetComponent<Image>().sprite = infoIcon;
            closeButton.GetComponent<Image>().SetNativeSize();
        }
		if (!isvisible) {
			GetComponent<ITweenMagic> ().PlayForwardUIMovement ();
            closeButton.GetComponent<Image>().sprite = downIcon;
            closeButton.GetComponent<Image>().SetNativeSize();
        }
    }

    void DisableCloseButtonBlinking()
    {
        closeButton.GetComponent<Animator>().enabled = false;
        // Scale is set to 0.7 after the animator stops, so the button rests at that size rather
        // than wherever the blink animation left it.
        closeButton.GetComponent<RectTransform>().localScale = new Vector3(.7f, .7f, .7f);
    }
    #endregion


}
