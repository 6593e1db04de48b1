/*
 * Tracks what the player's collider is touching and turns those contacts into interaction targets
 * (ToUse, ToPickUp, ToOpen, ToTalk) plus matching UI buttons shown or hidden through References.
 * OnTriggerEnter picks targets and shows buttons, and OnTriggerExit clears them again, except that
 * isBussyinPicking makes exits leave them untouched. Other components read these fields, for
 * example PlayerController checks ToUse for an active LawnMowerTask. Tutorial prompts appear only
 * on levels 0 and 1, and DestroyOnNewTask destroys whatever targets remain and hides every button.
 */
using UnityEngine;
using System;

public class InteractionManager : MonoBehaviour
{
    /// <summary>
    /// While true, OnTriggerExit returns right after the run-button and snow camera checks, so
    /// pickup, use, open and talk targets and their buttons survive leaving their triggers.
    /// </summary>
    public bool isBussyinPicking;
    public bool Using;
    public bool Picking;
    public bool Opening;
    public bool talking;

    /// <summary>
    /// ToUse, ToPickUp and ToOpen are set by OnTriggerEnter, cleared by OnTriggerExit and destroyed
    /// by DestroyOnNewTask.
    /// </summary>
    public GameObject ToUse, ToPickUp, ToOpen, ToInteract;
    /// <summary>
    /// ToTalk is set for NPC and Family contacts and ToHelp only for NPC ones; leaving either tag
    /// clears ToTalk, ToHelp and ToHit together.
    /// </summary>
    public GameObject ToHelp { get; set; }
    public GameObject ToTalk { get; set; }
    public GameObject ToHit { get; set; }

    public GameObject SnowballPointer;
    public GameObject TrashBag;
    public GameObject TrashStick;
    public GameObject ToCloverFlower;

    void Start ()
    {
        talking = false;
    }


    /// <summary>
    /// Hides the run button on every physics step spent inside a RunButtonTrigger; OnTriggerExit
    /// shows it again.
    /// </summary>
    void OnTriggerStay(Collider c)
    {

        if (c.gameObject.name.Contains("RunButtonTrigger"))
        {
            References.Instance.runButton.SetActive(false);
        }
    }


    /// <summary>
    /// The checks are separate ifs, so one collider can match several, and later blocks may
    /// overwrite a ToUse set by earlier ones; the Piano and Cook returns skip every check below
    /// them, including talk.
    /// </summary>
    void OnTriggerEnter(Collider c)
    {
        // The SwitchCam trigger is deactivated before calling Level18Manager so it reports the bus
        // stop only once.
        if (c.gameObject.name.Contains("SwitchCam"))
        {
            c.gameObject.SetActive(false);
            FindObjectOfType<Level18Manager>().ReachedAtBusStop();
        }

        // Entering a RunButtonTrigger forces walking and puts back runSprite, the same sprite
        // ToggleRun shows while walking.
        if (c.gameObject.name.Contains("RunButtonTrigger"))
        {
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isRun = false;
            References.Instance.runButton.GetComponent<UnityEngine.UI.Image>().sprite = References.Instance.runSprite;
            References.Instance.runButton.SetActive(false);
        }



        // On level 1 a pickup item only shows the clover flower button and sets no ToPickUp; other
        // levels show the pickup button and tutorial and make the item the pickup target.
        if (c.gameObject.CompareTag("PickupItem") && !GetComponent<HandPosition>().Grabed)
        {
            Debug.Log("PickUpItem 1");

            if (Constants.selectedLevel == 1)
            {
                Debug.Log("Level No " + Constants.selectedLevel);
                References.Instance.CloverFlowerBtn.SetActive(true);
            }
            else
            {
                ShowPickUpTutorial();
                References.Instance.ShowHideButton(ButtonType.PickupButton, true);
                ToPickUp = c.gameObject;
            }
        }
        // With a basket in hand an item becomes the pickup target even while Grabed is true; on
        // level 1 with nothing grabbed this also sets ToPickUp after the clover button.
        if (c.gameObject.CompareTag("PickupItem") && GetComponent<HandPosition>().basketInHand)
        {
            Debug.Log("PickUpItem 2");
            ShowPickUpTutorial();
            References.Instance.ShowHideButton(ButtonType.PickupButton, true);
            ToPickUp = c.gameObject;
        }

        #region WrongItem,open,UseCarEnter
        // Wrong items show the pickup button like real ones but without a tutorial prompt.
        if (c.gameObject.CompareTag("wrongItem") && !GetComponent<HandPosition>().Grabed)
        {
            References.Instance.ShowHideButton(ButtonType.PickupButton, true);
            ToPickUp = c.gameObject;
        }


        // Open items open on contact with no button press, through the ToOpen of the
        // InteractionManager that FindObjectOfType returns.
        if (c.gameObject.CompareTag("OpenItem"))
        {
            ToOpen = c.gameObject;
            FindObjectOfType<InteractionManager>().ToOpen.GetComponent<OpenBehaviour>().OpenDoor();
        }
        if (c.gameObject.CompareTag("UseCarEnter"))
        {
            References.Instance.CarEnterButton.SetActive(true);
            ToUse = c.gameObject;
        }
        #endregion
        // Plain use items are offered only when nothing is targeted for pickup.
        if (c.gameObject.CompareTag("UseItem") && ToPickUp == null)
        {
            // The piano stays ignored until AngryYoungMan sets askedGrandpa, and the return skips
            // all later checks.
            if (c.gameObject.name == "Piano" && c.gameObject.GetComponent<PlaySequence>() && !c.gameObject.GetComponent<PlaySequence>().askedGrandpa)
            {
                return;
            }
            // For Cook triggers the target is the parent object.
            if (c.gameObject.name.Contains("Cook"))
            {
                ShowUseTutorial();
                References.Instance.ShowHideButton(ButtonType.UseButton, true);
                ToUse = c.gameObject.transform.parent.gameObject;
                return;
            }
            else
            {
                ShowUseTutorial();
                References.Instance.ShowHideButton(ButtonType.UseButton, true);
                ToUse = c.gameObject;
            }
        }
        // This block also runs right after the one above, so the DropMeat and Snow checks apply
        // whether or not something is targeted for pickup.
        if (c.gameObject.CompareTag("UseItem"))
        {
            if (ToPickUp != null)
            {
                // The held item decides the target: a Deeppan uses the trigger's parent, every
                // other item uses the trigger itself.
                if (ToPickUp.name.Contains("Sponge") || ToPickUp.name.Contains("fireextinguisher") || ToPickUp.name.Contains("Meat"))
                {
                    References.Instance.ShowHideButton(ButtonType.UseButton, true);
                    ToUse = c.gameObject;
                }
                else if (ToPickUp.name.Contains("Deeppan"))
                {
                    References.Instance.ShowHideButton(ButtonType.UseButton, true);
                    ToUse = c.gameObject.transform.parent.gameObject;
                }
                else
                {
                    References.Instance.ShowHideButton(ButtonType.UseButton, true);
                    ToUse = c.gameObject;
                }

                // A Snow-named target raises the follow camera to 1.5; leaving a Snow-named
                // collider puts it back to 0.6.
                if (ToUse.name.Contains("Snow"))
                {
                    FindObjectOfType<SmoothFollow>().height = 1.5f;
                }
            }


            // Needs an object named Grill with FindPetFood whenever a DropMeat trigger is entered;
            // the use button stays hidden until the grill has a plate.
            if (c.gameObject.GetComponent<DropMeat>() && !GameObject.Find("Grill").GetComponent<FindPetFood>().hasPlate)
            {
                References.Instance.ShowHideButton(ButtonType.UseButton, false);
            }

            // A Snow-named collider always makes its parent the use target, overriding any choice
            // above.
            if (c.gameObject.name.Contains("Snow"))
            {
                References.Instance.ShowHideButton(ButtonType.UseButton, true);
                ToUse = c.gameObject.transform.parent.gameObject;
            }
        }
        // The SprayPoint tag and a "sprayPoint" name both route use to the IxnofenController
        // object, but only while something is targeted for pickup.
        if (c.gameObject.CompareTag("SprayPoint") && GetComponent<InteractionManager>().ToPickUp)
        {
            References.Instance.ShowHideButton(ButtonType.UseButton, true);
            ToUse = FindObjectOfType<IxnofenController>().gameObject;
        }
        if (c.gameObject.name.Contains("sprayPoint") && GetComponent<InteractionManager>().ToPickUp)
        {
            References.Instance.ShowHideButton(ButtonType.UseButton, true);
            ToUse = FindObjectOfType<IxnofenController>().gameObject;
        }


        // Drop places show the pickup button for placing, but a held Table cannot go on Racks and
        // held Racks cannot go on a Table; DropPosition ends the climb animation, and in a
        // NeighbourTasks scene the drop place itself becomes ToPickUp.
        if (c.gameObject.CompareTag("dropPlace") && ToPickUp != null)
        {
            Debug.Log("Place Found");
            References.Instance.ShowHideButton(ButtonType.PickupButton, true);
            if (c.gameObject.name.Contains("Racks"))
            {
                if (ToPickUp.name.Contains("Table"))
                {
                    References.Instance.ShowHideButton(ButtonType.PickupButton, false);
                }
            }
            else if (c.gameObject.name.Contains("Table"))
            {
                if (ToPickUp.name.Contains("Racks"))
                {
                    References.Instance.ShowHideButton(ButtonType.PickupButton, false);
                }
            }
            else if (c.gameObject.name.Contains("DropPosition"))
            {
                GetComponent<PlayerController>().ani.SetBool("Climb", false);
                GetComponent<PlayerController>().ani.SetFloat("motion", 0);

            }
            else if(FindObjectOfType<NeighbourTasks>()!=null)
            {
                ToPickUp = c.gameObject; 
            }
        }

        // Talking needs no current ToTalk, no conversation in progress and a non-bully
        // ChatBehaviour; NPCs become both the talk and the help target.
        if (c.gameObject.CompareTag("NPC") && ToTalk == null && !talking && c.GetComponent<ChatBehaviour>() && !c.GetComponent<ChatBehaviour>().isBully)
        {
            References.Instance.ShowHideButton(ButtonType.TalkButton, true);
            ToTalk = ToHelp = c.gameObject;
        }

        // Family members use their own talk button and set no ToHelp.
        if (c.gameObject.CompareTag("Family") && ToTalk == null && !talking && c.GetComponent<ChatBehaviour>() && !c.GetComponent<ChatBehaviour>().isBully)
        {
            References.Instance.ShowHideButton(ButtonType.TalkFamilyButton, true);
            ToTalk = c.gameObject;
        }


    }

    /// <summary>
    /// The run-button and snow resets come before the isBussyinPicking return, so they happen even
    /// in the middle of a pickup.
    /// </summary>
    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.name.Contains("RunButtonTrigger"))
        {
            References.Instance.runButton.SetActive(true);
        }
        if (c && c.name.Contains("Snow"))
        {
            FindObjectOfType<SmoothFollow>().height = 0.6f;
        }

        if (isBussyinPicking)
        {
            return;
        }
        // A wrong item is cleared only if nothing is grabbed, so a grabbed one stays targeted
        // after leaving its trigger.
        if (c.gameObject.CompareTag("wrongItem") && !GetComponent<HandPosition>().Grabed)
        {
            References.Instance.ShowHideButton(ButtonType.PickupButton, false);
            Picking = false;
            ToPickUp = null;
        }
        if (c.gameObject.CompareTag("UseCarEnter"))
        {
            References.Instance.CarEnterButton.SetActive(false);
            ToUse = null;
        }
        // With a basket in hand, leaving any pickup item clears the target even while something is
        // grabbed.
        if (c.gameObject.CompareTag("PickupItem") && GetComponent<HandPosition>().basketInHand)
        {
            Debug.Log("PickUpItem 3");
            HidePickUpTutorial();
            References.Instance.ShowHideButton(ButtonType.PickupButton, false);
            Picking = false;
            ToPickUp = null;

        }
        // On level 1 only the clover button is hidden and ToPickUp is left as it is.
        if (c.gameObject.CompareTag("PickupItem") && !GetComponent<HandPosition>().Grabed)
        {
            if (Constants.selectedLevel == 1)
            {
                Debug.Log("Level No " + Constants.selectedLevel);
                References.Instance.CloverFlowerBtn.SetActive(false);
            }
            else
            {
                Debug.Log("PickUpItem 4");
                HidePickUpTutorial();
                References.Instance.ShowHideButton(ButtonType.PickupButton, false);
                Picking = false;
                ToPickUp = null;
            }
        }
        // Leaving a spray point makes the object named Spray the use target, or null if no such
        // object exists.
        if (c.gameObject.CompareTag("SprayPoint"))
        {
            References.Instance.ShowHideButton(ButtonType.UseButton, false);
            ToUse = GameObject.Find("Spray");
        }

        if (c.gameObject.CompareTag("OpenItem"))
        {
            HideOpenTutorial();
            References.Instance.ShowHideButton(ButtonType.OpenButton, false);
            Opening = false;
            ToOpen = null;
        }
        // Leaving any use item clears ToUse, whichever trigger set it.
        if (c.gameObject.CompareTag("UseItem"))
        {
            HideUseTutorial();
            References.Instance.ShowHideButton(ButtonType.UseButton, false);
            Using = false;
            ToUse = null;
        }
        // Only the button is hidden here; ToPickUp keeps the held item as the target.
        if (c.gameObject.CompareTag("dropPlace") && ToPickUp != null)
        {
            References.Instance.ShowHideButton(ButtonType.PickupButton, false);

        }

        if (c.gameObject.CompareTag("Family"))
        {
            References.Instance.ShowHideButton(ButtonType.TalkFamilyButton, false);
            ToTalk = null;
            ToHelp = null;
            ToHit = null;
        }
        if (c.gameObject.CompareTag("NPC"))
        {
            References.Instance.ShowHideButton(ButtonType.TalkButton, false);
            ToTalk = null;
            ToHelp = null;
            ToHit = null;
        }
    }

    /// <summary>
    /// These six helpers act only on levels 0 and 1, so the calls above do nothing on other levels.
    /// </summary>
    void ShowPickUpTutorial()
    {
        if (Constants.selectedLevel == 0 || Constants.selectedLevel == 1)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.PickUp, true);
        }
    }
    void HidePickUpTutorial()
    {
        if (Constants.selectedLevel == 0 || Constants.selectedLevel == 1)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.PickUp, false);
        }
    }
    void ShowOpenTutorial()
    {
        if (Constants.selectedLevel == 0 || Constants.selectedLevel == 1)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Open, true);
        }
    }

    void HideOpenTutorial()
    {
        if (Constants.selectedLevel == 0 || Constants.selectedLevel == 1)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Open, false);
        }
    }
    void ShowUseTutorial()
    {
        if (Constants.selectedLevel == 0 || Constants.selectedLevel == 1)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.UseButton, true);
        }
    }

    void HideUseTutorial()
    {
        if (Constants.selectedLevel == 0 || Constants.selectedLevel == 1)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.UseButton, false);
        }
    }

    public void StartMusic()
    {

    }

    /// <summary>
    /// Frees the player to move again and ends piano play on whichever of PianoTask and PlayPiano
    /// are present.
    /// </summary>
    public void StopMusic()
    {
        GetComponent<PlayerController>().isBusy = false;
        if (FindObjectOfType<PianoTask>())
        {
            FindObjectOfType<PianoTask>().EndPianoPlay();
        }
        if (FindObjectOfType<PlayPiano>())
        {
            FindObjectOfType<PlayPiano>().EndPianoPlay();
        }
    }


    /// <summary>
    /// Drops the grab state and destroys the current use, pickup and open targets so the next task
    /// starts with none, then hides all interaction buttons and tutorials.
    /// </summary>
    public void DestroyOnNewTask()
    {
        GetComponent<HandPosition>().Grabed = false;
        if (ToUse != null)
            Destroy(ToUse);
        if (ToPickUp != null)
            Destroy(ToPickUp);
        if (ToOpen != null)
            Destroy(ToOpen);

            // Clearing a pending normal trigger keeps it from firing in the next task.
            GetComponent<PlayerController>().ani.ResetTrigger("normal");

        References.Instance.ShowHideButton(ButtonType.OpenButton, false);
        References.Instance.ShowHideButton(ButtonType.UseButton, false);
        References.Instance.ShowHideButton(ButtonType.PickupButton, false);

        HideOpenTutorial();
        HidePickUpTutorial();
        HideUseTutorial();
    }
}
