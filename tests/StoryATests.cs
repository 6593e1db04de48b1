// L1-L9: the story levels, each run from its mission's start to LevelComplete (or LevelFail where
// it can be lost), the level managers chaining their chores.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its level's tasks with Begin, then plays them by entering triggers, pressing
/// the pickup and use buttons and sending animation events, advancing time with Run, and checks the
/// outcome with End.
/// </summary>
public class StoryATests : LevelTest
{
    // The level running the tasks (built as it loads) with what else the scene holds.
    void Begin(int level, params Func<GameObject>[] tasks)
    {
        // The task factories are invoked inside the builder so their objects exist while the level
        // loads.
        Build(() =>
        {
            Level(level, tasks.Select(f => f()).ToArray());
            refs.GamePlayUI.SetActive(true);
            refs.MiniMapUI.AddComponent<CanvasGroup>();
            refs.DigitalClockSprite.AddComponent<RectTransform>();
            Make("DadCar");
        });
        // A short run lets start-up code run and the player spawn.
        Run(0.2f);
        // Some levels begin without a player (L2 asserts this), so the hand and camera wiring is
        // skipped there.
        if (!Player) return;
        var pc = Player.GetComponent<PlayerController>();
        // Renamed so that Follows can tell when the camera is back on the player.
        pc.CamFollow.name = "CameraFollow";
        var hand = Player.GetComponent<HandPosition>();
        // The player's three hand points, in the order 0 right-hand-agnostic, 1 right and 2 left,
        // come from PlayerController.handPos.
        hand.Hand = pc.handPos[0]; hand.RightHand = pc.handPos[1]; hand.LeftHand = pc.handPos[2];
    }

    /// <summary>
    /// Deferred so that Begin creates the object during the build, not when the test is declared.
    /// </summary>
    static Func<GameObject> Task(string name, Action<GameObject> fill) => () => { var task = Make(name); fill(task); return task; };
    // A task with the LevelTargets its manager hides the arrow through.
    static Func<GameObject> Story(string name, Action<GameObject> fill) => Task(name, t => { t.AddComponent<LevelTargets>().targets = new Transform[0]; fill(t); });
    static GameObject G(string name) => GameObject.Find(name);
    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    /// <summary>
    /// Points lie on the ground plane: x and z are given and y is 0.
    /// </summary>
    static Vector3 V(float x, float z) => new Vector3(x, 0, z);
    static void Run(float seconds) => Engine.Run(seconds);
    /// <summary>
    /// Returns the object so it can be switched off inline while being assigned.
    /// </summary>
    static GameObject Off(GameObject g) { g.SetActive(false); return g; }

    static GameObject Item(string name, GameObject parent, string tag = null, params Type[] types)
    {
        // A BoxCollider is always added so that Enter can find a collider to send. Tags such as
        // "PickupItem", "UseItem" and "dropPlace" are set only when given.
        var g = Make(name, parent == null ? null : parent.transform, types.Append(typeof(BoxCollider)).ToArray());
        if (tag != null) g.tag = tag;
        return g;
    }

    static Transform Point(string name, GameObject parent, float x, float z)
    {
        var t = Make(name, parent.transform).transform;
        t.position = V(x, z);
        return t;
    }

    // A dirt sprite of 4x4 pixels before its camera.
    static CleanerTool Dirt(GameObject t, CleanerTool.ToolType type)
    {
        var tool = Wire(Make("Dirt", t.transform).AddComponent<CleanerTool>());
        tool.type = type;
        tool.fillRenderer.sprite = Blank();
        // The camera sits one unit back along z.
        tool.myCam.transform.position = V(0, -1);
        // Pixels are read at the sprite's own transform.
        tool.getPixalAt = tool.fillRenderer.transform;
        tool.scraperSize = new Vector2(8, 8);
        tool.brushRadious = 8;
        return tool;
    }

    // Who (the player by default) walks into name's trigger: both sides hear of it.
    static void Enter(string name, GameObject who = null)
    {
        // Enter asserts that the trigger's collider is enabled, and the message names the trigger.
        // Since many tasks enable a trigger only when its step starts, this catches steps reached
        // out of order. The walker needs a Collider for the second message.
        who = who ?? GameObject.FindWithTag("Player");
        var c = G(name).GetComponent<Collider>();
        Assert.True(c.enabled, name);
        // DontRequireReceiver keeps objects without a trigger handler from raising an error on
        // either side.
        who.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
        c.SendMessage("OnTriggerEnter", who.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Both helpers first assert that their button is showing. Pick also sends PickInHand unless
    /// animated is false, which is used for drops and placements that lack that hand event.
    /// </summary>
    void Pick(bool animated = true) { Assert.True(refs.PickUp.activeSelf); Press("pickup", refs.PickUp); if (animated) Event("PickInHand"); }
    void Use() { Assert.True(refs.Use.activeSelf); Press("use", refs.Use); }

    /// <summary>
    /// Animation events are delivered to the player's HandPosition by name.
    /// </summary>
    void Event(string name) => Send(Player.GetComponent<HandPosition>(), name);
    static TutorialManager Hints => SingletonForScripts<TutorialManager>.Instance;
    static string Said => Hints.Dialog_Text.text;
    /// <summary>
    /// The name of the object the main camera's SmoothFollow is tracking.
    /// </summary>
    static string Follows => Camera.main.GetComponent<SmoothFollow>().target.name;
    bool Busy => Player.GetComponent<PlayerController>().isBusy;
    Vector3 At { get => Player.transform.position; set => Player.transform.position = value; }

    /// <summary>
    /// Asserts which task is current, then waits 3.1 s for the next one to start.
    /// </summary>
    void NextTask(int number) { Assert.Equal(number, TaskNumber); Run(3.1f); }

    void End(bool won = true)
    {
        Run(4.1f);
        // Exactly one of the two panels must be showing: the complete panel on a win, the fail
        // panel on a loss.
        Assert.True(Game.levelCompletePanel.activeSelf == won && Game.levelFailPanel.activeSelf != won);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void L1TheChildAsksForWarmClothesFromTheCupboard()
    {
        Material boy = new Material((Shader)null);
        Texture2D initial = new Texture2D(2, 2), chosen = new Texture2D(2, 2);
        Begin(0, Task("Level1Task", t =>
        {
            var manager = t.AddComponent<Level1Manager>();
            manager.boyMaterial = boy;
            manager.boyInitialTexture = initial;
            manager.cupboard = Off(Make("CupboardView", t.transform));
            manager.ChildFinalPosition = Point("ChildFinal", t, 1, 5);
            manager.Cupboard_PosTransform = Point("CupboardPos", t, 0, 5);
            manager.npcFollow = Make("Child", t.transform, typeof(Animator), typeof(NavMeshAgent), typeof(BoxCollider)).AddComponent<NPCFollow>();
            Make("CamPosition", manager.npcFollow.transform);
            manager.npcFollow.startTarget = Point("ChildStart", t, 0, 2);
            Item("StartPoint", t);
            var door = Wire(Item("CupboardDoor", t, null, typeof(DoorOpener)).GetComponent<DoorOpener>());
            door.TaskName = "CupboardDRoom";
            door.openCondition = DoorOpener.DoorOpenCondition.Auto;
            Make("Hand", Make("CupboardMesh", t.transform, typeof(DoorMesh)).transform);
            G("CupboardMesh").GetComponent<DoorMesh>().Name = "CupboardMesh";
            var cloth = Make("SelectCloth").AddComponent<SelectedCloth>();
            cloth.DoneButton = Off(Make("Done", cloth.transform));
            var dress = Make("Dress", cloth.transform).AddComponent<Dress>();
            dress.texture = chosen;
            dress.targetMaterial = boy;
            Engine.RegisterResource("ui_winterStory/SelectCloth", cloth.gameObject);
        }));
        // At load the boy's texture is reset to the initial one, and the camera follows the
        // child's CamPosition.
        Assert.True(boy.mainTexture == initial && Follows == "CamPosition");
        var child = G("Child");
        // Made under the player before the child's start-up time runs out.
        Make("GirlFollowPoint", Player.transform);
        Run(2f);
        // The child, not the player, walks into StartPoint, and that opens the dialog.
        Enter("StartPoint", child);
        Assert.Equal("Mom its cold outside. Get me some warm clothes", Said);
        Run(4f);
        // After the dialog the camera returns to the player and a mission typewriter appears.
        Assert.True(Follows == "CameraFollow" && Find<MissionTypeWriterController>());

        Enter("CupboardDoor");
        // Entering the cupboard door moves the player to CupboardPos (0,5) and the child to
        // ChildFinal (1,5).
        Assert.True(At == V(0, 5) && child.transform.position == V(1, 5));
        Run(3f);
        // While the cupboard view is open, Camera.main is null.
        Assert.True(G("CupboardView").activeSelf && !Camera.main);
        Find<Dress>().OnMouseDown();
        // Choosing the dress copies its texture onto the shared boy material and shows Done.
        Assert.True(boy.mainTexture == chosen && G("Done").activeSelf);
        Find<SelectedCloth>().DoneSelection();
        // Done destroys the cupboard view and a main camera exists again.
        Assert.True(!G("CupboardView") && Camera.main);
        End();
    }

    [Fact]
    public void L2AfterTheRainTalkTheStudyEndsTheLevel()
    {
        Begin(2, Task("RainStory", t =>
        {
            var girl = Make("Girl", t.transform, typeof(Animator), typeof(NavMeshAgent)).AddComponent<GirlRainAI>();
            girl.destinationTarget = Point("RunTo", t, 0, 3);
            girl.targetPosition = Point("TalkPos", t, 1, 3);
            girl.dad = Point("Dad", t, 2, 3);
            girl.rain = Make("Rain", t.transform);
            girl.level10Object = Off(Make("Level10", t.transform));
            Make("Marker", Item("Study", girl.level10Object, null, typeof(Level2_GoToYourStudy)).transform);
            var family = Make("Family", t.transform).AddComponent<FamilyManager>();
            family.populationObject = new[] { new PopulationObject { NPC = Make("VirtualKidsGirl"), Frequency = 1 } };
            family.spawnPositions = new System.Collections.Generic.List<Transform> { t.transform };
            // Registered under its own name so the family manager can load it as a resource.
            Engine.RegisterResource("VirtualKidsGirl", family.populationObject[0].NPC);
        }));
        // The fade, dialog and camera parts are added after loading, on objects the level
        // references already hold.
        var fade = refs.Fade.AddComponent<StartFade>();
        fade.img = refs.Fade.AddComponent<Image>();
        fade.fadeSpeed = 1;
        Hints.Dialog.AddComponent<RectTransform>();
        Hints.Dialog.transform.GetChild(0).gameObject.AddComponent<RectTransform>();
        refs.CamPosition.AddComponent<Camera>();
        Run(4.2f);
        // At this point in the intro, neither the player nor a spawned kid exists yet.
        Assert.False(Player || G("VirtualKidsGirl(Clone)"));
        Run(4.1f);
        Assert.True(Said.StartsWith("Dad! It's raining") && quest.CamShow.enabled && !Find<MissionTypeWriterController>());
        Run(7f);
        // After the talk, Dad and the rain are removed, the player appears and the fade is
        // showing.
        Assert.False(G("Dad") || G("Rain") || !Player || !refs.Fade.activeSelf);
        Run(3f);
        Enter("Study");
        // Walking into the study removes its marker before the level ends.
        Assert.False(G("Marker"));
        End();
    }

    // The snow: the shovel, the patch (a stroke clears half) and the 3 s timer.
    static Func<GameObject> Snow() => Task("SnowTask", t =>
    {
        Make("MainDoorOut");
        Make("Outer Floor", null, typeof(MeshRenderer)).GetComponent<MeshRenderer>().material = new Material((Shader)null);
        Make("FillBarFlies", null, typeof(Image));
        var manager = Wire(t.AddComponent<Level3Manager>());
        // A TaskTime of 0.05 reads 00:03 on the timer, so both strokes must land within those 3 s.
        manager.TaskTime = 0.05f;
        manager.shovelPickPosition.position = V(0, 2);
        manager.cleanTool = Dirt(t, CleanerTool.ToolType.shovel);
        // With hardness 0.5, two strokes bring FillBarFlies to 1 (as L3 asserts).
        manager.cleanTool.hardness = 0.5f;
        var patch = Make("Patch", t.transform).AddComponent<CleanSnow>();
        patch.cleanTool = manager.cleanTool;
        // The patch reacts to the player through this UseItem trigger, separate from the patch
        // object itself.
        patch.useTrigger = Item("Snow", patch.gameObject, "UseItem").GetComponent<Collider>();
        Item("Shovel", t, "PickupItem");
    });

    // The shovel is picked up (unless held) and used: one stroke.
    void Shovel(string patch)
    {
        // A null patch means the shovel is already held at the patch, so only another stroke is
        // made.
        if (patch != null) { Enter("Shovel"); Pick(false); Run(0.5f); Enter(patch); }
        Use();
        // EndShovel is the animation event that finishes the stroke.
        Event("EndShovel");
    }

    [Fact]
    public void L3SnowShovelledInTimeThenTheAntennaTurned()
    {
        Begin(2, Snow(), Story("AntennaTask", t =>
        {
            var fix = Wire(t.AddComponent<Level3_FixAntenna>());
            fix.AntennaPos.position = new Vector3(0, 5, 0);
            fix.Antenna.eulerAngles = new Vector3(0, 160, 0);
            Item("AntennaLadder", t, "UseItem");
            Item("RoofTop", t, null, typeof(EndPointReached_Level8));
        }));
        Assert.Equal("00:03", refs.Timer_Text.text);
        Shovel("Snow");
        Run(2.5f);
        // About two seconds have elapsed since the start, so 3 s shows as 00:01.
        Assert.Equal("00:01", refs.Timer_Text.text);
        Shovel(null);
        // The second stroke fills the bar, and the player stays busy until the task hands over.
        Assert.True(G("FillBarFlies").GetComponent<Image>().fillAmount == 1 && Busy);
        Run(5.1f);
        NextTask(1);

        Make("CameraHit", Player.transform);
        Enter("AntennaLadder"); Use();
        // Using the ladder lifts the player to AntennaPos, at a height of 5, in the Climb state.
        Assert.True(At.y == 5 && Player.GetComponent<Animator>().GetBool("Climb"));
        Enter("RoofTop");
        var fix = Find<Level3_FixAntenna>();
        // The antenna starts turned to 160 degrees, and one right-button turn is expected to raise
        // the signal to at least 0.96 within a second.
        fix.OnRightButtonClicked(true);
        Run(1f);
        Assert.False(refs.AntennaUI.activeSelf || refs.AntennaTutorial.activeSelf || refs.SignalFillImage.fillAmount < 0.96f);
        Run(2.5f);
        // After the fix, the TV picture shows and the player climbs down.
        Assert.True(fix.TVImage.activeSelf && Player.GetComponent<Animator>().GetBool("ClimbDown"));
        Run(8f);
        End();
    }

    [Fact]
    public void L3TheSnowTimerRunsOut()
    {
        // The antenna task is empty because the level is lost before reaching it.
        Begin(2, Snow(), Task("AntennaTask", t => { }));
        Shovel("Snow");
        Run(3.1f);
        // With only one stroke made, the timer reaches 00:00 and the snowfall is shown while the
        // player is held busy.
        Assert.Equal("00:00", refs.Timer_Text.text);
        Assert.True(Find<Level3Manager>().snowfall.activeSelf && Busy);
        Run(2f);
        End(false);
    }

    // The dad of the seeds and watering and his points, whose triggers tell the task he is there.
    static void Dad(Component task, params Type[] parts)
    {
        // The dad starts inactive. The extra types let a task give him more parts, such as
        // CharacterIK for watering.
        Set(task, "dad", Off(Make("DAD_End", task.transform, parts.Concat(new[] { typeof(Animator), typeof(NavMeshAgent), typeof(BoxCollider) }).ToArray())));
        Set(task, "points", Enumerable.Range(0, 2).Select(i => Item("Point" + i, task.gameObject, null, typeof(WateringPlantingTrigger_Level4)).transform).ToArray());
        // Point0 stays at the origin, and Point1 is moved to (3,3), where L4 later expects the
        // player.
        Get<Transform[]>(task, "points")[1].position = V(3, 3);
    }

    // The dad reaches each point and plays the state whose end moves him on.
    void DadWorks(string state)
    {
        var dad = G("DAD_End").GetComponent<Animator>();
        // The behaviour is attached to the given state, so playing that state and then Idle runs
        // its enter and exit.
        dad.AddBehaviour(ScriptableObject.CreateInstance<PlantingWateringEnding_Level4>(), state);
        for (int i = 0; i < 2; i++)
        {
            Run(1.5f);
            Enter("Point" + i, dad.gameObject);
            // Entering a point sets the state's bool and snaps the dad onto the point.
            Assert.True(dad.GetBool(state) && dad.transform.position == G("Point" + i).transform.position);
            dad.Play(state); dad.Play("Idle");
        }
        // Two points are visited, one per loop pass.
        Run(2f);
    }

    [Fact]
    public void L4TvTyreBurstThenTheGardenDugSownWateredGrown()
    {
        // Preset progress before loading: three waterings and a dug garden.
        UserPrefs.watered = 3;
        UserPrefs.isDug = true;
        Begin(3, Story("TvStory", t => Wire(t.AddComponent<Level4_Story>()).dad.AddComponent<Animator>()),
            Story("TyreBurst", t => Wire(t.AddComponent<Level4_CarTyreBurst>()).endPoint.position = V(0, 30)),
            Task("Planting", t =>
            {
                var garden = Make("Garden").AddComponent<Env_AreaDigged>();
                garden.grass = Make("Grass", garden.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
                garden.plants = new[] { Off(Make("GardenPlant", garden.transform)).transform };
                Make("FillBarFlies", null, typeof(Image));
                var manager = Wire(t.AddComponent<Level4_Planting>());
                manager.shovelPickPosition.position = V(0, 2);
                var soil = Item("Soil", t, "UseItem", typeof(CleanSnow)).GetComponent<CleanSnow>();
                soil.cleanTool = manager.cleanTool = Dirt(t, CleanerTool.ToolType.shovel);
                soil.useTrigger = soil.GetComponent<Collider>();
                Item("Shovel", t, "PickupItem");
            }),
            Story("SeedsTask", t =>
            {
                var seeds = Wire(t.AddComponent<Level4_Seeds>());
                seeds.area = Item("SeedArea", t);
                seeds.init.transform.position = V(0, 1);
                Dad(seeds);
                Item("Seeds", t, "PickupItem");
            }),
            Story("WateringTask", t =>
            {
                var water = Wire(t.AddComponent<Level4_Watering>());
                water.area = Item("WaterArea", t);
                Dad(water, typeof(CharacterIK));
                Item("WaterCan", t, "PickupItem");
            }),
            Story("Growing", t =>
            {
                var grow = Wire(t.AddComponent<Level4_PlantsGrowing>());
                grow.endPos.position = V(2, 2);
                grow.plants = new[] { Make("Sprout", t.transform).transform };
                for (int i = 0; i < 2; i++) Make("Stage" + i, grow.plants[0], typeof(MeshRenderer)).transform.localScale = Vector3.zero;
                foreach (var r in grow.plants[0].GetComponentsInChildren<MeshRenderer>()) r.enabled = false;
            }));
        Assert.True(Follows == "camera1" && !refs.GamePlayUI.activeSelf);
        // With those saved values, the garden plant starts at scale 30 and the grass at alpha 0.2.
        Assert.True(G("GardenPlant").transform.localScale.x == 30 && G("Grass").GetComponent<SpriteRenderer>().color.a == 0.2f);
        Run(5f);
        Run(5f);
        NextTask(1);

        Run(5f);
        // The tyre burst removes the parked car and a tyre, starts the smoke and moves the camera
        // to camFollow.
        Assert.True(Follows == "camFollow" && !G("DadCar") && !G("Tyre1") && G("smoke").GetComponent<ParticleSystem>().isPlaying);
        Run(3.5f);
        // The car ends within 0.21 of the endPoint, set at z = 30.
        Assert.InRange(G("car").transform.position.z, 29.79f, 30f);
        Assert.True(refs.GamePlayUI.activeSelf && !Busy && Follows == "CameraFollow");
        NextTask(2);

        // The soil is dug with the same shovel routine as the snow.
        Shovel("Soil");
        Run(2f);
        Assert.False(refs.DigitalClockSprite.activeSelf);
        NextTask(3);

        Enter("Seeds"); Pick();
        Run(5f);
        // The seeds are put down at the area with Pick, without the hand event.
        Enter("SeedArea"); Pick(false);
        Assert.True(Follows == "plantingCam" && !refs.GamePlayUI.activeSelf);
        DadWorks("Plant");
        // Once the dad finishes both points, the player stands at Point1 (3,3) with control and UI
        // back.
        Assert.True(At == V(3, 3) && refs.GamePlayUI.activeSelf && !Busy);
        NextTask(4);

        Make("WaterCanIK", Player.transform);
        Enter("WaterCan"); Pick();
        Run(5f);
        Enter("WaterArea"); Pick(false);
        DadWorks("Water");
        // The watering adds one to the saved count (3 to 4) and keeps the garden dug.
        Assert.True(UserPrefs.watered == 4 && UserPrefs.isDug);
        NextTask(5);

        Run(24f);
        // After 24 s the second growth stage is at a scale of about 0.003.
        Assert.InRange(G("Stage1").transform.localScale.x, 0.003f, 0.0031f);
        Assert.Equal(V(2, 2), At);
        End();
    }

    [Fact]
    public void L5NeighboursComeAndTheParkIsCleaned()
    {
        Begin(4, Task("ParkStory", t =>
        {
            var story = t.AddComponent<Level5_ParkCleanStory>();
            story.ParkPos = Off(Item("ParkPos", t, null, typeof(EndPointReached_Level8)));
            // Only the first neighbour is tagged UseItem and has its collider on.
            story.neighbors = Enumerable.Range(0, 3).Select(i => Item("ParkClean" + i, t, i == 0 ? "UseItem" : "Untagged", typeof(Animator), typeof(NavMeshAgent))).ToArray();
            story.glows = story.neighbors.Select(n => Off(Make("glow", n.transform))).ToArray();
            for (int i = 0; i < 3; i++)
            {
                story.neighbors[i].AddComponent<NPC_Follow_Level5>().target = t.transform;
                // Because Enter asserts that a collider is enabled, the loop below checks that
                // each talk opens the next neighbour.
                story.neighbors[i].GetComponent<BoxCollider>().enabled = i == 0;
            }
        }), Story("CleanPark", t =>
        {
            Wire(t.AddComponent<Level5_CleanPark>()).initPos.position = V(0, -3);
            // The three pieces of trash lie at x = -1, 0 and 1 on the line z = 4.
            for (int i = 0; i < 3; i++) Item("Trash" + i, t, null, typeof(GarbageTriggerScript)).transform.position = V(i - 1, 4);
            var cleaner = Item("Cleaner", t, null, typeof(Animator), typeof(NavMeshAgent)).AddComponent<CleanerMan_Level5>();
            cleaner.finalPos = Point("FinalPos", t, 0, 8);
            Wire(cleaner);
        }));
        var im = Player.GetComponent<InteractionManager>();
        im.TrashBag = Off(Make("TrashBag", Player.transform));
        im.TrashStick = Off(Make("TrashStick", Player.transform));
        Make("Tip", im.TrashStick.transform);
        for (int i = 0; i < 3; i++)
        {
            // Each neighbour is asked, answers "Sure!" after 2 s, and the loop waits 2 s more
            // before the next.
            Enter("ParkClean" + i); Use();
            Assert.True(Said == "Will you come with me to clean the park?" && Busy);
            Run(2f);
            Assert.Equal("Sure!", Said);
            Run(2f);
        }
        // The third neighbour follows, and the parked car is gone.
        Assert.True(G("ParkClean2").GetComponent<NPC_Follow_Level5>().follow && !G("DadCar"));
        Enter("ParkPos");
        Run(3f);
        NextTask(1);

        // Reaching the park gives the player the bag and stick and moves them to initPos (0,-3).
        Assert.True(im.TrashBag.activeSelf && im.TrashStick.activeSelf && At == V(0, -3));
        var cleaner = G("Cleaner").GetComponent<CleanerMan_Level5>();
        for (int i = 0; i < 3; i++)
        {
            Run(2f);
            // The cleaner walks to one piece of trash at a time. Single picks the one whose
            // position equals his, so he must stand exactly on it.
            Enter(UnityEngine.Object.FindObjectsOfType<GarbageTriggerScript>().Single(g => g.transform.position == cleaner.transform.position).name, cleaner.gameObject);
            // OnStick and ThrowTrash are the cleaner's animation events for picking up and
            // binning.
            Send(cleaner, "OnStick"); Send(cleaner, "ThrowTrash");
        }
        Run(3f);
        // Once all three are binned, he walks to within 0.2 of FinalPos (0,8).
        Assert.True(Vector3.Distance(V(0, 8), cleaner.transform.position) < 0.2f && Busy);
        Run(2f);
        // The player's bag and stick are hidden again before the level ends.
        Assert.False(im.TrashBag.activeSelf || im.TrashStick.activeSelf);
        End();
    }

    [Fact]
    public void L6SnowmanBuiltThenTheFlatTyreChanged()
    {
        string[] tyres = { "trunk_tyre", "flat_tyre", "new_tyre" };
        Begin(5, Story("Snowman", t =>
        {
            var snow = Wire(t.AddComponent<Level6Manager>());
            // Registered as a resource so the snowman task can create balls from it.
            Engine.RegisterResource("Snowball", snow.snowball = Make("Snowball"));
            snow.snowmanPos = Item("SnowmanPos", t, "UseItem");
            snow.UIItems = new[] { Make("Hat", snow.minigame.transform).AddComponent<TouchDragListener>() };
            snow.UIItems[0].target = Point("HatPlace", snow.minigame, 100, 0);
        }), Task("FixCar", t =>
        {
            Make("ITS").AddComponent<ITSCarSpawnerController>();
            var car = Wire(t.AddComponent<Level6_FixCar>());
            Wire(car.gameObject.AddComponent<DoorOpener>());
            Make("Boot", t.transform).AddComponent<DoorMesh>().Name = "Boot";
            car.trunk = Item("Trunk", t, "UseItem").GetComponent<BoxCollider>();
            car.dropPlaces = Enumerable.Range(0, 3).Select(i => Off(Item("TyrePlace" + i, t, "dropPlace"))).ToArray();
            car.glows = Enumerable.Range(0, 3).Select(i => Off(Make("glow" + i, t.transform))).ToArray();
            car.handPos = new[] { car.initPos, car.initPos };
            var c = tyres.Select(n => Item(n, t, "PickupItem").GetComponent<BoxCollider>()).ToArray();
            car.trunkTyre = c[0]; car.oldTyre = c[1]; car.newTyre = c[2];
            foreach (var b in c) b.enabled = false;
            Off(c[2].gameObject);
        }));
        Enter("SnowmanPos"); Use();
        Run(1f);
        // Two rounds of four uses, each closed with OK, roll the two balls under SnowmanPos.
        for (int i = 0; i < 4; i++) Use();
        Press("OkButton", refs.OkButton);
        for (int i = 0; i < 4; i++) Use();
        Press("OkButton", refs.OkButton);
        Transform spot = G("SnowmanPos").transform;
        // The first ball ends up about 0.4 larger in scale than the second.
        Assert.InRange(spot.GetChild(0).localScale.x - spot.GetChild(1).localScale.x, 0.39f, 0.41f);
        Run(0.6f);
        var hat = Find<TouchDragListener>();
        // A drag of 20 leaves the hat unplaced, and a drag of 90 places it (its place is at x =
        // 100).
        Drag(hat, 20);
        Assert.False(hat.placed);
        Drag(hat, 90);
        Assert.True(hat.placed);
        Run(2.1f);
        NextTask(1);

        var anim = Player.GetComponent<Animator>();
        // The behaviours are attached so that playing these states sets the pickplantstill and
        // normal bools checked below.
        anim.AddBehaviour(ScriptableObject.CreateInstance<pickPlant>(), "PickPlant");
        anim.AddBehaviour(ScriptableObject.CreateInstance<dropPlant>(), "DropPlant");
        for (int i = 0; i < 3; i++)
        {
            // The trunk is opened for the trunk tyre and the new tyre. The flat tyre (index 1) is
            // taken without it.
            if (i != 1) { Enter("Trunk"); Use(); Run(1.5f); }
            Enter(tyres[i]); Pick();
            anim.Play("PickPlant");
            // Each tyre goes to the drop place with the same index.
            Enter("TyrePlace" + i); Pick();
            anim.Play("DropPlant");
            Assert.True(anim.GetBool("pickplantstill") && anim.GetBool("normal"));
            Run(3f);
        }
        End();
    }

    // The car's window: boiled water on it opens the 3 s cleaning game; the door drives off.
    static Func<GameObject> Window() => Story("WindowTask", t =>
    {
        Item("DoorOpenerGarage", null);
        // The stove holds the jug the player picks up after boiling.
        var jug = Wire(Item("Stove", t, "UseItem", typeof(BoilWater)).GetComponent<BoilWater>()).jug = Item("Jug", t, "PickupItem");
        Make("HandPostion", jug.transform);
        Wire(Item("WaterBottle", t, "UseItem", typeof(Animator), typeof(UseBottle)).GetComponent<UseBottle>());
        Item("Screen", t, "dropPlace");
        var manager = t.AddComponent<Level7Manager>();
        manager.Door = Item("CarDoor", t, "UseItem");
        manager.toolObjects = new[] { Make("Towel", t.transform, typeof(RectTransform)) };
        manager.carMove = Point("Away", t, 0, 20);
        Wire(manager).paintingScript = Dirt(t, CleanerTool.ToolType.Towel);
        // The towel cleaner stays disabled until the cleaning game opens.
        manager.paintingScript.enabled = false;
    });

    // The water chore: water in the pan, the stove on, the boiled jug thrown on the screen.
    void ThrowWater()
    {
        Enter("WaterBottle"); Use();
        // The waits let the bottle pour and the water boil before the next step.
        Run(4.6f);
        Enter("Stove"); Use();
        Run(5.1f);
        Enter("Jug"); Pick(false);
        Run(1.6f);
        Enter("Screen"); Pick(false);
        // Two WaterThrow events are sent, both arriving through HandPosition.
        Event("WaterThrow"); Event("WaterThrow");
        Run(3f);
        // The cleaning UI replaces the gameplay UI, and there is no main camera.
        Assert.True(G("CleanUI").activeSelf && !refs.GamePlayUI.activeSelf && !Camera.main);
    }

    [Fact]
    public void L7RobberyReportedThenTheCarCleanedAndDrivenOff()
    {
        Begin(6, Story("RobberyStory", t => Wire(t.AddComponent<Level7_Story>())), Story("DriveTask", t =>
        {
            var drive = Wire(t.AddComponent<Level7DriveCar>());
            Wire(drive.CarUI_Prefab.AddComponent<CarDriveUI>());
            Engine.RegisterResource("CarUI", drive.CarUI_Prefab);
        }), Story("PoliceTask", t =>
        {
            Make("Arrow", null, typeof(DirectionalArrowController));
            var report = Wire(t.AddComponent<Level7_PoliceReport>());
            report.Policeman = Item("police man", t, "UseItem");
        }), Window());
        // The robbery story plays out on its own within 18.5 s.
        Run(18.5f);
        NextTask(1);

        Run(3f);
        // The drive task loads the car UI as a resource, switches the camera to camFollow and
        // leaves the player busy.
        Assert.True(Follows == "camFollow" && G("CarUI_Prefab(Clone)").GetComponent<CarDriveUI>().driveSelected.activeSelf && Busy);
        Find<Level7DriveCar>().TaskComplete();
        Run(2f);
        NextTask(2);

        Run(4.5f);
        Enter("police man"); Use();
        Assert.StartsWith("Help me Sir!", Said);
        Run(13f);
        NextTask(3);

        Enter("CarDoor"); Use();
        // The door refuses until the screen is cleaned.
        Assert.Equal("Clean snow from screen first... ", Said);
        ThrowWater();
        Engine.MousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
        // A short click at the screen centre, held for 0.1 s, cleans the 4x4 dirt sprite.
        Engine.MouseDown(0); Run(0.1f); Engine.MouseUp(0);
        Run(2.1f);
        Enter("CarDoor"); Use();
        // Using the door again removes the player as the car drives off.
        Assert.Null(Player);
        Run(1f);
        // One second later the car is about halfway along the z axis toward Away at z = 20, around
        // z = 5.
        Assert.InRange(G("car").transform.position.z, 4.9f, 5.1f);
        End();
    }

    [Fact]
    public void L7TheWindowIsNotCleanedInTime()
    {
        Begin(6, Window());
        ThrowWater();
        // Without a click, 6 s exceeds the cleaning game's time, and the level fails.
        Run(6f);
        End(false);
    }

    [Fact]
    public void L8DrinksForTheNeighbourThenJogAndCoffee()
    {
        Begin(7, Story("Level8_NeighboursTask_a", t =>
        {
            var ask = Wire(t.AddComponent<Level8Controller_New>());
            ask.isFirst = true;
            // The drinks stay hidden until the neighbour asks for them.
            ask.item = Off(Item("Drinks", t, "PickupItem"));
            Make("Neighbour", t.transform, typeof(SphereCollider)).tag = "UseItem";
        }), Story("Jogging", t =>
        {
            var jog = Wire(t.AddComponent<level8_Jogging>());
            jog.neighbor = Item("david", t, "UseItem", typeof(NavMeshAgent), typeof(Animator));
            jog.ReachPoint = new[] { "EndPos", "ParkPos", "CoffeePos" }.Select(n => Item(n, t, null, typeof(EndPointReached_Level8))).ToArray();
            foreach (var g in jog.ReachPoint.Append(jog.coffeeScene)) g.SetActive(false);
            jog.coffeePos.position = V(0, 9);
        }));
        Make("GirlFollowPoint", Player.transform);
        Make("man", Player.transform, typeof(MeshRenderer));
        Enter("Neighbour"); Use();
        Assert.True(Said == "Sir can you please get me some Drinks" && G("snow"));
        // Asking a second time must leave the objective index unchanged.
        int objective = Get<int>(SingletonForScripts<ObjectiveManager>.Instance, "objectiveIndex");
        Enter("Neighbour"); Use();
        Assert.Equal(objective, Get<int>(SingletonForScripts<ObjectiveManager>.Instance, "objectiveIndex"));
        Run(5f);
        Enter("Drinks"); Pick();
        Enter("Neighbour"); Use();
        Assert.Equal("Thanks a lot Sir...", Said);
        Run(5f);
        NextTask(1);

        // At the start of jogging, the parked car is gone and the run button hidden.
        Assert.False(G("DadCar") || refs.runButton.activeSelf);
        Enter("david"); Use();
        Assert.Equal("Hey, Let's go for jogging!", Said);
        Run(4.5f);
        Enter("ParkPos");
        Run(15f);
        Enter("CoffeePos");
        // At the coffee point the camera switches to coffeeCam, and the neighbour leaves.
        Assert.True(Follows == "coffeeCam" && !G("david") && Said.StartsWith("Let's go for a cup"));
        Run(10f);
        // After the coffee scene, the player is back in control at coffeePos (0,9) with the run
        // button shown.
        Assert.True(refs.runButton.activeSelf && !Busy && At == V(0, 9));
        Enter("EndPos");
        Run(3f);
        End();
    }

    [Fact]
    public void L8AWrongItemForANeighbourLosesTheLevel()
    {
        string[] wants = { "Bulb", "Food", "Drinks" };
        Begin(7, Story("Neighbours", t =>
        {
            var manager = t.AddComponent<Level8Manager>();
            manager.items = wants.Select(n => Item(n, t, "PickupItem")).ToArray();
            foreach (var g in manager.items) Off(Make("glow", g.transform));
            var folks = Enumerable.Range(0, 2).Select(i => Make("Neighbour" + i, t.transform, typeof(SphereCollider)).AddComponent<NeighbourTasks>()).ToArray();
            foreach (var n in folks) { n.tag = "UseItem"; n.neighbours = folks; }
        }));
        var items = Find<Level8Manager>().items;
        for (int i = 0; i < 2; i++)
        {
            var folk = G("Neighbour" + i).GetComponent<NeighbourTasks>();
            Enter(folk.name); Use();
            // itemRequired is read so the test can choose the wanted item or not.
            int want = Get<int>(folk, "itemRequired");
            Assert.Equal("Sir can you please get me " + wants[want], Said);
            // (want + i) % 3 picks the wanted item for the first neighbour and the next one for
            // the second. For example, want 2 with i = 1 gives Bulb instead of Drinks.
            GameObject item = items[(want + i) % 3];
            Enter(item.name); Pick();
            Enter(folk.name); Use();
            // gotItem is 1 for the right item and -1 for a wrong one.
            Assert.Equal(i == 0 ? 1 : -1, folk.gotItem);
            // A handed-over item is detached from the player and its glow turned back on.
            Assert.True(!item.transform.parent && item.transform.Find("glow").gameObject.activeSelf);
        }
        // The second, wrong delivery ends the level after 3 s.
        Assert.StartsWith("This is not what I require", Said);
        Run(3f);
        End(false);
    }

    [Fact]
    public void L9GiftsSetOutThenTheThiefKnockedDown()
    {
        Begin(8, Task("Gifts", t =>
        {
            var gifts = t.AddComponent<Level9Manager>();
            gifts.GiftDropPos = Enumerable.Range(0, 3).Select(i => Item("GiftDropPos" + i, t, "dropPlace")).ToArray();
            gifts.Gifts = Enumerable.Range(1, 3).Select(i => Item("Gift_" + i, t, "PickupItem", typeof(DropTask))).ToArray();
            for (int i = 0; i < 3; i++)
            {
                gifts.Gifts[i].GetComponent<DropTask>().DropPosition = gifts.GiftDropPos[i].transform;
                // Only the first gift and its drop spot start active. Enter's enabled check in the
                // loop below shows that each drop opens the next.
                gifts.Gifts[i].GetComponent<BoxCollider>().enabled = i == 0;
                gifts.GiftDropPos[i].SetActive(i == 0);
            }
        }), Story("Robbery", t =>
        {
            var rob = Wire(t.AddComponent<Level9_Robbery>());
            rob.camSwitch = new[] { t.transform, t.transform };
            rob.Thief = Make("Thief", t.transform, typeof(Animator), typeof(NavMeshAgent));
            rob.points = new[] { Point("Snatch", t, 0, 10), t.transform, t.transform };
            rob.runPoints = new[] { Point("R0", t, 4, 10), Point("R1", t, 4, 14) };
            rob.reachPoints = Enumerable.Range(0, 2).Select(i => Item("Reach" + i, t, null, typeof(EndPointReached_Level8))).ToArray();
            Off(rob.reachPoints[1]);
            rob.handBag = Make("Handbag", rob.handbagPosMom);
        }));
        for (int i = 0; i < 3; i++) { Enter("Gift_" + (i + 1)); Pick(); Enter("GiftDropPos" + i); Pick(); }
        Run(2f);
        NextTask(1);

        Enter("Reach0");
        Run(6f);
        // After the snatch, the handbag sits under handbagPosDavid, and the attack button is shown
        // with the player free.
        Assert.True(refs.AttackButton.activeSelf && !Busy && G("handbagPosDavid").transform.childCount == 1);
        var rob = Find<Level9_Robbery>();
        rob.attackButtonClicked();
        // Attacking from the starting distance leaves the button up, so nothing is hit.
        Assert.True(refs.AttackButton.activeSelf);
        Run(1f);
        // Placing the player half a unit in front of the thief lets the second attack land.
        At = G("Thief").transform.position + Vector3.forward * 0.5f;
        rob.attackButtonClicked();
        Run(1f);
        Enter("Reach1");
        // Reaching the second point, which had been switched off, brings the thank-you line.
        Assert.Equal("Thank you so much :) ", Said);
        Run(8f);
        End();
    }
}
