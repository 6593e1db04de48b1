/*
 * Routes UI button presses to game actions, mostly through UseButton, which acts on the object
 * InteractionManager currently holds in ToUse. The InteractionManager reference is looked up only
 * when QuestSystem raises onInitializeDone, so any press that reads it must come after that event.
 * UseButton runs a long series of name and component checks. Some are independent and can all
 * fire, two end the method early after destroying the target, and two if/else chains each run at
 * most one branch. Unless it returned early, it finishes by disabling the target's collider and
 * its glow and Arrow markers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuItemInteraction : MonoBehaviour
{
    public GameObject PianoUi;
    /// <summary>
    /// Assigned in OnStart; the open and use paths read ToOpen and ToUse from it.
    /// </summary>
    InteractionManager ItManager;

    static Dictionary<string, int> co;

    /// <summary>
    /// Subscribing on each enable and removing the handler in OnDisable keeps the static event from
    /// calling OnStart on a disabled or destroyed component.
    /// </summary>
    void OnEnable()
    {
        QuestSystem.onInitializeDone += OnStart;
    }

    void OnDisable()
    {
        QuestSystem.onInitializeDone -= OnStart;
    }

    void OnStart()
    {
        ItManager = FindObjectOfType<InteractionManager>();
    }
    /// <summary>
    /// The string comes from the pressed button; a value that matches no case does nothing.
    /// </summary>
    public void OnButtonPress(string _type)
    {

        switch (_type)
        {
            // currentSelectedGameObject is the UI element the event system last selected, here the
            // pressed button, which is hidden before the door opens.
            case "open":
                GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("open");
                UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.SetActive(false);
                ItManager.ToOpen.GetComponent<OpenBehaviour>().OpenDoor();
                break;
            // UseCar and use share one handler.
            case "UseCar":
                UseButton();
                break;
            case "use":
                UseButton();
                break;
            case "pickup":
                UnityEngine.Debug.Log("Pickup");
                UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.SetActive(false);
                GameObject.FindWithTag("Player").GetComponent<HandPosition>().PickAnimate();
                // The chocolate box hook runs only when such a component exists in the scene.
                if (FindObjectOfType<chocolate_box_handling>())
                {
                    FindObjectOfType<chocolate_box_handling>().OnBoxPickUp();
                }
                break;
            // Unlike talk, help hides the pressed button. The talk type is set before Talk_To_NPC
            // so the conversation uses it.
            case "help":
                TalkingBehaviour tB = GameObject.FindWithTag("Player").GetComponent<TalkingBehaviour>();
                UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.SetActive(false);

                tB.Set_CurrentTalkType("help");
                tB.Talk_To_NPC();
                break;
            case "talk":
                TalkingBehaviour tB_1 = GameObject.FindWithTag("Player").GetComponent<TalkingBehaviour>();
                tB_1.Set_CurrentTalkType("greet");
                tB_1.Talk_To_NPC();
                break;
            case "talkFamily":
                TalkingBehaviour tB2 = GameObject.FindWithTag("Player").GetComponent<TalkingBehaviour>();
                tB2.Talk_To_Family();
                break;
            case "Run":
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().ToggleRun();
                break;
            // Forwarded only when a Level6Manager is present; otherwise the press is ignored.
            case "OkButton":
                if (FindObjectOfType<Level6Manager>())
                {
                    FindObjectOfType<Level6Manager>().OnOkButtonPressed();
                }
                break;
            
        }
    }
    /// <summary>
    /// Called by Invoke two seconds after a homework object is used. It hides the request dialog
    /// shown then, turns off GamePlayUI and spawns the outdoor_game prefab from Resources.
    /// </summary>
    public void showHomework()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "HEY DAD! PLEASE HELP ME IN MY HOMEWORK", 3.0f);
        
            GameObject.Find("GamePlayUI").SetActive(false);
            Instantiate(Resources.Load("VDAD2/outdoor_game"));
    }
    /// <summary>
    /// Called by Invoke half a second after main_supply is used; it lights the scene first, then
    /// spawns the restore-power prefab.
    /// </summary>
    public void show_powerSupply()
    {
        FindObjectOfType<restoring_electricity>().light_up_scene();
        Instantiate(Resources.Load("VDAD2/restore_power 1"));
    }
    /// <summary>
    /// Every branch reads ItManager.ToUse, so it must be set when this runs. The Use button is
    /// hidden first, whichever handler follows.
    /// </summary>
    void UseButton()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);

        // Below level 2 the tutorial's Use-button pointer is also hidden, but only while
        // TutorialManager reports it as set.
        if (Constants.selectedLevel < 2)
        {
            if(SingletonForScripts<TutorialManager>.Instance.UseButton)
            {
                SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.UseButton,false);
            }
        }
        
        if (ItManager.ToUse.transform.Find("Arrow"))
            ItManager.ToUse.transform.Find("Arrow").gameObject.SetActive(false);
        // At most one of these three runs. The Level6_FixCar branch needs no name match, so in
        // that scene any used object opens or closes the trunk unless an earlier branch matched.
        if (FindObjectOfType<level8_Jogging>() && ItManager.ToUse.name.Contains("david"))
        {
            FindObjectOfType<level8_Jogging>().OnNeighborAsked();
        }
        else if (FindObjectOfType<Level7_PoliceReport>() && ItManager.ToUse.name.Contains("police man"))
        {
            FindObjectOfType<Level7_PoliceReport>().reachedPoliceStation();
        }
        else if (FindObjectOfType<Level6_FixCar>())
        {
            FindObjectOfType<Level6_FixCar>().OpenCloseTrunk();
        }

        // Both spellings are checked because string.Contains is case-sensitive. Returning here
        // skips every later handler and the final collider cleanup for the destroyed antenna.
        if (FindObjectOfType<Level3_FixAntenna>() && (ItManager.ToUse.name.Contains("Antenna") || ItManager.ToUse.name.Contains("antenna")))
        {
            FindObjectOfType<Level3_FixAntenna>().PlayerReached();
            Destroy(ItManager.ToUse);
            return;
        }

        if (FindObjectOfType<level8_Jogging>() && ItManager.ToUse.name.Contains("CoffeePos"))
        {
            FindObjectOfType<level8_Jogging>().EndTask(ItManager.ToUse.name);
        }
        // In a scene with Level15_Electricity, any used object counts as the board opening and
        // loses its tag.
        if (FindObjectOfType<Level15_Electricity>())
        {
            FindObjectOfType<Level15_Electricity>().OnBoardOpened();
            ItManager.ToUse.tag = "Untagged";
        }

        if (ItManager.ToUse.name.Contains("ParkClean") && FindObjectOfType<Level5_ParkCleanStory>())
        {
            FindObjectOfType<Level5_ParkCleanStory>().NeighborAsked();
        }
        // Enables the surprise object's box collider before starting the cake surprise.
        if (ItManager.ToUse.name.Contains("wife"))
        {
            GameObject.Find("surprise").GetComponent<BoxCollider>().enabled = true;
            FindObjectOfType<decorate_cake>().give_surprise();
        }
        // An orphan_home object also reaches the later orphan_home block, so both the scene change
        // and the handover run.
        if(ItManager.ToUse.name.Contains("orphan_home"))
        {
            FindObjectOfType<HANDLING_DONATION_VIEW>().change_scene();
        }
        // The player is marked busy at once, for the 2-second wait before showHomework runs.
        if(ItManager.ToUse.name.Contains("homework"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "HEY DAD! PLEASE HELP ME IN MY HOMEWORK", 3.0f);
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            Invoke("showHomework", 2f);

        }
        if(ItManager.ToUse.name.Contains("main_supply"))
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            Invoke("show_powerSupply", 0.5f);

        }
        // The shop's gift_shop_donation object is untagged before the box is reset, the request
        // line is shown and the box is taken.
        if(ItManager.ToUse.name.Contains("gift_shop"))
        {
            GameObject.Find("gift_shop_donation").tag = "Untagged";
            FindObjectOfType<chocolate_box_handling>().position_reset();
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hello sir, I want to buy a gift.", 3.0f);
            FindObjectOfType<chocolate_box_handling>().take_box();


        }
        // GameObject.Find returns only active objects. If gift_shop_donation is absent or
        // inactive, the teller hands over a cheque; otherwise the teller hands over money. Either
        // way the cheque handler runs and the next level target is assigned.
        if(ItManager.ToUse.name.Contains("bankwindow"))
        {
            if(!GameObject.Find("gift_shop_donation"))
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hello Sir, this is your cheque.", 3.0f);
            }
            else 
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hello Sir, Here Are Your Money.", 3.0f);
            FindObjectOfType<giving_checque>().takecheque();
            FindObjectOfType<LevelTargets>().AssignTarget();
        }
        if(ItManager.ToUse.name.Contains("orphan_home"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hello Sir! I Brought this for kids", 3.0f);

            // Disables the home's box collider and hides its first two children before the box is
            // handed over and the next target is assigned.
            GameObject go = GameObject.Find("orphan_home");
            go.GetComponent<BoxCollider>().enabled=false;
            go.transform.GetChild(0).gameObject.SetActive(false);
            go.transform.GetChild(1).gameObject.SetActive(false);
            FindObjectOfType<chocolate_box_handling>().handover_box();
            FindObjectOfType<LevelTargets>().AssignTarget();

        }
        if(ItManager.ToUse.name.Contains("Instructor") && ItManager.ToUse.GetComponent<TriggerDialog>())
        {
            ItManager.ToUse.GetComponent<TriggerDialog>().Instructor();
        }
   
        // The gym exercise copies transforms between the player and the station, freezes the
        // player's walk animation and marks the player busy. It passes the station name before
        // destroying the station, then clears ToUse and returns, skipping all later handlers and
        // the final cleanup.
        if (ItManager.ToUse.name.Contains("Excercise_") && FindObjectOfType<Level14_Gym>())
        {
            Extentions.CopyTransform(GameObject.FindGameObjectWithTag("Player").transform,ItManager.ToUse.transform);
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0.0f);

            FindObjectOfType<Level14_Gym>().Excercise(ItManager.ToUse.name);
            Destroy(ItManager.ToUse);
            ItManager.ToUse = null;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);

            return;
        }

        // First exclusive chain. An object with Police in its name matches this empty branch, so
        // none of the following branches run for it. string.Contains is case-sensitive, so a name
        // like police man does not match here.
        if (ItManager.ToUse.name.Contains("Police"))
        {
        }
        else if (FindObjectOfType<Level8Controller_New>())
        {
            FindObjectOfType<Level8Controller_New>().OnNeighbourUsed();
        }
        else if (ItManager.ToUse.GetComponent<CleanSnow>())
        {
            ItManager.ToUse.GetComponent<CleanSnow>().ShovelButtonPressed();
        }
        else if (ItManager.ToUse.GetComponent<MakeFoodTask>())
        {
            ItManager.ToUse.GetComponent<MakeFoodTask>().OnStoveTurnedOnOrOff();
        }
        else if (ItManager.ToUse.GetComponent<BoilWater>())
        {
            ItManager.ToUse.GetComponent<BoilWater>().OnStoveTurnedOn();
        }
        else if (ItManager.ToUse.name.Contains("Door") && FindObjectOfType<BoilWater>())
        {
            FindObjectOfType<Level7Manager>().EnableCarDrive();
        }
        else if (ItManager.ToUse.GetComponent<TVTurnOn>())
        {
            ItManager.ToUse.GetComponent<TVTurnOn>().SwitchOff();
        }
        else if (ItManager.ToUse.GetComponent<NeighbourTasks>())
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("holdBag", false);

            ItManager.ToUse.GetComponent<NeighbourTasks>().ToUseClicked();
        }
        else if (ItManager.ToUse.transform.Find("glow"))
        {
            ItManager.ToUse.transform.Find("glow").gameObject.SetActive(false);
        }
        else if (ItManager.ToUse.GetComponent<DoorOpener>())
        {
            // The car-sitting flag is raised before the door opens, and the Use button and its
            // tutorial pointer are hidden regardless of level.
            SitInsideCar.wantToSitInCar = true;
            ItManager.ToUse.GetComponent<DoorOpener>().Open();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.UseButton, false);
        }
        else if (FindObjectOfType<Level12bManager>())
        {
            FindObjectOfType<Level12bManager>().OnAntennaHit(ItManager.ToUse.name);
        }
        else if (FindObjectOfType<Level12aManager>())
        {
            FindObjectOfType<Level12aManager>().OnMomInteraction();
        }
        else if (FindObjectOfType<Level13Manager>())
        {
            FindObjectOfType<Level13Manager>().OnItemPicked(ItManager.ToUse.name);
        }
        else if (FindObjectOfType<Level6Manager>())
        {
            FindObjectOfType<Level6Manager>().OnSnowmanMaking();
        }
        // The scavenger hunt checks are independent of the chains. Finding the baseball advances
        // the objective, enables the cupboard trigger and its effect, and shows task1 and the
        // cupboard's first child.
        if (FindObjectOfType<ScavengerHunt>() && ItManager.ToUse.name.Contains("BaseBall"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Baseball found!", 3.0f);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            FindObjectOfType<ScavengerHunt>().ColliderAndEffect(FindObjectOfType<ScavengerHunt>().cupboardTrigger, true);
            FindObjectOfType<ScavengerHunt>().task1.SetActive(true);
            if(FindObjectOfType<ScavengerHunt>().cupboardTrigger.transform.GetChild(0))
            {
                FindObjectOfType<ScavengerHunt>().cupboardTrigger.transform.GetChild(0).gameObject.SetActive(true);
            }

        }
        if (FindObjectOfType<ScavengerHunt>() && ItManager.ToUse.name.Contains("CupboardTrigger"))
        {
            FindObjectOfType<ScavengerHunt>().CupboardTriggerBehavior();
        }
        // The flag finishes the hunt: task3 shows, the level canvas is made fully transparent and
        // the quest task is completed.
        if (FindObjectOfType<ScavengerHunt>() && ItManager.ToUse.name.Contains("CountryFlag"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Scavenger Hunt Completed!", 3.0f);
            FindObjectOfType<ScavengerHunt>().task3.SetActive(true);
            FindObjectOfType<ScavengerHunt>().levelCanvas.GetComponent<CanvasGroup>().alpha = 0.0f;
            FindObjectOfType<QuestSystem>().TaskComplete(true);
        }
        // Second exclusive chain: only the first matching branch runs, so branch order decides
        // which handler an object gets.
        if (FindObjectOfType<MiniGolf>() && ItManager.ToUse.name.Contains("GolfBall"))
        {
            FindObjectOfType<MiniGolf>().Chip();
           
        }
        else if (ItManager.ToUse.GetComponent<IxnofenController>())
        {
            ItManager.ToUse.GetComponent<IxnofenController>().SprayIxnofen();
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("Spray");
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUGSPRAYSOUND);

        }
        else if (ItManager.ToUse.GetComponent<PostTask>())
        {
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            ItManager.ToUse.GetComponent<PostTask>().PastePoster();
        }
        else if (ItManager.ToUse.GetComponent<Animator>() && !ItManager.ToUse.GetComponent<UseBottle>() && !ItManager.ToUse.GetComponent<DogWalk>())
        {
            ItManager.ToUse.GetComponent<Animator>().enabled = true;
        }
        else if (ItManager.ToUse.GetComponent<TvTask>())
        {
            ItManager.ToUse.GetComponent<TvTask>().SwitchOnOrOff();
        }
        else if (ItManager.ToUse.GetComponent<LawnMowerTask>())
        {
            ItManager.ToUse.GetComponent<LawnMowerTask>().AttachWithPlayer(GameObject.FindWithTag("Player"));
        }
        else if (ItManager.ToUse.GetComponent<PianoTask>())
        {
            ItManager.ToUse.GetComponent<PianoTask>().PlayPiano();
        }
        else if (ItManager.ToUse.GetComponent<CookingTask>())
        {
            ItManager.ToUse.GetComponent<CookingTask>().UseCookingStove();
        }
        else if (ItManager.ToUse.GetComponent<CleanCarTask>())
        {
            ItManager.ToUse.GetComponent<CleanCarTask>().CleanCar();
        }
        else if (ItManager.ToUse.GetComponent<WashTask>())
        {
            ItManager.ToUse.GetComponent<WashTask>().Wash();
        }
        else if (ItManager.ToUse.GetComponent<BBQTask>())
        {
            ItManager.ToUse.GetComponent<BBQTask>().BBQ();
        }
        else if (ItManager.ToUse.GetComponent<FindPetFood>())
        {
            ItManager.ToUse.GetComponent<FindPetFood>().BBQ();
        }
        else if (ItManager.ToUse.GetComponent<DropMeat>())
        {
            ItManager.ToUse.GetComponent<DropMeat>().MeatDrop();
        }
        else if (ItManager.ToUse.GetComponent<WatchTask>())
        {
            ItManager.ToUse.GetComponent<WatchTask>().Sit();
        }
        else if (ItManager.ToUse.GetComponent<FireTask>())
        {
            ItManager.ToUse.GetComponent<FireTask>().RemoveFire();
        }
        else if (ItManager.ToUse.GetComponent<ShoppingTask>())
        {
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("pickBottle");
            ItManager.ToUse.GetComponent<ShoppingTask>().StartBehavior();
        }
        else if (ItManager.ToUse.GetComponent<PlaceBreakfastOnTable>())
        {
            ItManager.ToUse.GetComponent<PlaceBreakfastOnTable>().PlaceBreakfast();
        }
        else if (ItManager.ToUse.GetComponent<GiveLunchToChildren>())
        {
            ItManager.ToUse.GetComponent<GiveLunchToChildren>().GiveLunch();
        }
        else if (ItManager.ToUse.GetComponent<SolarSystemTask>())
        {
            // The pause button is hidden before the chat starts; the puzzle branch below does the
            // same.
            GameObject.FindGameObjectWithTag("PauseButton").SetActive(false);

            ItManager.ToUse.GetComponent<SolarSystemTask>().StartChat();
        }
        else if (ItManager.ToUse.GetComponent<PuzzleGameTask>())
        {
            GameObject.FindGameObjectWithTag("PauseButton").SetActive(false);

            ItManager.ToUse.GetComponent<PuzzleGameTask>().StartChat();
        }
        else if (ItManager.ToUse.name.Contains("AntsPosition"))
        {
            FindObjectOfType<AntInfestation>().KillAnts(ItManager.ToUse);
        }else if (ItManager.ToUse.GetComponent<DogWalk>())
        {
            ItManager.ToUse.GetComponent<DogWalk>().SetBehavior();
        }
        else if (ItManager.ToUse.GetComponent<UseBottle>())
        {
            ItManager.ToUse.GetComponent<UseBottle>().PlayUseBottleAnimation();

        }
        else if (ItManager.ToUse.GetComponent<TvSwitch>())
        { 
            // Advances the objective and hides the walk button before switching the TV off.
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("pickBottle");
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, false);

            ItManager.ToUse.GetComponent<TvSwitch>().SwitchOff();
        }
        else if (ItManager.ToUse.GetComponent<StainTask>())
        {

            ItManager.ToUse.GetComponent<StainTask>().StartMachine();
        }
        else if (ItManager.ToUse.GetComponent<GetKidToSleepTask>())
        {

            ItManager.ToUse.GetComponent<GetKidToSleepTask>().StartBehavior();
        }
        else if (ItManager.ToUse.GetComponent<PaintTask>())
        {

            ItManager.ToUse.GetComponent<PaintTask>().StartBehavior();
        }
        else if (ItManager.ToUse.GetComponent<WallBehavior>())
        {

            ItManager.ToUse.GetComponent<WallBehavior>().StartPainting();
        }
        else if (ItManager.ToUse.GetComponent<PlayPiano>())
        {
            ItManager.ToUse.GetComponent<PlayPiano>().Play_Piano();
        }
       
        // The trailing checks run independently of both chains. The candle pack lights every
        // candle in DecorateRoom's cakeCandles list, deactivates itself and moves on to the next
        // toy and objective.
        if (ItManager.ToUse.name.Contains("CandlePack") && FindObjectOfType<DecorateRoom>())
        {
            foreach (GameObject cand in FindObjectOfType<DecorateRoom>().cakeCandles)
            {
                cand.SetActive(true);
            }
            ItManager.ToUse.SetActive(false);
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            FindObjectOfType<DecorateRoom>().NextToy();
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();

        }
        if (ItManager.ToUse.name.Contains("BuyPosition") && FindObjectOfType<DecorateRoom>())
        {
            FindObjectOfType<DecorateRoom>().StartDialogues();
        }
        // This is an exact name match, unlike the Contains checks elsewhere.
        if (ItManager.ToUse.name == "StartTrigger" && FindObjectOfType<HelpOldMan>())
       {
            FindObjectOfType<HelpOldMan>().StartCrossing();

        }
        if(ItManager.ToUse.name.Contains("Clover1") && FindObjectOfType<CleanRoom>())
        {
            Debug.Log("ROBIN");
            // The window index comes from the saved UserPrefs counter.
            FindObjectOfType<CleanRoom>().ShowWindow(UserPrefs.CounterForCloversWindows);
        }
        // Unity's implicit bool is false for null or destroyed objects, so the cleanup only
        // touches a target that still exists.
        if (ItManager.ToUse)
        {
            DisableColliderGlowArrow(ItManager.ToUse);
        }
    }
    /// <summary>
    /// Each part is touched only if present. transform.Find looks for a direct child with that
    /// name.
    /// </summary>
    void DisableColliderGlowArrow(GameObject g)
    {
        if(g.GetComponent<BoxCollider>())
        {
            g.GetComponent<BoxCollider>().enabled = false;
        }
        if(g.transform.Find("glow"))
        {
            g.transform.Find("glow").gameObject.SetActive(false);
        }
        if(g.transform.Find("Arrow"))
        {
            g.transform.Find("Arrow").gameObject.SetActive(false);
        }

    }
}
