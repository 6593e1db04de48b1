// Chores: lunch and the school bus, valentine, bank and donation, homework, electricity,
// clothes, the old man.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class ChoresDTests : LevelTest
{
    /// <summary>
    /// GameObject.Find returns only active objects, so a deactivated or destroyed object also
    /// yields null here; the Assert.False(F(...)) checks rely on that.
    /// </summary>
    static GameObject F(string name) { return GameObject.Find(name); }
    /// <summary>
    /// FindObjectOfType skips inactive objects by default, so this finds the first active component
    /// of type T, or null.
    /// </summary>
    static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    /// <summary>
    /// Returns the object it deactivated, so scene setup can switch a part off and keep using it in
    /// the same expression.
    /// </summary>
    static GameObject Off(GameObject go) { go.SetActive(false); return go; }
    /// <summary>
    /// The on flag sets only whether the BoxCollider is enabled, so an item can start unusable.
    /// Water bottle, cheque, gift shop, later toppings and the table decor all start that way, and
    /// the tests later assert that the collider came on.
    /// </summary>
    static GameObject Trigger(string name, Transform parent, string tag = "UseItem", bool on = true)
    {
        var go = Make(name, parent, typeof(BoxCollider));
        go.tag = tag;
        go.GetComponent<BoxCollider>().enabled = on;
        return go;
    }
    /// <summary>
    /// Turning the bus 90 degrees about Y points its forward axis along +x. The tests place it at x
    /// 150 or 190 and expect it to stop at x 195.
    /// </summary>
    static void Bus(Transform parent, float x)
    {
        var bus = Make("Bus", parent).AddComponent<SchoolBusMove>();
        bus.wheel = new[] { Make("Wheel", bus.transform).AddComponent<WheelRotate>() };
        bus.transform.SetPositionAndRotation(new Vector3(x, 0, 0), Quaternion.Euler(0, 90, 0));
    }
    /// <summary>
    /// The position is set after parenting and is the world position, so every marker here is
    /// placed in world units on the ground plane.
    /// </summary>
    static Transform At(string name, Transform parent, float x, float z)
    {
        var t = Make(name, parent).transform;
        t.position = new Vector3(x, 0, z);
        return t;
    }

    /// <summary>The scene (its task prefabs returned by scene) with the HUD, and the player prefab with
    /// its hand slots and camera points, running the level's first task.</summary>
    void Play(int level, Func<GameObject[]> scene)
    {
        // Filled inside the Build callback and read after it returns, so Level receives exactly
        // the task objects the scene delegate made.
        GameObject[] tasks = null;
        Build(() =>
        {
            tasks = scene();
            foreach (GameObject t in tasks)
            {
                // Each task gets a child named "Jump Indicator" and is registered as a resource
                // under its own name before the level starts.
                Make("Jump Indicator", t.transform);
                Engine.RegisterResource(t.name, t);
            }
        });
        Level(level, tasks);
        // The player object is renamed and given its follow points only after Level has run, then
        // registered under "Player".
        GameObject p = refs.players[0];
        p.name = "DAD";
        Wire(p.GetComponent<HandPosition>());
        Make("CameraFollow", p.transform);
        Make("GirlFollowPoint", p.transform);
        Engine.RegisterResource("Player", p);
        refs.GamePlayUI.SetActive(true);
        // The minimap gets both a Canvas and a CanvasGroup because tests later read Canvas.enabled
        // and CanvasGroup.alpha to see whether a task's UI hid it.
        refs.MiniMapUI.AddComponent<Canvas>();
        refs.MiniMapUI.AddComponent<CanvasGroup>();
        refs.MiniMapUI.SetActive(true);
        // A short run lets the first task start before any test step.
        Engine.Run(0.2f);
    }

    /// <summary>The player walks into a trigger: physics tells both sides.</summary>
    void Enter(GameObject trigger)
    {
        // Unity's default SendMessage logs an error when nothing receives the call. The player
        // side keeps that default, while the trigger side allows objects with no OnTriggerEnter
        // handler.
        Player.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
        trigger.SendMessage("OnTriggerEnter", Player.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    void Use(string name)
    {
        // Entering the trigger first puts the player in range, then the use press acts on it.
        Enter(F(name));
        Press("use", refs.Use);
    }

    /// <summary>The pickup press there and, for an animated pick, the PickInHand animation event.</summary>
    void Pick(GameObject item, bool animated = true)
    {
        Enter(item);
        Press("pickup", refs.PickUp);
        // Only animated picks send the PickInHand animation event to HandPosition. Drops on
        // places, the car and the cake top pass false, so the press alone must finish them.
        if (animated) Send(Player.GetComponent<HandPosition>(), "PickInHand");
        // The 1.1 second run lets any pickup or drop animation settle before the next step.
        Engine.Run(1.1f);
    }

    /// <summary>
    /// The current tutorial dialog text, which the tests compare to the line each task should show.
    /// </summary>
    string Said { get { return SingletonForScripts<TutorialManager>.Instance.Dialog_Text.text; } }

    // The bag, then the water bottle, handed to the girl; she follows to the bus, which starts.
    [Fact]
    public void LunchHandedToTheGirlThenTheBusStarts()
    {
        Play(0, () =>
        {
            var task = Make("Lunch");
            var girl = Make("Girl", task.transform, typeof(CapsuleCollider), typeof(NavMeshAgent), typeof(Animator), typeof(NPCFollow));
            var give = Wire(Trigger("GiveLunch", task.transform, "dropPlace").AddComponent<GiveLunchToChildren>());
            give.bag = Trigger("SchoolBag", task.transform, "PickupItem");
            give.bagPosition = Make("BagPosition", girl.transform);
            give.waterBottle = Trigger("WaterBottle", task.transform, "PickupItem", false);
            // Three arrow objects are given to the ArrowsController for the task's guidance steps.
            task.AddComponent<ArrowsController>().Arrows = new[] { Make("A0", task.transform), Make("A1", task.transform), Make("A2", task.transform) };
            Trigger("BusStart", task.transform, "Untagged").AddComponent<BusStartTrigger>();
            Bus(task.transform, 150);
            At("LevelEndTrigger", task.transform, 0, 10);
            return new[] { task };
        });
        GameObject bag = F("SchoolBag"), bottle = F("WaterBottle"), give = F("GiveLunch");
        Pick(bag);
        // Using the give trigger while holding the bag moves the bag under BagPosition on the
        // girl, and a "glow" object becomes active.
        Pick(give, false);
        Assert.Same(F("BagPosition").transform, bag.transform.parent);
        Assert.True(F("glow"));
        Pick(bottle);
        Pick(give);
        // The bottle ends up as a child of the bag, not of the girl, and the give trigger's
        // collider is switched off.
        Assert.Same(bag.transform, bottle.transform.parent);
        Assert.False(give.GetComponent<BoxCollider>().enabled);
        Assert.Equal("Thanks Mom!\nYou are the best.", Said);
        // objectiveIndex is private, so it is read by name. After both items are given it is
        // expected to be 5.
        Assert.Equal(5, Get<int>(SingletonForScripts<ObjectiveManager>.Instance, "objectiveIndex"));
        var girl = Find<NPCFollow>();
        Assert.True(girl.startWalking);

        // The player enters BusStart first, then the girl. The bus is expected to start only after
        // both have entered.
        Enter(F("BusStart"));
        F("BusStart").SendMessage("OnTriggerEnter", girl.GetComponent<Collider>());
        Engine.Run(12f);
        // The girl walks to LevelEndTrigger at z 10, within 3 units. The bus goes from x 150 to
        // 195, a 45-unit drive, and is stopped by the time 12 seconds have run.
        Assert.Equal(10f, girl.transform.position.z, 3);
        Assert.False(Find<SchoolBusMove>().BusMove);
        Assert.Equal(195f, Find<SchoolBusMove>().transform.position.x, 0.1f);
        Assert.Empty(Engine.Exceptions);
    }

    // Two kids follow the player to the bus stop; the bus leaves with them.
    [Fact]
    public void KidsWalkedToTheBusStopSendTheBusOff()
    {
        Play(0, () =>
        {
            var task = Make("BusStopTask", null, typeof(BusStopTask));
            Trigger("BusStop", task.transform, "BusStop");
            for (int i = 0; i < 2; i++)
                Make("Kid" + i, task.transform, typeof(CapsuleCollider), typeof(NavMeshAgent), typeof(Animator), typeof(SchoolBusNpc)).transform.position = new Vector3(2 * i, 0, 3);
            Bus(task.transform, 190);
            return new[] { task };
        });
        // Player and stop share one position, so after 6 seconds each kid must be within 1 unit of
        // both.
        Player.transform.position = F("BusStop").transform.position = new Vector3(0, 0, 20);
        Engine.Run(6f);
        foreach (SchoolBusNpc kid in UnityEngine.Object.FindObjectsOfType<SchoolBusNpc>())
        {
            Assert.InRange(Vector3.Distance(kid.transform.position, Player.transform.position), 0f, 1f);
            // Each kid enters the stop twice, yet Kids must read 2 and not 4, so a repeated entry
            // by the same kid is not counted again.
            Send(kid, "OnTriggerEnter", F("BusStop").GetComponent<Collider>());
            Send(kid, "OnTriggerEnter", F("BusStop").GetComponent<Collider>());
        }
        Assert.Equal(2, Find<BusStopTask>().Kids);
        Engine.Run(4.1f);
        // The bus moves from x 190 to 195 after the second kid arrives, and the task counter
        // advances to 1.
        Assert.Equal(195f, F("Bus").transform.position.x, 0.1f);
        Assert.Equal(1, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }

    // L18: the player reaches the stop, the bus drives in, opens, the mother boards, it drives on.
    [Fact]
    public void TheBusStopsForTheMotherAndDrivesOn()
    {
        Play(17, () =>
        {
            var task = Make("BusRide");
            var manager = Wire(task.AddComponent<Level18Manager>());
            // The BusController goes on the bus object that Level18Manager's wiring supplies, here
            // with speed 0.5 and a linear curve.
            var drive = manager.bus.AddComponent<BusController>();
            drive.speed = 0.5f;
            // Both keys have tangent 1, so the curve is the straight line from (0,0) to (1,1) and
            // progress maps directly to position.
            drive.curve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
            // The bus runs from z 0 to the stop at z 10, then on to z 30.
            drive.StartPosition = At("From", task.transform, 0, 0);
            drive.MidPositionPosition = At("Stop", task.transform, 0, 10);
            drive.EndPosition = At("To", task.transform, 0, 30);
            drive.tyres = new[] { Make("Tyre", drive.transform).transform };
            var door = manager.bus.AddComponent<DoorOpener>();
            door.TaskName = "BusDoor";
            // "Open" sits 1 unit along x from the door's pivot. The test later expects the BusDoor
            // mesh at exactly that position.
            At("Open", door.transform, 1, 0);
            Make("Close", door.transform);
            door.speed = 2;
            Make("Door", door.transform).AddComponent<DoorMesh>().Name = "BusDoor";
            manager.NpcMom.AddComponent<Animator>();
            var walk = manager.NpcMom.AddComponent<MoveAtPath>();
            walk.speed = 2;
            walk.path = new[] { At("ToBus", task.transform, 0, 10) };
            // The mother starts 3 units from ToBus (0,0,10). At walk speed 2 that path takes 1.5
            // seconds.
            manager.NpcMom.transform.position = new Vector3(3, 0, 10);
            manager.lookatCam = Off(Make("LookCam", task.transform)).AddComponent<UnityStandardAssets.Cameras.LookatTarget>();
            Make("SwitchCam", task.transform, typeof(BoxCollider));
            return new[] { task };
        });
        F("MenuBar").AddComponent<MenuManager>();
        // Entering SwitchCam is expected to hide the menu bar and turn off PlayerController.
        Enter(F("SwitchCam"));
        Assert.False(F("MenuBar"));
        Assert.False(Player.GetComponent<PlayerController>().enabled);
        var bus = F("bus");
        // After 2.6 seconds the bus stands at the stop, z 10 within 0.5, with its door open.
        Engine.Run(2.6f);
        Assert.Equal(10f, bus.transform.position.z, 0.5f);
        Assert.Equal(F("Open").transform.position, F("BusDoor").transform.position);
        Engine.Run(1.1f);
        // About a second later the mother is parented to the bus. That is how boarding is checked.
        Assert.Same(bus.transform, F("NpcMom").transform.parent);
        Engine.Run(3f);
        // Three more seconds bring the bus to the end point at z 30 and complete the task.
        Assert.Equal(30f, bus.transform.position.z, 0.5f);
        Assert.Equal(1, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }

    // The girl asks for help with her homework; each picture piece is dragged to its slot.
    static readonly string[] Pieces = { "bird", "squirrel", "cloud", "window", "fence", "ladder", "lac", "tyre" };

    void Homework()
    {
        Play(14, () =>
        {
            var room = Make("GirlRoom", null, typeof(complete_homework));
            Trigger("homework", room.transform);
            var game = Make("outdoor_game", null, typeof(Canvas));
            game.AddComponent<manage_DRAG_N_DROP>().tutorial = Make("tutorial", game.transform);
            // Slot i is placed at x 100 + 50i, so bird is at 100, squirrel at 150 and so on up to
            // tyre at 450.
            for (int i = 0; i < Pieces.Length; i++)
            {
                Make(Pieces[i], game.transform, typeof(RectTransform), typeof(Image));
                At(Pieces[i] + "_place", game.transform, 100 + 50 * i, 0);
            }
            // The minigame canvas is registered under this resource path. Using the homework
            // trigger brings up its instance, which the tests find as "outdoor_game(Clone)".
            Engine.RegisterResource("VDAD2/outdoor_game", game);
            return new[] { room };
        });
        Use("homework");
        Engine.Run(2.1f);
    }

    /// <summary>A piece pressed (so selected), dragged to a point and dropped.</summary>
    void Drag(string piece, float x, float z)
    {
        // The piece is made the EventSystem's selected object before Drag runs, and the mouse
        // position is then set to the drop point.
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(F(piece));
        Engine.MousePosition(new Vector3(x, 0, z));
        Find<manage_DRAG_N_DROP>().Drag();
        Find<manage_DRAG_N_DROP>().OnDrop();
        // One frame lets the drop's result show before the next piece or assertion.
        Engine.Frame();
    }

    [Fact]
    public void HomeworkPiecesDraggedToTheirSlotsCompleteTheTask()
    {
        Homework();
        Assert.True(F("outdoor_game(Clone)"));
        // While the minigame is up, the gameplay HUD is inactive and the minimap CanvasGroup is
        // fully transparent.
        Assert.False(refs.GamePlayUI.activeSelf);
        Assert.Equal(0f, refs.MiniMapUI.GetComponent<CanvasGroup>().alpha);
        for (int i = 0; i < Pieces.Length; i++)
            Drag(Pieces[i], 112 + 50 * i, -15);
        Engine.Frame();
        Assert.False(F("outdoor_game(Clone)"));
        Assert.Equal(1, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AHomeworkPieceDroppedAwayFromItsSlotGoesBack()
    {
        Homework();
        // Bird's slot is at x 100. A drop at 115 is 15 and 15 off, about 21.2 units, and the piece
        // is expected back at anchoredPosition zero. Dropping it still removes the tutorial
        // object, and the task stays at 0.
        Drag("bird", 115, -15);
        Assert.Equal(Vector2.zero, F("bird").GetComponent<RectTransform>().anchoredPosition);
        Assert.False(F("tutorial"));
        Assert.Equal(0, TaskNumber);
    }

    // The main supply opens the wiring puzzle; every house's wires are turned until connected.
    [Fact]
    public void ConnectingEveryHouseRestoresTheElectricity()
    {
        Play(15, () =>
        {
            var supply = Make("PowerHouse");
            supply.AddComponent<restoring_electricity>().lightUp = Make("lightUp", supply.transform);
            Trigger("main_supply", supply.transform);
            Make("SparksElectrical", supply.transform);
            var board = Make("restore_power 1", null, typeof(Canvas));
            var puzzle = Wire(board.AddComponent<handle_Connectivity>());
            puzzle.soundEffect = Make("spark", board.transform, typeof(AudioSource));
            Make("help_Panel", board.transform);
            // Each house gets two wire buttons, all marked as part of the path, so the puzzle has
            // eight wires.
            Func<GameObject[]> wires = () => Enumerable.Range(0, 2).Select(i =>
            {
                var w = Make("Wire", board.transform, typeof(Image), typeof(Button));
                var pipe = w.AddComponent<PipeObject>();
                pipe.isPartOfPath = true;
                pipe.connected = Blank();
                return w;
            }).ToArray();
            puzzle.house1_wires = wires(); puzzle.house2_wires = wires(); puzzle.house3_wires = wires(); puzzle.house4_wires = wires();
            foreach (GameObject h in new[] { puzzle.H1, puzzle.H2, puzzle.H3, puzzle.H4 }) h.AddComponent<Image>();
            var path = new[] { At("P0", board.transform, 0, 0), At("P1", board.transform, 40, 0) };
            puzzle.effect_particles = Enumerable.Range(0, 4).Select(i =>
            {
                // Four particle effects start inactive, and all share the same two-point path from
                // x 0 to x 40.
                var e = Off(Make("Effect", board.transform)).AddComponent<move_particles>();
                e.path1 = e.path2 = e.path3 = e.path4 = path;
                e.particles = Make("particles", e.transform).transform;
                return e;
            }).ToArray();
            Engine.RegisterResource("VDAD2/restore_power 1", board);
            return new[] { supply };
        });
        Use("main_supply");
        // Using the main supply is expected to hide lightUp and disable the minimap Canvas once
        // the board is up.
        Engine.Run(0.6f);
        Assert.False(F("lightUp"));
        Assert.False(refs.MiniMapUI.GetComponent<Canvas>().enabled);
        var board = Find<handle_Connectivity>();
        board.closeTutorial();
        // Only wires whose Image takes raycasts are clicked. Each such wire is clicked at least
        // once, then again until its PipeObject reports connected.
        foreach (GameObject w in board.house1_wires.Concat(board.house2_wires).Concat(board.house3_wires).Concat(board.house4_wires))
            if (w.GetComponent<Image>().raycastTarget)
                do w.GetComponent<Button>().onClick.Invoke(); while (!w.GetComponent<PipeObject>().isConnected);
        // With every house connected, H3's image is expected to show the lighted-houses sprite.
        Assert.True(board.house1 && board.house2 && board.house3 && board.house4);
        Assert.Same(board.lightedHouses, board.H3.GetComponent<Image>().sprite);
        Engine.Run(1f);
        // A second later no effect particle still has a house flag set, the spark sound is
        // disabled and the help panel is gone.
        Assert.DoesNotContain(board.effect_particles, e => e.house1 || e.house2 || e.house3 || e.house4);
        Assert.False(board.soundEffect.GetComponent<AudioSource>().enabled);
        Assert.False(F("help_Panel"));
        Engine.Run(3.1f);
        // Unity objects compare false once destroyed, so this checks that the board itself has
        // been removed after 3.1 more seconds.
        Assert.False(board);
        Assert.False(F("SparksElectrical"));
        Assert.Equal(1, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }

    // Into the car, drive and park at the bank, walk in, the cheque, the gift to the car, the orphanage.
    [Fact]
    public void BankAndDonationRunToLevelComplete()
    {
        Play(16, () =>
        {
            // An empty target list is supplied for LevelTargets, as in the valentine test.
            Make("Targets").AddComponent<LevelTargets>().targets = new Transform[0];
            Make("Spawner", null, typeof(ITSCarSpawnerController));
            var playerCar = Make("player_car", null, typeof(Rigidbody), typeof(BoxCollider));
            var shop = Trigger("gift_shop_donation", null, "UseItem", false);
            Off(Make("Marker", shop.transform));
            var gifts = Wire(Make("GiftDesk").AddComponent<chocolate_box_handling>());
            gifts.box = Trigger("chocolate_box_Bowl", null, "PickupItem");
            gifts.box.AddComponent<DropTask>().DropPosition = Off(Make("Seat", playerCar.transform)).transform;
            // The marker's parent is the chocolate box, so this deactivates the box itself. It has
            // to be active again before the test can find and pick it.
            Off(Make("Marker", gifts.box.transform).transform.parent.gameObject);
            gifts.level_car_obj = playerCar;
            gifts.giftshop = shop;

            var car = Make("CarTask");
            Wire(Trigger("CarTrigger", car.transform, "Untagged").AddComponent<trigger_drivescene_lvl5_1>()).arrow.SetActive(true);
            var door = Trigger("CarDoor", car.transform).AddComponent<DoorOpener>();
            door.TaskName = "level5_DRIVEtObANK";
            Make("Open", door.transform);
            Make("Close", door.transform);
            var mesh = Make("DoorMesh", car.transform);
            mesh.AddComponent<DoorMesh>().Name = "CarDoorMesh";
            Make("Handle", mesh.transform);

            var drive = Make("Drive");
            Wire(drive.AddComponent<drive2bank_2>());
            var park = Wire(Trigger("Parking", drive.transform, "Untagged").AddComponent<isParked>());
            park.car = playerCar.GetComponent<Rigidbody>();
            park.tolerate_rate = 4;
            Make("parking_glow", drive.transform);

            var walk = Make("BankWalk", null, typeof(NavMeshAgent), typeof(Animator));
            Wire(walk.AddComponent<enter_Bankl>()).goal.position = new Vector3(0, 0, 5);
            Off(Make("Fireworks", Make("LevelCompleteFirework2", walk.transform).transform));

            var bank = Make("Bank");
            var cheque = Wire(bank.AddComponent<giving_checque>());
            cheque.cheque = Trigger("checque", bank.transform, "PickupItem", false);
            // Likewise the cheque object itself starts inactive, with its collider also off.
            Off(Make("Marker", cheque.cheque.transform).transform.parent.gameObject);
            cheque.giftshop = shop;
            Trigger("bankwindow", bank.transform);

            var orphan = Make("Orphanage");
            var view = Wire(orphan.AddComponent<HANDLING_DONATION_VIEW>());
            view.boys = new[] { Make("Boy", orphan.transform, typeof(NavMeshAgent), typeof(Animator)) };
            view.endparticles = new[] { Off(Make("Sparkle", orphan.transform)), Off(Make("Sparkle", orphan.transform)) };
            var home = Trigger("orphan_home", orphan.transform);
            Make("Glow0", home.transform);
            Make("Glow1", home.transform);
            // Five tasks in order: car, drive, walk, bank, orphanage. TaskNumber climbs from 1 to
            // 5 as each one completes.
            return new[] { car, drive, walk, bank, orphan };
        });
        Enter(F("CarTrigger"));
        // Entering the car trigger is expected to deactivate its arrow.
        Assert.False(F("arrow"));
        // Using the car door is expected to turn on the player's IK and, 4.5 seconds later,
        // complete the first task.
        Use("CarDoor");
        Assert.True(Player.GetComponent<CharacterIK>().isActiveIK);
        Engine.Run(4.5f);
        Assert.Equal(1, TaskNumber);
        Assert.True(F("player"));

        Engine.Run(8f);
        Assert.True(refs.CarUI.activeSelf);
        GameObject playerCar = F("player_car"), park = F("Parking");
        // While driving, the player car carries the TrafficPlayer tag and the car UI is active.
        Assert.Equal("TrafficPlayer", playerCar.tag);
        // The car is moved onto the parking spot before the trigger message, so the parking check
        // sees it in place.
        playerCar.transform.position = park.transform.position;
        park.SendMessage("OnTriggerEnter", playerCar.GetComponent<Collider>());
        Engine.Run(0.2f);
        Assert.Equal(2, TaskNumber);

        // The walk into the bank takes up to 12.2 seconds and turns on the Fireworks object.
        Engine.Run(12.2f);
        Assert.Equal(3, TaskNumber);
        Assert.True(F("Fireworks"));

        Engine.Run(3f);
        Use("bankwindow");
        Assert.Equal("Hello Sir, Here Are Your Money.", Said);
        Engine.Run(3.1f);
        // After the bank dialog and 3.1 seconds, the cheque is active with its collider on.
        Assert.True(F("checque").GetComponent<BoxCollider>().enabled);
        Use("gift_shop_donation");
        Engine.Run(5.1f);
        // The box is picked without the animation event, then dropped on the car. The Seat under
        // the car is expected to become active.
        Pick(F("chocolate_box_Bowl"), false);
        Assert.True(F("Seat"));
        Pick(playerCar, false);
        Assert.Equal(4, TaskNumber);

        Engine.Run(3.1f);
        Use("orphan_home");
        Engine.Run(4.1f);
        // Using the orphan home is expected to activate a Sparkle and end the level's last task.
        Assert.True(F("Sparkle"));
        Assert.Equal(5, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }

    // The use button at the kerb walks the old man across, the player beside him.
    [Fact]
    public void TheOldManIsHelpedAcrossTheRoad()
    {
        Play(8, () =>
        {
            var task = Make("Crossing");
            var help = task.AddComponent<HelpOldMan>();
            help.oldMan = Make("OldMan", task.transform, typeof(Animator)).transform;
            // The old man walks from the kerb at z 2 to the far side at z 8. At speed 2 those 6
            // units take 3 seconds, inside the 4.1 second run.
            help.path = new[] { At("Kerb", task.transform, 0, 2), At("FarSide", task.transform, 0, 8) };
            help.speed = 2;
            Trigger("StartTrigger", task.transform);
            return new[] { task };
        });
        Use("StartTrigger");
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Engine.Run(4.1f);
        // The player moves alongside him and is expected to end at z 8 within 0.1, with the
        // level's second dialog line shown.
        Assert.Equal(8f, Player.transform.position.z, 0.1f);
        Assert.Equal(Dialogues.leve9String2, Said);
        Engine.Run(3f);
        Assert.Equal(1, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }

    // The cupboard opens on the clothes; a click on one dresses the boy, Done ends the task.
    [Fact]
    public void ClothesPickedInTheCupboardCompleteTheTask()
    {
        Play(0, () =>
        {
            var task = Make("WinterMorning");
            var manager = Wire(task.AddComponent<Level1Manager>());
            manager.npcFollow = Make("Kid", task.transform, typeof(NavMeshAgent), typeof(Animator)).AddComponent<NPCFollow>();
            manager.boyMaterial = new Material((Shader)null);
            var door = Trigger("CupboardDoor", task.transform).AddComponent<DoorOpener>();
            door.TaskName = "CupboardDRoom";
            Make("Open", door.transform);
            Make("Close", door.transform);
            Make("Handle", Make("Mesh", task.transform, typeof(DoorMesh)).transform);
            var dress = Make("Sweater", manager.cupboard.transform, typeof(BoxCollider)).AddComponent<Dress>();
            dress.texture = new Texture2D(4, 4);
            dress.targetMaterial = manager.boyMaterial;
            var select = Make("SelectCloth").AddComponent<SelectedCloth>();
            // The Done button starts inactive and is expected to appear only after a cloth is
            // clicked.
            select.DoneButton = Off(Make("Done", select.transform));
            // The cloth selection UI is registered under this resource path for the cupboard step
            // to bring up.
            Engine.RegisterResource("ui_winterStory/SelectCloth", select.gameObject);
            return new[] { task };
        });
        Use("CupboardDoor");
        Engine.Run(3.1f);
        // Opening the cupboard is expected to disable the main camera after 3.1 seconds.
        Assert.False(F("Main Camera").GetComponent<Camera>().enabled);
        var dress = Find<Dress>();
        // Clicking the sweater puts its texture onto the shared boy material, the same Material
        // object the manager holds.
        Send(dress, "OnMouseDown");
        Assert.Same(dress.texture, dress.targetMaterial.mainTexture);
        Assert.True(F("Done"));
        Find<SelectedCloth>().DoneSelection();
        // DoneSelection is expected to remove the sweater and complete the task.
        Assert.False(F("Sweater"));
        Assert.Equal(1, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }

    // Toppings and candles on the cake, the wife led to the surprise; then the cake is cut.
    [Fact]
    public void TheValentineSurpriseEndsWithTheCakeCut()
    {
        Play(12, () =>
        {
            Make("Targets").AddComponent<LevelTargets>().targets = new Transform[0];
            var t = Make("Surprise", null, typeof(MakeCake), typeof(follow_Husband_surprise));
            var cake = Wire(Make("cake", t.transform, typeof(BoxCollider)).AddComponent<decorate_cake>());
            cake.mat = Enumerable.Range(0, 3).Select(i => new Material((Shader)null)).ToArray();
            foreach (GameObject l in new[] { cake.L1, cake.L2, cake.L3 }) l.AddComponent<MeshRenderer>();
            t.GetComponent<follow_Husband_surprise>().wife = cake.wife = Make("wife", t.transform, typeof(BoxCollider), typeof(Animator), typeof(NavMeshAgent));
            var top = Trigger("CakeTop", cake.transform, "dropPlace");
            foreach (string c in new[] { "BLUE", "PINK", "YELLOW" })
            {
                // Only the BLUE bottle starts with an enabled collider, so the three toppings must
                // be picked and dropped in order BLUE, PINK, YELLOW.
                var b = Trigger(c + "_bottle_toppings", t.transform, "PickupItem", c == "BLUE");
                b.AddComponent<DropTask>().DropPosition = top.transform;
                Off(Make("Marker", b.transform));
            }
            Off(Make("Marker", Trigger("table_decor_cake", t.transform, "Untagged", false).transform));
            // The card is on the table: the candles are next.
            var candles = Trigger("Candles", t.transform, "PickupItem");
            // The marker's parent is candles_pos, so the candles drop onto candles_pos itself.
            candles.AddComponent<DropTask>().DropPosition = Make("Marker", Trigger("candles_pos", t.transform, "dropPlace").transform).transform.parent;
            // The surprise trigger starts with its collider off, and its levelend refers to a
            // table at z 5.
            Trigger("surprise", t.transform, "Untagged", false).AddComponent<levelend>().table = At("Table", t.transform, 0, 5);
            var party = Make("Celebrate", null, typeof(celebrate_valentine));
            Make("Husband", party.transform, typeof(Animator), typeof(CharacterIK)).AddComponent<cut_cake>().cake_pos = party.transform;
            return new[] { t, party };
        });
        var cake = Find<decorate_cake>();
        foreach (string c in new[] { "BLUE", "PINK", "YELLOW" })
        {
            Pick(F(c + "_bottle_toppings"));
            Pick(F("CakeTop"), false);
        }
        // After three toppings, layer L3 shows the third material, the cake becomes a pickup item
        // and the table decor's collider comes on.
        Assert.Same(cake.mat[2], cake.L3.GetComponent<Renderer>().sharedMaterial);
        Assert.Equal("PickupItem", cake.tag);
        Assert.True(F("table_decor_cake").GetComponent<BoxCollider>().enabled);
        Pick(F("Candles"));
        Pick(F("candles_pos"));
        Assert.True(cake.candles.activeSelf);
        // Using the wife after the candles are placed makes her follow the husband within 2.1
        // seconds.
        Use("wife");
        Engine.Run(2.1f);
        Assert.True(Find<follow_Husband_surprise>().move);
        Enter(F("surprise"));
        Assert.Equal(1, TaskNumber);
        // After the cut-cake sequence, the HUD is hidden, the player's scale is back to one and
        // the second task is done.
        Engine.Run(8.2f);
        Assert.False(refs.GamePlayUI.activeSelf);
        Assert.Equal(Vector3.one, Player.transform.localScale);
        Assert.Equal(2, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }
}
