/*
 * Drop() puts a carried object down at DropPosition and then runs the follow-up step for the
 * current scene. It first re-parents the object under DropPosition and places it in one of three
 * ways. It then walks one long else-if chain that looks at which task components exist in the
 * scene and at the names of the object and the drop point. Only the first matching branch runs, so
 * the order of the chain decides which task reacts. Most branches end by calling
 * QuestSystem.TaskComplete, either at once or two seconds later through EndTask, which also clears
 * the player's busy flag.
 */
using UnityEngine;

public class DropTask : MonoBehaviour
{
    /// <summary>
    /// Used only when onPlaceDrop is false. It snaps the object to the drop point's own origin.
    /// </summary>
    public bool dropaschild;
    /// <summary>
    /// Takes precedence over dropaschild. The object keeps its world x and z and takes only the
    /// drop point's height.
    /// </summary>
    public bool onPlaceDrop;
    /// <summary>
    /// One-shot latch: Drop sets it and nothing shown resets it after Start, so every later Drop
    /// call on this object does nothing.
    /// </summary>
    private bool isDroped;
    /// <summary>
    /// Must be assigned before Drop. It becomes the parent, and its name, children and components
    /// steer the branch choice.
    /// </summary>
    public Transform DropPosition;

    // Use this for initialization
    void Start()
    {
        isDroped = false;
    }

    /// <summary>
    /// The placement and the dispatch below both run at most once per object, because the isDroped
    /// guard wraps the whole body.
    /// </summary>
    public void Drop()
    {
        if (!isDroped)
        {
            // Hides the pickup button because the item is no longer held.
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
            // With the default worldPositionStays, both SetParent calls keep the world pose. The
            // local values set next are therefore relative to DropPosition.
            transform.SetParent(null);
            transform.SetParent(DropPosition);

            // Example: an object at world (3, 1.5, 4) and a drop point at world height 0.8 end up
            // at (3, 0.8, 4) with onPlaceDrop set.
            if (onPlaceDrop)
            {
                transform.position = new Vector3(transform.position.x, DropPosition.position.y, transform.position.z);
            }
            else if (dropaschild)
            {
                transform.localPosition = Vector3.zero;
            }
            else
            {
                // Reuses the drop point's offset inside its own parent as the object's offset
                // inside the drop point.
                transform.localPosition = DropPosition.localPosition;
            }
            // Aligns the object to the drop point's rotation in every mode. Several branches below
            // overwrite this pose again.
            transform.localEulerAngles = Vector3.zero;
            isDroped = true;
            // Clears the tag so the object no longer turns up in lookups by its former tag.
            gameObject.transform.tag = "Untagged";
            // Removes the first scene object named Arrow, if there is one.
            if (GameObject.Find("Arrow"))
            {
                Destroy(GameObject.Find("Arrow"));
            }
            // Checks the InteractionManager's ToPickUp, not necessarily this object. An
            // InteractionManager must exist in the scene and ToPickUp must be set, or this line
            // throws.
            if (FindObjectOfType<InteractionManager>().ToPickUp.name.Contains("Flattyre"))
            {
                FindObjectOfType<InteractionManager>().ToPickUp.transform.localPosition = new Vector3(-1.469f, 0, -0.325f);
                FindObjectOfType<InteractionManager>().ToPickUp.transform.localEulerAngles = new Vector3(0, 0, 90);
            }

            // Scene-wide checks come before name checks. In a scene with Level13_NeighborShift,
            // every drop goes to BoxDropped and nothing below runs.
            if (FindObjectOfType<Level13_NeighborShift>())
            {
                FindObjectOfType<Level13_NeighborShift>().BoxDropped();
            }
            else if (gameObject.name.Contains("chocolate_box_Bowl"))
            {
                // Clears the player's picking flag, completes the task with the true argument, and
                // destroys the box at once.
                GameObject.FindWithTag("Player").GetComponent<InteractionManager>().isBussyinPicking = false;
                FindObjectOfType<QuestSystem>().TaskComplete(true);
                Destroy(gameObject);
            }
            else if (DropPosition.name.Contains("Snow"))
            {
                // Hides the drop point's first child, moves the player to the PlantingPos pose,
                // and points the follow camera at PlantingCam. The task completes two seconds
                // later.
                DropPosition.GetChild(0).gameObject.SetActive(false);
                Transform Pos = GameObject.Find("PlantingPos").transform;
                GameObject.FindWithTag("Player").transform.position = Pos.position;
                GameObject.FindWithTag("Player").transform.localEulerAngles = Pos.localEulerAngles;
                FindObjectOfType<SmoothFollow>().target = GameObject.Find("PlantingCam").transform;
                Invoke("EndTask", 2);

            }
            else if (gameObject.name == "Seeds")
            {
                // Flattens the seeds and keeps the player busy until EndTask clears the flag two
                // seconds later.
                transform.localScale = new Vector3(7, 5, 0.01f);
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                Invoke("EndTask", 2);
            }
            else
            {
                // An empty branch on purpose: in a scene with Level6_FixCar, a tyre drop stops
                // here and none of the later branches run.
                if (gameObject.name.Contains("tyre") && FindObjectOfType<Level6_FixCar>())
                {
                }
                else if (FindObjectOfType<BBQTask>())
                {
                    // Overrides the earlier placement with the drop point's exact pose. It then
                    // sets HaveMeat, enables the trigger and shows the use button, which is what
                    // the BBQ step checks later.
                    transform.position = DropPosition.position;
                    transform.localEulerAngles = DropPosition.localEulerAngles;
                    FindObjectOfType<BBQTask>().HaveMeat = true;
                    FindObjectOfType<BBQTask>().tc.enabled = true;
                    FindObjectOfType<BBQTask>().ShowUseButton();
                }
                else if (gameObject.name == "PaintBucketGreen")
                {
                    // Disables the drop point's collider so it cannot take another drop, then
                    // starts the painting behaviour.
                    DropPosition.GetComponent<BoxCollider>().enabled = false;
                    FindObjectOfType<PaintBrushBehavior>().StartBehavior();
                }
                else if (FindObjectOfType<FindPetFood>())
                {
                    // Mirrors the BBQTask branch. FindPetFood.BBQ only cooks once HaveMeat is
                    // true.
                    transform.position = DropPosition.position;
                    transform.localEulerAngles = DropPosition.localEulerAngles;
                    FindObjectOfType<FindPetFood>().HaveMeat = true;
                    FindObjectOfType<FindPetFood>().tc.enabled = true;
                    FindObjectOfType<FindPetFood>().ShowUseButton();
                }
                else if (FindObjectOfType<WashTask>())
                {
                    transform.position = DropPosition.position;
                    transform.localEulerAngles = DropPosition.localEulerAngles;
                    FindObjectOfType<WashTask>().hasCloths = true;
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                    // The delayed destroy keeps the clothes visible for two seconds before they
                    // disappear.
                    Destroy(gameObject, 2);
                }
                else if (FindObjectOfType<DropPlantTask>())
                {
                    transform.position = DropPosition.position;
                    transform.localEulerAngles = Vector3.zero;

                    FindObjectOfType<DropPlantTask>().Droped();
                }
                else if (DropPosition.parent.GetComponent<CookingTask>())
                {
                    transform.position = DropPosition.position;
                    transform.localEulerAngles = Vector3.zero;
                    DropPosition.parent.GetComponent<CookingTask>().PanPlaced();

                }
                else if (FindObjectOfType<SocksTask>())
                {
                    // Shows the thank-you line for three seconds and completes the task after two.
                    SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Thanks Honey!", 3);
                    Invoke("EndTask", 2);
                }
                else if (FindObjectOfType<DustbinTask>())
                {
                    // Each drop counts one paper ball, and the ball is destroyed at once.
                    // DustbinTask finishes after the sixth ball.
                    FindObjectOfType<DustbinTask>().throwPaperBall();
                    Destroy(gameObject);
                }
                else if (DropPosition.GetComponent<ChipsPlace>() && !DropPosition.GetComponent<ChipsPlace>().check)
                {
                    DropPosition.GetComponent<ChipsPlace>().PlaceChips();
                }
                else if (DropPosition.GetComponent<BagBookBallDrop>())
                {
                    DropPosition.GetComponent<BagBookBallDrop>().PlaceObject();
                }
                else if (DropPosition.GetComponent<MakeTableTask>())
                {
                    DropPosition.GetComponent<MakeTableTask>().PlaceSpoonFork();
                }
                else if (FindObjectOfType<Level12aManager>())
                {
                    FindObjectOfType<Level12aManager>().bookHidden = true;
                    FindObjectOfType<Level12aManager>().Mom.gameObject.GetComponent<BoxCollider>().enabled = true;
                }
                else if (DropPosition.GetComponent<ServeDesert>())
                {
                    DropPosition.GetComponent<ServeDesert>().DesertServed();
                }
                else if (FindObjectOfType<BabyBehavior>() && gameObject.name != "Baby")
                {
                    FindObjectOfType<BabyBehavior>().StartBehavior();
                    gameObject.GetComponent<DropTask>().enabled = false;
                }
                else if (FindObjectOfType<BabyBehavior>() && gameObject.name == "Baby")
                {
                    // The Baby itself gets a fixed pose under the drop point, and the task
                    // completes.
                    transform.localPosition = new Vector3(0.192f, -0.37f, 0);
                    transform.localEulerAngles = new Vector3(0, 270, 0);
                    FindObjectOfType<QuestSystem>().TaskComplete();
                }
                else if (gameObject.name == "TeddySitting")
                {
                    // Fixed local pose for the teddy under the drop point, followed by task
                    // completion.
                    transform.localPosition = new Vector3(-0.02300309f, 0.02399105f, 0.09499984f);
                    transform.localEulerAngles = new Vector3(64.79866f, 291.8709f, 118.6323f);
                    FindObjectOfType<QuestSystem>().TaskComplete();
                }
                else if (FindObjectOfType<StainTask>())
                {
                    FindObjectOfType<StainTask>().Wash();
                    Destroy(gameObject, 2);
                }
                else if (FindObjectOfType<PaintBrushBehavior>())
                {
                    FindObjectOfType<PaintBrushBehavior>().StartBehavior();
                }
                else if (FindObjectOfType<MakeFoodTask>())
                {
                    // The object's name tells the pan which ingredient was added, and the object
                    // is removed.
                    FindObjectOfType<MakeFoodTask>().addItemsInPan(gameObject.name.ToString());
                    Destroy(gameObject);
                }
                else if (FindObjectOfType<MakeCake>())
                {
                    Debug.Log("Additem");
                    // Names are tested in this order, and only the first match applies. The cake
                    // plate, gift and card branches return early, so those objects stay on the
                    // table and skip addItemsInPan and Destroy. The Deeppan, bottle and Candles
                    // branches fall through to them.
                    if (gameObject.name.Contains("Deeppan_Bowl"))
                    {
                        FindObjectOfType<MakeCake>().OnOven();
                    }
                    else if (gameObject.name.Contains("bottle"))
                    {
                        FindObjectOfType<decorate_cake>().placeLayers(gameObject.name.ToString());
                    }
                    else if (gameObject.name == "cake_plate_Bowl")
                    {
                        // The plate ends the cake step and turns on the gift step: it shows the
                        // markers and colliders of the gift table and gift object.
                        gameObject.transform.localPosition = new Vector3(0, 0, 0);
                        GameObject.Find("table_decor_cake").GetComponent<BoxCollider>().enabled = false;
                        GameObject.Find("table_decor_cake").transform.GetChild(0).gameObject.SetActive(false);
                        GameObject.Find("table_decor_gift").transform.GetChild(0).gameObject.SetActive(true);
                        GameObject.Find("table_decor_gift").GetComponent<BoxCollider>().enabled = true;
                        GameObject.Find("gift_Bowl").transform.GetChild(0).gameObject.SetActive(true);
                        GameObject.Find("gift_Bowl").GetComponent<BoxCollider>().enabled = true;
                        return;
                    }
                    else if (gameObject.name.Contains("gift"))
                    {
                        // The gift ends its step. It makes cake_plate_Bowl a drop place again and
                        // enables the Bookcard pickup and the card table.
                        gameObject.transform.localPosition = new Vector3(0, 0, 0);
                        GameObject.Find("table_decor_gift").transform.GetChild(0).gameObject.SetActive(false);
                        GameObject.Find("table_decor_gift").GetComponent<BoxCollider>().enabled = false;
                        GameObject.Find("cake_plate_Bowl").tag = "dropPlace";
                        GameObject.Find("cake_plate_Bowl").transform.GetComponent<BoxCollider>().enabled = true;

                        GameObject.Find("Bookcard").tag = "PickupItem";
                        GameObject.Find("Bookcard").transform.GetChild(0).gameObject.SetActive(true);

                        GameObject.Find("table_decor_card").GetComponent<BoxCollider>().enabled = true;
                        GameObject.Find("table_decor_card").transform.GetChild(0).gameObject.SetActive(true);
                        return;
                    }
                    else if (gameObject.name.Contains("Candles"))
                    {
                        // Hides the candle marker and lights the candles. The candles are then
                        // passed to addItemsInPan and destroyed below.
                        GameObject.Find("candles_pos").transform.GetChild(0).gameObject.SetActive(false);
                        FindObjectOfType<decorate_cake>().lightCandles();
                    }
                    else if (gameObject.name.Contains("card"))
                    {
                        // The card enables the Candles pickup and shows the candle marker, which
                        // starts the last step.
                        gameObject.transform.localPosition = new Vector3(0, 0, 0);
                        GameObject.Find("table_decor_card").transform.GetChild(0).gameObject.SetActive(false);
                        GameObject.Find("Candles").tag = "PickupItem";
                        GameObject.Find("Candles").transform.GetChild(0).gameObject.SetActive(true);
                        GameObject.Find("candles_pos").transform.GetChild(0).gameObject.SetActive(true);
                        return;
                    }
                    else
                    {
                        Debug.Log("Name : " + gameObject.name.ToString());
                    }
                    // Reached by every MakeCake branch that did not return.
                    FindObjectOfType<MakeCake>().addItemsInPan(gameObject.name.ToString());
                    Destroy(gameObject);

                }
                else if (gameObject.name.Contains("ICe"))
                {

                    Debug.Log("ICE");

                }
                else if (FindObjectOfType<Level11bManager>())
                {
                    FindObjectOfType<Level11bManager>().OnGiftDropped();
                }
                else if (FindObjectOfType<Level13Manager>())
                {
                    FindObjectOfType<Level13Manager>().OnItemDropped(gameObject.name);
                }
                else if (FindObjectOfType<FixPipe>())
                {
                    FindObjectOfType<FixPipe>().OnFixedPipeUsed(gameObject.name.ToString());
                    Destroy(gameObject);
                }
                else if (FindObjectOfType<Level9Manager>())
                {
                    FindObjectOfType<Level9Manager>().OnGiftDropped(gameObject.name.ToString());
                }
                else if (gameObject.name.Contains("Deco"))
                {
                    // Turns off this item's glow by passing false with its name.
                    GameObject.Find("Positions").GetComponent<DropPlaceTargets>().ActivateGlow(gameObject.name, false);
                    // The Deco items form a fixed order. Each one gets a set pose and enables the
                    // collider of the next one, so they must be dropped from Deco1 to Deco6. Deco3
                    // and Deco5 also advance the objective.
                    if (gameObject.name == "Deco1")
                    {
                        transform.localPosition = new Vector3(-0.6f, 0.65f, -0.35f);
                        transform.localEulerAngles = new Vector3(-90, 0, 0);
                        GameObject.Find("Deco2").GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (gameObject.name == "Deco2")
                    {
                        transform.localPosition = new Vector3(0.05f, 0.6f, 0f);
                        transform.localEulerAngles = new Vector3(-90, 0, 0);
                        GameObject.Find("Deco3").GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (gameObject.name == "Deco3")
                    {
                        transform.localPosition = new Vector3(-0.45f, 1, -0.3f);
                        transform.localEulerAngles = new Vector3(-90, 0, 0);
                        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
                        GameObject.Find("Deco4").GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (gameObject.name == "Deco4")
                    {
                        transform.localPosition = new Vector3(0.5f, -0.5f, 0.25f);
                        transform.localEulerAngles = new Vector3(0, 0, 0);
                        GameObject.Find("Deco5").GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (gameObject.name == "Deco5")
                    {
                        transform.localPosition = new Vector3(0.2f, -0.5f, 0.3f);
                        transform.localEulerAngles = new Vector3(0, 90, 0);
                        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
                        GameObject.Find("Deco6").GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (gameObject.name == "Deco6")
                    {
                        transform.localPosition = new Vector3(-0.45f, 0.6f, -0.3f);
                        transform.localEulerAngles = new Vector3(-90, 0, 0);

                        // The last decoration keeps the player busy and completes the task after
                        // two seconds.
                        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                        Invoke("EndTask", 2);
                    }
                }
                else if (FindObjectOfType<CleanRoom>())
                {
                    Debug.Log("Next Call");
                    FindObjectOfType<CleanRoom>().NextToy();
                }
                else if (FindObjectOfType<DecorateRoom>())
                {
                    // Every drop moves on to the next toy, but the task completes only when the
                    // drop point is named GiftPosition.
                    FindObjectOfType<DecorateRoom>().NextToy();
                    if (DropPosition.name == "GiftPosition")
                    {
                        FindObjectOfType<QuestSystem>().TaskComplete();
                    }
                }
                else
                {
                    // Default for scenes with none of the task types above: the player is held
                    // busy and the task completes after two seconds.
                    GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                    Invoke("EndTask", 2);
                }
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it silently breaks every delayed completion
    /// above. It clears the busy flag before completing the task.
    /// </summary>
    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
