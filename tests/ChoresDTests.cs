// Chores H23-H29: lunch and the school bus, the valentine surprise, the bank and the donation,
// the homework puzzle, restoring electricity, the clothes and helping the old man across.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChoresDTests : LevelTest
{
    static readonly string[] Pieces = { "bird", "squirrel", "cloud", "window", "fence", "ladder", "lac", "tyre" };

    static GameObject Trigger(string name, Transform parent, string tag = "UseItem")
    {
        var go = Make(name, parent, typeof(BoxCollider));
        go.tag = tag;
        return go;
    }

    /// <summary>The level with the scene's HUD objects, running its first task.</summary>
    void Play(int level, params GameObject[] tasks)
    {
        Level(level, tasks);
        quest.currentTask = null; // Wire's placeholder: the scene holds no task before the first
        Build(() => Make("Jump Indicator"));
        var dialog = SingletonForScripts<TutorialManager>.Instance.Dialog;
        dialog.SetActive(true);
        Make("Bubble", dialog.transform).SetActive(false);
        refs.GamePlayUI.SetActive(true);
        refs.MiniMapUI.AddComponent<Canvas>();
        refs.MiniMapUI.AddComponent<CanvasGroup>();
        refs.MiniMapUI.SetActive(true);
        Engine.Run(0.2f);
    }

    /// <summary>The player walks into a trigger: physics tells both sides.</summary>
    void Enter(GameObject trigger)
    {
        Player.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
        trigger.SendMessage("OnTriggerEnter", Player.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    // H26: the girl asks for help, the puzzle opens, each piece dragged to its slot.
    GameObject Homework()
    {
        GameObject room = null;
        Build(() =>
        {
            room = Make("GirlRoom", null, typeof(complete_homework));
            Trigger("homework", room.transform);
            var game = Make("outdoor_game", null, typeof(Canvas));
            game.AddComponent<manage_DRAG_N_DROP>().tutorial = Make("tutorial", game.transform);
            for (int i = 0; i < Pieces.Length; i++)
            {
                Make(Pieces[i], game.transform, typeof(RectTransform), typeof(Image));
                Make(Pieces[i] + "_place", game.transform, typeof(RectTransform)).transform.position = new Vector3(100 + 50 * i, 300, 0);
            }
            Engine.RegisterResource("VDAD2/outdoor_game", game);
        });
        Play(14, room);
        Enter(GameObject.Find("homework"));
        Press("use", refs.Use);
        Engine.Run(2.1f);
        return GameObject.Find("outdoor_game(Clone)");
    }

    void DragPiece(string piece, Vector3 to)
    {
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(GameObject.Find(piece));
        Engine.MousePosition(to);
        var puzzle = UnityEngine.Object.FindObjectOfType<manage_DRAG_N_DROP>();
        puzzle.Drag();
        puzzle.OnDrop();
        Engine.Frame();
    }

    [Fact]
    public void HomeworkPiecesDraggedToTheirSlotsCompleteTheTask()
    {
        GameObject game = Homework();
        Assert.NotNull(game);
        Assert.False(refs.GamePlayUI.activeSelf);
        Assert.Equal(0f, refs.MiniMapUI.GetComponent<CanvasGroup>().alpha);

        for (int i = 0; i < Pieces.Length; i++)
            DragPiece(Pieces[i], new Vector3(112 + 50 * i, 285, 0));
        Engine.Frame();
        Assert.Null(GameObject.Find("outdoor_game(Clone)"));
        Assert.Equal(1, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AHomeworkPieceDroppedAwayFromItsSlotGoesBack()
    {
        Homework();
        DragPiece("bird", new Vector3(115, 285, 0));
        var bird = GameObject.Find("bird").GetComponent<RectTransform>();
        Assert.Equal(Vector2.zero, bird.anchoredPosition);
        Assert.False(GameObject.Find("tutorial"));
        Assert.Equal(0, TaskNumber);
    }

    // H27: the main supply opens the wiring puzzle; every house's wires turned until connected.
    [Fact]
    public void ConnectingEveryHouseRestoresTheElectricity()
    {
        GameObject supply = null;
        handle_Connectivity puzzle = null;
        Build(() =>
        {
            supply = Make("PowerHouse");
            supply.AddComponent<restoring_electricity>().lightUp = Make("lightUp", supply.transform);
            Trigger("main_supply", supply.transform);
            Make("SparksElectrical", supply.transform);
            var board = Make("restore_power 1", null, typeof(Canvas));
            puzzle = board.AddComponent<handle_Connectivity>();
            puzzle.lightedHouses = Blank();
            puzzle.soundEffect = Make("spark", board.transform, typeof(AudioSource));
            Make("help_Panel", board.transform);
            Func<int, GameObject[]> wires = h => Enumerable.Range(0, 2).Select(i =>
            {
                var w = Make("Wire" + h + i, board.transform, typeof(RectTransform), typeof(Image), typeof(Button));
                var pipe = w.AddComponent<PipeObject>();
                pipe.isPartOfPath = true;
                pipe.connected = Blank();
                return w;
            }).ToArray();
            puzzle.house1_wires = wires(1); puzzle.house2_wires = wires(2);
            puzzle.house3_wires = wires(3); puzzle.house4_wires = wires(4);
            puzzle.H1 = Make("H1", board.transform, typeof(Image)); puzzle.H2 = Make("H2", board.transform, typeof(Image));
            puzzle.H3 = Make("H3", board.transform, typeof(Image)); puzzle.H4 = Make("H4", board.transform, typeof(Image));
            puzzle.effect_particles = Enumerable.Range(0, 4).Select(i =>
            {
                var e = Make("Effect" + i, board.transform).AddComponent<move_particles>();
                var path = new[] { Make("P0", e.transform.parent).transform, Make("P1", e.transform.parent).transform };
                path[1].localPosition = new Vector3(40, 0, 0);
                e.path1 = e.path2 = e.path3 = e.path4 = path;
                e.particles = Make("particles", e.transform).transform;
                e.gameObject.SetActive(false);
                return e;
            }).ToArray();
            Engine.RegisterResource("VDAD2/restore_power 1", board);
        });
        Play(15, supply);
        Enter(GameObject.Find("main_supply"));
        Press("use", refs.Use);
        Engine.Run(0.6f);
        Assert.False(GameObject.Find("lightUp"));
        Assert.False(refs.MiniMapUI.GetComponent<Canvas>().enabled);
        puzzle = UnityEngine.Object.FindObjectOfType<handle_Connectivity>();
        puzzle.closeTutorial();

        foreach (GameObject w in puzzle.house1_wires.Concat(puzzle.house2_wires).Concat(puzzle.house3_wires).Concat(puzzle.house4_wires))
        {
            if (!w.GetComponent<Image>().raycastTarget) continue;
            do w.GetComponent<Button>().onClick.Invoke(); while (!w.GetComponent<PipeObject>().isConnected);
        }
        Assert.True(puzzle.house1 && puzzle.house2 && puzzle.house3 && puzzle.house4);
        Assert.Equal(puzzle.lightedHouses, puzzle.H3.GetComponent<Image>().sprite);
        Assert.Equal(4, puzzle.effect_particles.Count(e => e.gameObject.activeSelf));
        Engine.Run(1f);
        Assert.DoesNotContain(puzzle.effect_particles, e => e.house1 || e.house2 || e.house3 || e.house4);
        Assert.False(puzzle.soundEffect.GetComponent<AudioSource>().enabled);
        Assert.Null(GameObject.Find("help_Panel"));
        Engine.Run(3.1f);
        Assert.False(puzzle);
        Assert.Null(GameObject.Find("SparksElectrical"));
        Assert.Equal(1, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>The player's pickup press and, for an animated pick, the animation's PickInHand event.</summary>
    void Pick(GameObject item, bool animated = true)
    {
        Enter(item);
        Press("pickup", refs.PickUp);
        if (animated) Send(Player.GetComponent<HandPosition>(), "PickInHand");
        Engine.Run(1.1f);
    }

    // H23: the bag, then the water bottle, handed to the girl; she follows to the bus, which starts.
    [Fact]
    public void LunchHandedToTheGirlThenTheBusStarts()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("Lunch");
            var girl = Make("Girl", task.transform, typeof(CapsuleCollider), typeof(UnityEngine.AI.NavMeshAgent), typeof(Animator), typeof(NPCFollow));
            var give = Trigger("GiveLunch", task.transform, "dropPlace").AddComponent<GiveLunchToChildren>();
            give.bag = Trigger("SchoolBag", task.transform, "PickupItem");
            give.bagPosition = Make("BagPosition", girl.transform);
            give.waterBottle = Trigger("WaterBottle", task.transform, "PickupItem");
            give.waterBottle.GetComponent<BoxCollider>().enabled = false;
            Wire(give);
            task.AddComponent<ArrowsController>().Arrows = new[] { Make("A0", task.transform), Make("A1", task.transform), Make("A2", task.transform) };
            Trigger("BusStart", task.transform, "Untagged").AddComponent<BusStartTrigger>();
            var bus = Make("Bus", task.transform).AddComponent<SchoolBusMove>();
            bus.wheel = new[] { Make("Wheel", bus.transform).AddComponent<WheelRotate>() };
            bus.transform.SetPositionAndRotation(new Vector3(150, 0, 0), Quaternion.Euler(0, 90, 0));
            Make("LevelEndTrigger", task.transform).transform.position = new Vector3(0, 0, 10);
        });
        Play(0, task);
        Wire(Player.GetComponent<HandPosition>());
        Make("GirlFollowPoint", Player.transform);
        GameObject bag = GameObject.Find("SchoolBag"), bottle = GameObject.Find("WaterBottle"), give = GameObject.Find("GiveLunch");

        Pick(bag);
        Assert.True(Player.GetComponent<HandPosition>().Grabed);
        Pick(give, false);
        Assert.Same(GameObject.Find("BagPosition").transform, bag.transform.parent);
        Assert.True(GameObject.Find("glow"));
        Pick(bottle);
        Pick(give);
        Assert.Same(bag.transform, bottle.transform.parent);
        Assert.False(give.GetComponent<BoxCollider>().enabled);
        Assert.Equal("Thanks Mom!\nYou are the best.", SingletonForScripts<TutorialManager>.Instance.Dialog_Text.text);
        Assert.Equal(5, Get<int>(SingletonForScripts<ObjectiveManager>.Instance, "Number"));
        Assert.True(GameObject.Find("A2"));
        var girl = UnityEngine.Object.FindObjectOfType<NPCFollow>();
        Assert.True(girl.startWalking);

        var start = GameObject.Find("BusStart");
        Enter(start);
        start.SendMessage("OnTriggerEnter", girl.GetComponent<Collider>());
        Assert.True(girl.BusCheck);
        Engine.Run(12f);
        Assert.Equal(new Vector3(0, 0, 10), girl.transform.position);
        var bus = GameObject.Find("Bus").GetComponent<SchoolBusMove>();
        Assert.False(bus.BusMove);
        Assert.InRange(bus.transform.position.x, 195f, 195.1f);
        Assert.Empty(Engine.Exceptions);
    }

    // H23: two kids follow the player to the bus stop; the bus leaves with them.
    [Fact]
    public void KidsWalkedToTheBusStopSendTheBusOff()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("BusStopTask", null, typeof(BusStopTask));
            Trigger("BusStop", task.transform, "BusStop").transform.position = new Vector3(0, 0, 20);
            for (int i = 0; i < 2; i++)
                Make("Kid" + i, task.transform, typeof(CapsuleCollider), typeof(UnityEngine.AI.NavMeshAgent), typeof(Animator), typeof(SchoolBusNpc))
                    .transform.position = new Vector3(2 * i, 0, 3);
            var bus = Make("Bus", task.transform).AddComponent<SchoolBusMove>();
            bus.wheel = new WheelRotate[0];
            bus.transform.SetPositionAndRotation(new Vector3(190, 0, 0), Quaternion.Euler(0, 90, 0));
        });
        Play(1, task);
        Player.transform.position = new Vector3(0, 0, 20);
        Engine.Run(6f);
        var stop = GameObject.Find("BusStop").GetComponent<Collider>();
        foreach (SchoolBusNpc kid in UnityEngine.Object.FindObjectsOfType<SchoolBusNpc>())
        {
            Assert.InRange(Vector3.Distance(kid.transform.position, Player.transform.position), 0f, 1f);
            Send(kid, "OnTriggerEnter", stop);
            Send(kid, "OnTriggerEnter", stop);
        }
        Assert.Equal(2, UnityEngine.Object.FindObjectOfType<BusStopTask>().Kids);
        Engine.Run(1.1f);
        Assert.True(GameObject.Find("Bus").GetComponent<SchoolBusMove>().BusMove);
        Engine.Run(3f);
        Assert.Equal(195f, GameObject.Find("Bus").transform.position.x, 0.1f);
        Assert.Equal(1, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }

    // H23 (L18): the player reaches the stop, the bus drives in, the mother boards, the bus leaves.
    [Fact]
    public void TheBusStopsForTheMotherAndDrivesOn()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("BusRide");
            var manager = task.AddComponent<Level18Manager>();
            var bus = Make("Bus", task.transform);
            var drive = bus.AddComponent<BusController>();
            drive.speed = 0.5f;
            drive.curve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
            drive.StartPosition = Make("BusStart", task.transform).transform;
            drive.MidPositionPosition = Make("BusMid", task.transform).transform;
            drive.MidPositionPosition.position = new Vector3(0, 0, 10);
            drive.EndPosition = Make("BusEnd", task.transform).transform;
            drive.EndPosition.position = new Vector3(0, 0, 30);
            drive.tyres = new[] { Make("Tyre", bus.transform).transform };
            var door = bus.AddComponent<DoorOpener>();
            door.TaskName = "BusDoor";
            door.OpenPosition = Make("Open", bus.transform).transform;
            door.ClosePosition = Make("Close", bus.transform).transform;
            door.speed = 2;
            Make("Door", bus.transform).AddComponent<DoorMesh>().Name = "BusDoor";
            bus.SetActive(false);
            manager.bus = bus;
            manager.NpcMom = Make("Mom", task.transform, typeof(Animator));
            var walk = manager.NpcMom.AddComponent<MoveAtPath>();
            walk.speed = 2;
            walk.path = new[] { Make("ToBus", task.transform).transform };
            walk.path[0].position = new Vector3(2, 0, 10);
            manager.NpcMom.transform.position = new Vector3(2, 0, 9);
            manager.NpcMom.SetActive(false);
            manager.lookatCam = Make("LookCam", task.transform).AddComponent<UnityStandardAssets.Cameras.LookatTarget>();
            manager.lookatCam.gameObject.SetActive(false);
            manager.HidePosition = Make("Hide", task.transform).transform;
            Make("SwitchCam", task.transform, typeof(BoxCollider));
        });
        Play(17, task);
        GameObject.FindWithTag("MenuBar").AddComponent<MenuManager>();
        Enter(GameObject.Find("SwitchCam"));
        Assert.False(GameObject.FindWithTag("MenuBar"));
        Assert.False(Player.GetComponent<PlayerController>().enabled);
        var bus = GameObject.Find("Bus");
        Engine.Run(2.1f);
        Assert.Equal(10f, bus.transform.position.z, 0.5f);
        Assert.Equal(0f, Vector3.Distance(GameObject.Find("Open").transform.position, GameObject.Find("BusDoor").transform.position), 3);
        Engine.Run(1.1f);
        var mom = GameObject.Find("Mom");
        Assert.Same(bus.transform, mom.transform.parent);
        Engine.Run(3f);
        Assert.Equal(30f, bus.transform.position.z, 0.5f);
        Assert.Equal(1, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }
}
