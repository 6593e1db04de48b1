// The level's objectives and hints, and the player: movement, interaction, carrying and dropping.
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact builds the objects a task needs, starts a level with them and advances simulated time
/// with Engine.Run. It drives the player by trigger messages, button presses and PickInHand calls.
/// Every fact ends by checking that Engine recorded no exceptions.
/// </summary>
public class PlayerTests : LevelTest
{
    /// <summary>
    /// Looked up on each access rather than stored, so it always follows whatever instance the
    /// singleton holds at that moment.
    /// </summary>
    ObjectiveManager Objectives { get { return SingletonForScripts<ObjectiveManager>.Instance; } }

    [Fact]
    public void ObjectivesStepThroughTheLevelTextsAndPointTheArrowAtEachTarget()
    {
        // Declared outside Build because the lambda assigns them and the assertions use them after
        // Build returns.
        GameObject task = null, arrow = null;
        Transform first = null, second = null;
        Build(() =>
        {
            // Made at the root so the test can check on its own whether the arrow is shown while
            // the objective bar is open.
            arrow = Make("DirectionArrow", null, typeof(DirectionalArrowController));
            task = Make("HuntTask");
            first = Make("BaseBall", task.transform).transform;
            second = Make("ChocolateBox", task.transform).transform;
            // The targets are listed in the order the objectives should point at them: the
            // baseball first, then the chocolate box.
            task.AddComponent<LevelTargets>().targets = new[] { first, second };
        });
        Level(0, task);
        Engine.Run(0.2f);
        // By 0.2 s the first objective text is shown, the close button's Animator is running and
        // the arrow is still hidden.
        Assert.Equal("Find the baseball. It is on the 1st floor in the gaming room.", Objectives.ObjectiveText.text);
        Assert.True(Objectives.closeButton.GetComponent<Animator>().enabled);
        Assert.False(arrow.activeSelf);
        // By 5.2 s in total, the close button's animation has stopped and the arrow appears, aimed
        // at the first listed target.
        Engine.Run(5f);
        Assert.False(Objectives.closeButton.GetComponent<Animator>().enabled);
        Assert.True(arrow.activeSelf);
        Assert.Equal("BaseBall", arrow.GetComponent<DirectionalArrowController>().target.name);

        // One step moves the text and the arrow's target together, to the second text and the
        // second listed target.
        Objectives.NextObjective();
        Assert.StartsWith("Find the chocolate box.", Objectives.ObjectiveText.text);
        Assert.Equal("ChocolateBox", arrow.GetComponent<DirectionalArrowController>().target.name);
        // Three more calls go from the second text to the fifth, which starts the flag task. The
        // arrow is not checked here, since only two targets are listed.
        for (int i = 0; i < 3; i++) Objectives.NextObjective();
        Assert.StartsWith("Your last task is to find a flag.", Objectives.ObjectiveText.text);
        // One step past the last text hides both the objective bar and the arrow.
        Objectives.NextObjective();
        Assert.False(Objectives.Objective.activeSelf);
        Assert.False(arrow.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MissionTextIsTypedThenClosedAndTheSecondTaskShowsTheDecorateTutorial()
    {
        GameObject clover = null, decorate = null;
        // Only the second task gets a Level_Start, whose tutorial and main window are checked
        // after the task switch.
        Build(() => { clover = Make("CloverTask"); decorate = Make("DecorateTask"); Wire(decorate.AddComponent<Level_Start>()); });
        Level(1, clover, decorate);
        // By 1.1 s the description has printed the first task's prefab name, and its close button
        // stays hidden until typing ends; by 2.6 s the button is shown.
        Engine.Run(1.1f);
        var typed = Object.FindObjectOfType<MissionTypeWriterController>();
        Assert.Equal("CloverTask", Get<Text>(typed, "levelPrintText").text);
        Assert.False(typed.closeButton.activeSelf);
        Engine.Run(1.5f);
        Assert.True(typed.closeButton.activeSelf);
        // The click hides the canvas at once. Within the next 5 s the controller is destroyed,
        // which Unity's overloaded == reports as null.
        typed.onBtnClick();
        Assert.False(typed.GetComponent<Canvas>().enabled);
        Engine.Run(5f);
        Assert.True(typed == null);
        Assert.Equal(1, refs.count);

        // Completing the first task gives, 3.1 s later, exactly one description again, with its
        // canvas enabled, for the second task.
        quest.TaskComplete();
        Engine.Run(3.1f);
        Assert.True(Assert.Single(Object.FindObjectsOfType<MissionTypeWriterController>()).GetComponent<Canvas>().enabled);
        var start = GameObject.Find("DecorateTask(Clone)").GetComponent<Level_Start>();
        Assert.False(start.tutorial.activeSelf);
        // The main window is up 3 s after the switch. By 6 s later the description is gone and the
        // tutorial and hand are both shown.
        Engine.Run(3f);
        Assert.True(start.MainWindow.activeSelf);
        Engine.Run(6f);
        Assert.Empty(Object.FindObjectsOfType<MissionTypeWriterController>());
        Assert.True(start.tutorial.activeSelf && start.hand.activeSelf);
        Assert.False(refs.CheckForRoomDecorate);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ObjectiveBarAndChecklistSlideOnTheirButtons()
    {
        ObjectiveManager bar = null;
        Checklist list = null;
        Build(() =>
        {
            // The bar and the checklist each get a RectTransform and an ITweenMagic, so both slide
            // the same way between two anchored positions.
            bar = Make("Objective", null, typeof(RectTransform), typeof(ITweenMagic)).AddComponent<ObjectiveManager>();
            bar.closeButton = Make("Close", bar.transform, typeof(RectTransform), typeof(Image));
            list = Make("Checklist", null, typeof(RectTransform), typeof(ITweenMagic)).AddComponent<Checklist>();
            list.checklistButton = Make("ChecklistButton", null, typeof(RectTransform), typeof(Image), typeof(Button));
            // Both start at their tween end position (0, 300), so the first toggle slides each of
            // them to the start position (0, 0).
            foreach (var c in new Component[] { Wire(bar), Wire(list) })
            {
                var tween = c.GetComponent<ITweenMagic>();
                tween.startPosition = new Vector2(0, 0);
                tween.endPosition = new Vector2(0, 300);
                ((RectTransform)c.transform).anchoredPosition = tween.endPosition;
            }
        });
        RectTransform barRect = (RectTransform)bar.transform, listRect = (RectTransform)list.transform;
        Image close = bar.closeButton.GetComponent<Image>(), listImage = list.checklistButton.GetComponent<Image>();

        // Visible toggles the bar: the first call slides it to (0, 0) with the info icon, and the
        // second slides it back to (0, 300) with the down icon. Each slide finishes within 1.1 s.
        bar.Visible();
        Engine.Run(1.1f);
        Assert.Equal(new Vector2(0, 0), barRect.anchoredPosition);
        Assert.Same(bar.infoIcon, close.sprite);
        bar.Visible();
        Engine.Run(1.1f);
        Assert.Equal(new Vector2(0, 300), barRect.anchoredPosition);
        Assert.Same(bar.downIcon, close.sprite);
        // Two calls with true still leave the bar at (0, 0) and visible. So true shows the bar
        // rather than toggling it, since toggling twice would have returned it to (0, 300).
        bar.HideOrShowBar(true);
        bar.HideOrShowBar(true);
        Engine.Run(1.1f);
        Assert.True(bar.CheckVisibleOrNot());
        Assert.Equal(new Vector2(0, 0), barRect.anchoredPosition);

        // The checklist toggles the same way. When open it shows openSprite, with openSpriteP as
        // the button's pressed sprite; after the second press it uses closeSpriteP.
        list.OnButtonPressed();
        Engine.Run(1.1f);
        Assert.Equal(new Vector2(0, 0), listRect.anchoredPosition);
        Assert.Same(list.openSprite, listImage.sprite);
        Assert.Same(list.openSpriteP, list.checklistButton.GetComponent<Button>().spriteState.pressedSprite);
        list.OnButtonPressed();
        Engine.Run(1.1f);
        Assert.Equal(new Vector2(0, 300), listRect.anchoredPosition);
        Assert.Same(list.closeSpriteP, list.checklistButton.GetComponent<Button>().spriteState.pressedSprite);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Every interactable is a trigger BoxCollider carrying a tag. The collider is returned because
    /// the player's trigger messages take a Collider.
    /// </summary>
    static Collider Item(string name, string tag, Transform parent, params System.Type[] components)
    {
        var go = Make(name, parent, components);
        go.tag = tag;
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        return box;
    }

    /// <summary>The level runs its mission; the player holds the bowl point its prefab has in hand.</summary>
    void Play(int level, GameObject task)
    {
        Level(level, task);
        Engine.Run(0.2f);
        var hands = Player.GetComponent<HandPosition>();
        // Made only after the 0.2 s run, so it is parented to the right hand of the player as it
        // stands once the level has begun.
        hands.PositionforBowl = Make("PositionforBowl", hands.RightHand).transform;
    }

    /// <summary>
    /// Calls the player's handler directly with the collider, so no movement or physics overlap is
    /// needed to reach an item.
    /// </summary>
    void Enter(Collider c) { Player.SendMessage("OnTriggerEnter", c); }

    [Fact]
    public void SocksArePickedAndHandedToHoneyWhoThanksAndTheTaskCompletes()
    {
        GameObject task = null;
        GameObject[] arrows = null;
        Build(() =>
        {
            arrows = new[] { Make("Arrow0"), Make("Arrow1") };
            // Only the first arrow starts active; picking up the socks swaps which one is shown.
            arrows[1].SetActive(false);
            Make("Arrows").AddComponent<ArrowsController>().Arrows = arrows;
            task = Make("Honey", null, typeof(Animator), typeof(SocksTask));
            // The socks are a pickup under Honey, and their DropTask places them at HandPlace
            // under Honey's Hands object.
            Item("Socks", "PickupItem", task.transform, typeof(DropTask)).GetComponent<DropTask>().DropPosition = Make("HandPlace", Make("Hands", task.transform).transform).transform;
            Item("GiveSocks", "dropPlace", task.transform);
        });
        Play(0, task);
        var hints = SingletonForScripts<TutorialManager>.Instance;
        var dialog = hints.Dialog.transform.GetChild(0).gameObject;
        var honey = GameObject.Find("Honey(Clone)");
        var socks = honey.transform.Find("Socks");

        Enter(socks.GetComponent<Collider>());
        Assert.True(refs.PickUp.activeSelf);
        // The socks start the pickSocks animation, unlike the plain pickitem that the book uses.
        Press("pickup", refs.PickUp);
        Assert.True(Player.GetComponent<Animator>().GetBool("pickSocks"));
        Assert.True(arrows[1].activeSelf && !arrows[0].activeSelf);
        // PickInHand is sent the way an animation event would be; it attaches the socks to
        // handPos[1].
        Player.SendMessage("PickInHand");
        Assert.Same(Player.GetComponent<PlayerController>().handPos[1], socks.parent);
        Engine.Run(1.1f);
        // 1.1 s after the pickup, the objective moves on to the chocolate-box text.
        Assert.StartsWith("Find the chocolate box.", Objectives.ObjectiveText.text);

        // At the drop place, the same pickup button starts Honey's pickBottle animation. The next
        // PickInHand moves the socks to HandPlace and opens the thanks dialog.
        Enter(honey.transform.Find("GiveSocks").GetComponent<Collider>());
        Press("pickup", refs.PickUp);
        Assert.True(honey.GetComponent<Animator>().GetBool("pickBottle"));
        Player.SendMessage("PickInHand");
        Assert.Equal("HandPlace", socks.parent.name);
        Assert.True(dialog.activeSelf);
        Assert.Equal("Thanks Honey!", hints.Dialog_Text.text);
        // The task counts as done by 2.1 s, and the dialog closes by 3.1 s.
        Engine.Run(2.1f);
        Assert.Equal(1, TaskNumber);
        Engine.Run(1f);
        Assert.False(dialog.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ActionButtonsFollowWhatIsNearAndUseAndPickupDispatch()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("ChoresTask");
            Item("book", "PickupItem", task.transform, typeof(FindTask));
            var lamp = Item("Lamp", "UseItem", task.transform, typeof(Animator));
            // The lamp's Animator starts disabled, so the assertion after Use shows that using the
            // lamp is what turns it on.
            lamp.GetComponent<Animator>().enabled = false;
            Make("glow", lamp.transform);
        });
        Play(0, task);
        var chores = GameObject.Find("ChoresTask(Clone)").transform;
        var hints = SingletonForScripts<TutorialManager>.Instance;
        var items = Player.GetComponent<InteractionManager>();
        Collider book = chores.Find("book").GetComponent<Collider>(), lamp = chores.Find("Lamp").GetComponent<Collider>();

        // Entering the book shows both the pickup button and its hint and records the book in
        // ToPickUp; leaving it reverses all three.
        Enter(book);
        Assert.True(refs.PickUp.activeSelf && hints.PickUp.activeSelf);
        Assert.Same(book.gameObject, items.ToPickUp);
        Player.SendMessage("OnTriggerExit", book);
        Assert.False(refs.PickUp.activeSelf || hints.PickUp.activeSelf);
        Assert.Null(items.ToPickUp);

        Enter(lamp);
        Assert.True(refs.Use.activeSelf && hints.UseButton.activeSelf);
        // Using the lamp hides both Use buttons, enables its Animator and switches off its
        // collider and its glow child.
        Press("use", refs.Use);
        Assert.False(refs.Use.activeSelf || hints.UseButton.activeSelf);
        Assert.True(lamp.GetComponent<Animator>().enabled);
        Assert.False(lamp.enabled || lamp.transform.Find("glow").gameObject.activeSelf);
        Player.SendMessage("OnTriggerExit", lamp);

        Enter(book);
        Press("pickup", refs.PickUp);
        // The book starts the plain pickitem animation. After PickInHand its collider is disabled,
        // and its FindTask completes the task within 1.1 s.
        Assert.True(Player.GetComponent<Animator>().GetBool("pickitem"));
        Player.SendMessage("PickInHand");
        Assert.False(book.enabled);
        Engine.Run(1.1f);
        Assert.Equal(1, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AWrongItemIsPickedAndPutBackWithoutCompletingAnything()
    {
        GameObject task = null;
        // A wrongItem with a Rigidbody, to check that carrying it changes no task state.
        Build(() => { task = Make("ChoresTask"); Item("OldShoe", "wrongItem", task.transform, typeof(Rigidbody)); });
        Play(0, task);
        var shoe = GameObject.Find("ChoresTask(Clone)").transform.Find("OldShoe");
        string objective = Objectives.ObjectiveText.text;

        Enter(shoe.GetComponent<Collider>());
        Press("pickup", refs.PickUp);
        Player.SendMessage("PickInHand");
        Engine.Run(1.1f);
        // The shoe goes into handPos[1] like the socks, and its Rigidbody is removed while it is
        // held.
        Assert.Same(Player.GetComponent<PlayerController>().handPos[1], shoe.parent);
        Assert.Null(shoe.GetComponent<Rigidbody>());
        // PickUp is switched on by the test so the second press can go through while the shoe is
        // held.
        refs.PickUp.SetActive(true);
        Press("pickup", refs.PickUp);
        Player.SendMessage("PickInHand");
        // The second pickup puts the shoe down at the root and clears ToPickUp. No task completes
        // and the objective text stays the same.
        Assert.Null(shoe.parent);
        Assert.Null(Player.GetComponent<InteractionManager>().ToPickUp);
        Assert.Equal(0, TaskNumber);
        Assert.Equal(objective, Objectives.ObjectiveText.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PlayerWalksRunsAndTurnsOnTheControlsWithTheCameraBehind()
    {
        GameObject task = null;
        Build(() => task = Make("WalkTask"));
        Play(0, task);
        var hints = SingletonForScripts<TutorialManager>.Instance;
        var player = Player.transform;
        var animator = Player.GetComponent<Animator>();
        var cam = GameObject.FindWithTag("MainCamera").transform;
        // At level 0 the first-level tutorial opens on the joystick hint, and the camera's
        // SmoothFollow follows the player's CamFollow point.
        Assert.True(hints.Level1Tutorial.activeSelf && hints.Joystick.activeSelf);
        Assert.Same(Player.GetComponent<PlayerController>().CamFollow, cam.GetComponent<SmoothFollow>().target);

        // Holding Up for 1 s moves the player to z 1.4–1.5 with motion near 1. The joystick hint
        // gives way to the swipe hint, and the camera trails about 2 units behind along z.
        Engine.ButtonHeld("Up", true);
        Engine.Run(1f);
        Assert.InRange(player.position.z, 1.4f, 1.5f);
        Assert.InRange(animator.GetFloat("motion"), 0.95f, 1f);
        Assert.False(hints.Joystick.activeSelf);
        Assert.True(hints.Swipe.activeSelf);
        Assert.InRange(player.position.z - cam.position.z, 1.9f, 2.1f);

        // The run button gets an Image here so that pressing Run can set its sprite, which then
        // becomes walkSprite.
        refs.runButton.AddComponent<Image>();
        Press("Run", refs.runButton);
        Assert.Same(refs.walkSprite, refs.runButton.GetComponent<Image>().sprite);
        // With Horizontal at 5 for 1 s, motion reaches about 2 and the yaw turns to 174–176
        // degrees, about half a turn. The player ends 4–7 units from where it stood, against about
        // 1.5 units for a second of walking.
        Engine.Axis("Horizontal", 5f);
        Engine.Run(1f);
        Assert.InRange(animator.GetFloat("motion"), 1.9f, 2f);
        Assert.InRange(player.eulerAngles.y, 174f, 176f);
        Assert.False(hints.Swipe.activeSelf);
        Assert.InRange(Vector3.Distance(player.position, new Vector3(0, 0, 1.5f)), 4f, 7f);

        // Releasing both inputs stops the player at once: the position is identical after 1 s,
        // while motion eases down below 0.1.
        Engine.ButtonHeld("Up", false);
        Engine.Axis("Horizontal", 0f);
        Vector3 stop = player.position;
        Engine.Run(1f);
        Assert.Equal(stop, player.position);
        Assert.InRange(animator.GetFloat("motion"), 0f, 0.1f);

        // A root object named Ct1 is made before Vertical is set to 0.3. Over the next 0.5 s the
        // player then moves 3.4–3.6 units.
        Make("Ct1");
        Engine.Axis("Vertical", 0.3f);
        Engine.Run(0.5f);
        Assert.InRange(Vector3.Distance(stop, player.position), 3.4f, 3.6f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CameraKeepsBeforeWallsClosesInIndoorsAndTheDoorwayMovesThePlayer()
    {
        GameObject task = null, wall = null, outside = null, inside = null;
        Collider house = null;
        Build(() =>
        {
            task = Make("HomeTask");
            wall = Make("Wall");
            wall.transform.position = new Vector3(0, 0, -1);
            // The wall's box spans z from -1.1 to -0.9, behind the player, with no trigger set.
            wall.AddComponent<BoxCollider>().size = new Vector3(10, 10, 0.2f);
            house = Item("House", "House", null);
            outside = Item("MoveOutSide", "Untagged", null).gameObject;
            inside = Item("MoveInSide", "Untagged", null).gameObject;
            // MoveOutSide stays at the origin and MoveInSide is placed at (20, 0, 20), so each
            // move can be told apart by position.
            inside.transform.position = new Vector3(20, 0, 20);
        });
        Play(4, task);
        refs.Fade.AddComponent<Image>();
        Player.AddComponent<PlayerTrigger>();
        var check = Make("CameraHitCheck", Player.transform, typeof(SphereCollider), typeof(CameraHitCheck));
        var cam = GameObject.FindWithTag("MainCamera").GetComponent<SmoothFollow>();
        // With the wall's face at z -0.9, the camera is held between z -0.75 and -0.65 instead of
        // standing its usual 2 units back.
        Engine.Run(0.1f);
        Assert.InRange(cam.transform.position.z, -0.75f, -0.65f);

        // The wall is disabled so it no longer limits the camera. Inside the House trigger the
        // camera closes to 0.3–0.7 from its target, and on leaving it goes back to about 2.
        wall.SetActive(false);
        check.SendMessage("OnTriggerEnter", house);
        Engine.Run(3f);
        Assert.InRange(Vector3.Distance(cam.transform.position, cam.target.position), 0.3f, 0.7f);
        check.SendMessage("OnTriggerExit", house);
        Engine.Run(3f);
        Assert.InRange(Vector3.Distance(cam.transform.position, cam.target.position), 1.9f, 2.1f);

        // Entering MoveOutSide places the player at MoveInSide's position and shows the fade.
        Enter(outside.GetComponent<Collider>());
        Assert.Equal(inside.transform.position, Player.transform.position);
        Assert.True(refs.Fade.activeSelf);
        // Entering MoveInSide straight after arriving leaves the player where it is, so the move
        // does not bounce back at once.
        Enter(inside.GetComponent<Collider>());
        Assert.Equal(inside.transform.position, Player.transform.position);
        Engine.Run(1.2f);
        Assert.False(refs.Fade.activeSelf);
        // About 5.2 s after the first move, entering MoveInSide does move the player back to
        // MoveOutSide's position at the origin.
        Engine.Run(4f);
        Enter(inside.GetComponent<Collider>());
        Assert.Equal(outside.transform.position, Player.transform.position);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheJarIsCarriedAndSetDownWithBothHandsOnIt()
    {
        GameObject task = null;
        Transform stand = null, right = null;
        Build(() =>
        {
            task = Make("RainTask");
            Item("Glass", "PickupItem", task.transform, typeof(DropTask)).GetComponent<DropTask>().DropPosition = Make("JarPlace", Make("Table", task.transform).transform).transform;
            Item("JarArea", "dropPlace", task.transform);
            stand = Make("DropPosPlayer").transform;
            // The player should be moved to (3, 0, 2) when setting the jar down. The right hand's
            // target sits at (3, 1, 2.5).
            stand.position = new Vector3(3, 0, 2);
            Make("LHand");
            right = Make("RHand").transform;
            right.position = new Vector3(3, 1, 2.5f);
        });
        Play(9, task);
        var animator = Player.GetComponent<Animator>();
        // Switched on before the drop so the IK position and weight checks below have values to
        // read.
        animator.ikPass = true;
        var ik = Player.GetComponent<CharacterIK>();
        var rain = GameObject.Find("RainTask(Clone)").transform;
        var glass = rain.Find("Glass");

        Enter(glass.GetComponent<Collider>());
        Press("pickup", refs.PickUp);
        // At level 9 the glass uses the pickupplant animation, goes into HandPosition.Hand and is
        // scaled to (0.8, 0.9, 0.9) while carried.
        Assert.True(animator.GetBool("pickupplant"));
        Player.SendMessage("PickInHand");
        Assert.Same(Player.GetComponent<HandPosition>().Hand, glass.parent);
        Assert.Equal(new Vector3(0.8f, 0.9f, 0.9f), glass.localScale);
        Engine.Run(1.1f);
        Assert.Equal("Drop jar to pointed area.", Objectives.ObjectiveText.text);

        // At the jar area, pickup moves the player onto DropPosPlayer and turns IK on.
        Enter(rain.Find("JarArea").GetComponent<Collider>());
        Press("pickup", refs.PickUp);
        Assert.Equal(stand.position, Player.transform.position);
        Assert.True(ik.isActiveIK);
        Engine.Run(0.5f);
        // After 0.5 s the right-hand goal sits on RHand with its weight near 0.5. The glass
        // already sits under JarPlace and the objective has moved on.
        Assert.Equal(right.position, animator.GetIKPosition(AvatarIKGoal.RightHand));
        Assert.InRange(animator.GetIKPositionWeight(AvatarIKGoal.RightHand), 0.45f, 0.55f);
        Assert.Equal("JarPlace", glass.parent.name);
        Assert.Equal("Go pick the water", Objectives.ObjectiveText.text);
        // By 1.6 s IK is off, the normal animation is set and the glass is back to unit scale. By
        // 2.6 s the hand weight has reached 0 and the task is done.
        Engine.Run(1.1f);
        Assert.False(ik.isActiveIK);
        Assert.True(animator.GetBool("normal"));
        Assert.Equal(Vector3.one, glass.localScale);
        Engine.Run(1f);
        Assert.Equal(0f, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Assert.Equal(1, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DecorationsAreHungOneAfterAnotherWithTheirPlaceGlowing()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("DecorateTask");
            var places = Wire(Make("Positions", task.transform).AddComponent<DropPlaceTargets>());
            for (int i = 1; i <= 6; i++)
            {
                var deco = Item("Deco" + i, "PickupItem", task.transform, typeof(DropTask));
                deco.GetComponent<DropTask>().DropPosition = Make("Place" + i, places.transform).transform;
                // Only the first decoration's collider starts enabled; all six share the one Shelf
                // drop place.
                deco.enabled = i == 1;
            }
            Item("Shelf", "dropPlace", task.transform);
        });
        Play(4, task);
        var room = GameObject.Find("DecorateTask(Clone)").transform;
        var places = room.GetComponentInChildren<DropPlaceTargets>();
        GameObject[] glows = { places.glow1, places.glow2, places.glow3, places.glow4, places.glow5, places.glow6 };

        // Each decoration's collider must be enabled when its turn comes, so each drop enables the
        // next. Its glow is lit while it is carried and goes out once it is placed at its own
        // Place.
        for (int i = 1; i <= 6; i++)
        {
            var deco = room.Find("Deco" + i);
            Assert.True(deco.GetComponent<BoxCollider>().enabled);
            Enter(deco.GetComponent<Collider>());
            Press("pickup", refs.PickUp);
            Player.SendMessage("PickInHand");
            Assert.True(glows[i - 1].activeSelf);
            Engine.Run(1.1f);
            Enter(room.Find("Shelf").GetComponent<Collider>());
            Press("pickup", refs.PickUp);
            Player.SendMessage("PickInHand");
            Assert.False(glows[i - 1].activeSelf);
            Assert.Equal("Place" + i, deco.parent.name);
            // After the third decoration the objective switches to the flowers text.
            if (i == 3) Assert.Equal("Decorate your home with fresh tulips and daffodils", Objectives.ObjectiveText.text);
        }
        // After the sixth drop the objective bar is hidden, and the task completes within 2.1 s.
        Assert.False(Objectives.Objective.activeSelf);
        Engine.Run(2.1f);
        Assert.Equal(1, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }
}
