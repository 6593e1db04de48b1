// L1-L9: the story levels, each run as one level from its mission's start to LevelComplete (or
// LevelFail where the level can be lost), the level managers chaining their chores.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class StoryATests : LevelTest
{
    /// <summary>The level running the task prefabs (built while the level loads), with the dialog's
    /// bubble, the shown gameplay UI, the mini-map's canvas group and the player's hand slots.</summary>
    void Begin(int level, params Func<GameObject>[] tasks)
    {
        Build(() =>
        {
            Level(level, tasks.Select(f => f()).ToArray());
            refs.GamePlayUI.name = "GamePlayUI";
            refs.GamePlayUI.SetActive(true);
            refs.MiniMapUI.AddComponent<CanvasGroup>();
            Make("DadCar");
        });
        Make("Bubble", SingletonForScripts<TutorialManager>.Instance.Dialog.transform, typeof(RectTransform)).SetActive(false);
        refs.DigitalClockSprite.AddComponent<RectTransform>();
        Engine.Run(0.2f);
        if (!Player) return;
        Player.GetComponent<PlayerController>().CamFollow.name = "CameraFollow";
        var hand = Player.GetComponent<HandPosition>();
        Transform[] slots = Player.GetComponent<PlayerController>().handPos;
        hand.Hand = slots[0]; hand.RightHand = slots[1]; hand.LeftHand = slots[2]; hand.PositionforBowl = slots[3];
    }

    static Func<GameObject> Task(string name, Action<GameObject> fill)
    {
        return () => { var task = Make(name); fill(task); return task; };
    }

    static GameObject G(string name) { return GameObject.Find(name); }

    static GameObject Item(string name, GameObject parent, string tag = "Untagged", params Type[] types)
    {
        var g = Make(name, parent == null ? null : parent.transform, types.Append(typeof(BoxCollider)).ToArray());
        g.tag = tag;
        return g;
    }

    static Transform Point(string name, GameObject parent, float x, float z)
    {
        var t = Make(name, parent.transform).transform;
        t.position = new Vector3(x, 0, z);
        return t;
    }

    /// <summary>What walks into name's trigger (the player by default): physics tells both sides.</summary>
    static void Enter(string name, GameObject who = null)
    {
        who = who ?? GameObject.FindWithTag("Player");
        var c = G(name).GetComponent<Collider>();
        Assert.True(c.enabled, name);
        who.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
        c.SendMessage("OnTriggerEnter", who.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    void Pick(bool animated = true)
    {
        Assert.True(refs.PickUp.activeSelf);
        Press("pickup", refs.PickUp);
        if (animated) Send(Player.GetComponent<HandPosition>(), "PickInHand");
    }

    void Use()
    {
        Assert.True(refs.Use.activeSelf);
        Press("use", refs.Use);
    }

    static string Said { get { return SingletonForScripts<TutorialManager>.Instance.Dialog_Text.text; } }
    static string Objective { get { return SingletonForScripts<ObjectiveManager>.Instance.ObjectiveText.text; } }
    bool Busy { get { return Player.GetComponent<PlayerController>().isBusy; } }

    void Completed()
    {
        Engine.Run(4.1f);
        Assert.True(Game.levelCompletePanel.activeSelf);
        Assert.False(Game.levelFailPanel.activeSelf);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    void Failed()
    {
        Engine.Run(4.1f);
        Assert.True(Game.levelFailPanel.activeSelf);
        Assert.False(Game.levelCompletePanel.activeSelf);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void L1TheChildAsksForWarmClothesAndTheCupboardDressesHer()
    {
        Material boy = new Material((Shader)null);
        Texture2D initial = new Texture2D(2, 2), chosen = new Texture2D(2, 2);
        Begin(0, Task("Level1Task", t =>
        {
            var manager = t.AddComponent<Level1Manager>();
            manager.boyMaterial = boy;
            manager.boyInitialTexture = initial;
            manager.cupboard = Make("CupboardView", t.transform);
            manager.cupboard.SetActive(false);
            manager.ChildFinalPosition = Point("ChildFinal", t, 1, 5);
            manager.Cupboard_PosTransform = Point("CupboardPos", t, 0, 5);
            var child = Make("Child", t.transform, typeof(Animator), typeof(NavMeshAgent), typeof(BoxCollider));
            Make("CamPosition", child.transform);
            manager.npcFollow = child.AddComponent<NPCFollow>();
            manager.npcFollow.startTarget = Point("ChildStart", t, 0, 2);
            Item("StartPoint", t);
            var door = Item("CupboardDoor", t, "Untagged", typeof(DoorOpener)).GetComponent<DoorOpener>();
            door.TaskName = "CupboardDRoom";
            door.openCondition = DoorOpener.DoorOpenCondition.Auto;
            door.speed = 2;
            Make("Open", door.transform);
            var mesh = Make("CupboardMesh", t.transform).AddComponent<DoorMesh>();
            mesh.Name = "CupboardMesh";
            Make("Hand", mesh.transform);
            var cloth = Make("ui_winterStory/SelectCloth").AddComponent<SelectedCloth>();
            cloth.DoneButton = Make("Done", cloth.transform);
            cloth.DoneButton.SetActive(false);
            var dress = Make("Dress", cloth.transform).AddComponent<Dress>();
            dress.texture = chosen;
            dress.targetMaterial = boy;
            Engine.RegisterResource("ui_winterStory/SelectCloth", cloth.gameObject);
        }));
        Assert.Same(initial, boy.mainTexture);
        var child = G("Child");
        Assert.Equal("CamPosition", Camera.main.GetComponent<SmoothFollow>().target.name);
        Assert.Null(GameObject.FindObjectOfType<MissionTypeWriterController>());

        Engine.Run(2f);
        Assert.Equal(new Vector3(0, 0, 2), child.transform.position);
        Enter("StartPoint", child);
        Assert.Equal("Mom its cold outside. Get me some warm clothes", Said);
        Engine.Run(4f);
        Assert.False(Busy);
        Assert.Same(Player.GetComponent<PlayerController>().CamFollow, Camera.main.GetComponent<SmoothFollow>().target);
        Assert.NotNull(GameObject.FindObjectOfType<MissionTypeWriterController>());
        Make("GirlFollowPoint", Player.transform).transform.localPosition = new Vector3(0, 0, -1);
        Player.transform.position = new Vector3(0, 0, 4);
        Engine.Run(0.5f);
        Assert.True(child.GetComponent<Animator>().GetBool("ToWalking"));
        Engine.Run(2f);
        Assert.Equal(Player.transform.Find("GirlFollowPoint").position, child.transform.position);

        Enter("CupboardDoor");
        Assert.Equal(new Vector3(0, 0, 5), Player.transform.position);
        Assert.Equal(new Vector3(1, 0, 5), child.transform.position);
        Assert.False(G("CupboardDoor").GetComponent<Collider>().enabled);
        Assert.True(Player.GetComponent<CharacterIK>().isActiveIK);
        Engine.Run(3f);
        Assert.False(Player.GetComponent<CharacterIK>().isActiveIK);
        Assert.True(G("CupboardView").activeSelf);
        Assert.False(Camera.main);
        var dress = GameObject.FindObjectOfType<Dress>();
        dress.OnMouseDown();
        Assert.Same(chosen, boy.mainTexture);
        Assert.True(dress.transform.parent.Find("Done").gameObject.activeSelf);
        GameObject.FindObjectOfType<SelectedCloth>().DoneSelection();
        Assert.False(G("CupboardView"));
        Completed();
    }

    [Fact]
    public void L2TheGirlTellsDadOfTheRainThenTheStudyEndsTheLevel()
    {
        Begin(2, Task("RainStory", t =>
        {
            var girl = Make("Girl", t.transform, typeof(Animator), typeof(NavMeshAgent)).AddComponent<GirlRainAI>();
            girl.destinationTarget = Point("RunTo", t, 0, 3);
            girl.targetPosition = Point("TalkPos", t, 1, 3);
            girl.dad = Point("Dad", t, 2, 3);
            girl.rain = Make("Rain", t.transform);
            girl.level10Object = Make("Level10", t.transform);
            girl.level10Object.SetActive(false);
            Make("Marker", Item("Study", girl.level10Object, "Untagged", typeof(Level2_GoToYourStudy)).transform);
            var family = Make("Family", t.transform).AddComponent<FamilyManager>();
            family.populationObject = new[] { new PopulationObject { NPC = Make("VirtualKidsGirl"), Frequency = 1 } };
            family.spawnPositions = new System.Collections.Generic.List<Transform> { Point("Home", t, 5, 5) };
            Engine.RegisterResource("VirtualKidsGirl", family.populationObject[0].NPC);
        }));
        var fade = refs.Fade.AddComponent<StartFade>();
        fade.img = refs.Fade.AddComponent<Image>();
        fade.fadeSpeed = 1;
        SingletonForScripts<TutorialManager>.Instance.Dialog.AddComponent<RectTransform>();
        refs.CamPosition.AddComponent<Camera>();
        var girl = G("Girl");
        Assert.True(girl.GetComponent<Animator>().GetBool("Victory"));
        Assert.Null(GameObject.FindObjectOfType<MissionTypeWriterController>());
        Engine.Run(0.2f);
        Assert.Null(Player);

        Engine.Run(4f);
        Assert.False(G("VirtualKidsGirl(Clone)"));
        Assert.True(girl.GetComponent<Animator>().GetBool("Run"));
        Engine.Run(3.1f);
        Assert.Equal(new Vector3(1, 0, 3), girl.transform.position);
        Engine.Run(1f);
        Assert.StartsWith("Dad! It's raining outside.", Said);
        Assert.True(quest.CamShow.enabled);
        Engine.Run(3f);
        Assert.StartsWith("Sure, I'll show you", Said);
        Engine.Run(4f);
        Assert.NotNull(Player);
        Assert.False(G("Dad") || G("Rain"));
        Assert.True(refs.Fade.activeSelf);
        Engine.Run(3f);
        Assert.False(G("Girl") || refs.Fade.activeSelf || quest.CamShow.enabled);

        Enter("Study");
        Assert.False(G("Marker"));
        Completed();
    }

    /// <summary>The snow task: the shovel, the patch it clears (one stroke clears half of it) and
    /// the timer of minutes.</summary>
    static Func<GameObject> Snow(float minutes)
    {
        return Task("SnowTask", t =>
        {
            Make("MainDoorOut");
            Make("Outer Floor", null, typeof(MeshRenderer)).GetComponent<MeshRenderer>().material = new Material((Shader)null);
            Make("FillBarFlies", null, typeof(Image));
            Make("Door", Make("GarageDoor", null, typeof(DoorMesh)).transform).tag = "Door";
            G("GarageDoor").GetComponent<DoorMesh>().Name = "GarageDoor";
            var manager = Wire(t.AddComponent<Level3Manager>());
            manager.TaskTime = minutes;
            manager.texture = new Texture2D(2, 2);
            manager.shovelPickPosition.position = new Vector3(0, 0, 2);
            var tool = Wire(Make("Snowfield", t.transform).AddComponent<CleanerTool>());
            tool.type = CleanerTool.ToolType.shovel;
            tool.fillRenderer.sprite = Blank();
            tool.myCam.transform.position = new Vector3(0, 0, -1);
            tool.getPixalAt = tool.fillRenderer.transform;
            tool.scraperSize = new Vector2(8, 8);
            tool.hardness = 0.5f;
            manager.cleanTool = tool;
            var patch = Make("Patch", t.transform).AddComponent<CleanSnow>();
            patch.cleanTool = tool;
            patch.useTrigger = Item("Snow", patch.gameObject, "UseItem").GetComponent<Collider>();
            Item("Shovel", t, "PickupItem");
        });
    }

    /// <summary>The shovel is picked up and used on the patch: one stroke.</summary>
    void Shovel(bool pick)
    {
        if (pick)
        {
            Enter("Shovel");
            Pick(false);
            Engine.Run(0.5f);
            Assert.Equal(new Vector3(0, 0, 2), Player.transform.position);
            Enter("Snow");
        }
        Use();
        Assert.True(Player.GetComponent<Animator>().GetBool("Shovel"));
        Send(Player.GetComponent<HandPosition>(), "EndShovel");
    }

    [Fact]
    public void L3TheSnowIsShovelledBeforeTheTimerAndTheAntennaTurnedToTheSignal()
    {
        Begin(2, Snow(0.05f), Task("AntennaTask", t =>
        {
            var fix = Wire(t.AddComponent<Level3_FixAntenna>());
            t.AddComponent<LevelTargets>().targets = new Transform[0];
            fix.AntennaPos.position = new Vector3(0, 5, 0);
            fix.Antenna.eulerAngles = new Vector3(0, 160, 0);
            Item("AntennaLadder", t, "UseItem");
            Item("RoofTop", t, "Untagged", typeof(EndPointReached_Level8));
        }));
        Assert.Equal("00:03", refs.Timer_Text.text);
        Shovel(true);
        var bar = G("FillBarFlies").GetComponent<Image>();
        Assert.Equal(0, bar.fillAmount);
        Engine.Run(2.5f);
        Assert.Equal("00:01", refs.Timer_Text.text);
        Shovel(false);
        Assert.Equal(1, bar.fillAmount);
        Assert.True(Busy);
        Engine.Run(5.1f);
        Assert.False(G("snowfall"));
        Assert.Equal(1, TaskNumber);
        Assert.NotNull(G("AntennaTask(Clone)"));

        Make("CameraHit", Player.transform);
        Enter("AntennaLadder");
        Use();
        Engine.Frame();
        Assert.Null(G("AntennaLadder"));
        Assert.Equal(new Vector3(0, 5, 0), Player.transform.position);
        Assert.True(Player.GetComponent<Animator>().GetBool("Climb"));
        Enter("RoofTop");
        Assert.True(refs.AntennaUI.activeSelf && refs.AntennaTutorial.activeSelf);
        var fix = GameObject.FindObjectOfType<Level3_FixAntenna>();
        fix.OnRightButtonClicked(true);
        Assert.False(refs.AntennaTutorial.activeSelf);
        Engine.Run(1f);
        Assert.InRange(refs.SignalFillImage.fillAmount, 0.96f, 0.97f);
        Assert.False(refs.AntennaUI.activeSelf);
        Engine.Run(2.5f);
        Assert.True(fix.TVImage.activeSelf);
        Assert.True(Player.GetComponent<Animator>().GetBool("ClimbDown"));
        Engine.Run(8f);
        Completed();
    }

    [Fact]
    public void L3TheTimerRunsOutBeforeTheSnowIsShovelled()
    {
        Begin(2, Snow(0.05f), Task("AntennaTask", t => { }));
        Shovel(true);
        Engine.Run(3.1f);
        Assert.Equal("00:00", refs.Timer_Text.text);
        Assert.True(GameObject.FindObjectOfType<Level3Manager>().snowfall.activeSelf);
        Assert.True(Busy);
        Engine.Run(2f);
        Assert.Equal(0, TaskNumber);
        Failed();
    }

    /// <summary>The dad of the seeds and watering scenes: he walks between points, each with the
    /// trigger that tells the task he is there; his planting or watering state tells it he is done.</summary>
    static GameObject Dad(GameObject t, params Type[] parts)
    {
        var dad = Make("DAD_End", t.transform, parts.Concat(new[] { typeof(Animator), typeof(NavMeshAgent), typeof(BoxCollider) }).ToArray());
        dad.SetActive(false);
        for (int i = 0; i < 2; i++) Item("Spot" + i, Point("Point" + i, t, i + 3, 3).gameObject, "Untagged", typeof(WateringPlantingTrigger_Level4));
        return dad;
    }

    /// <summary>The dad walks to each point in turn and plays the state there until the task ends.</summary>
    void DadWorks(string state)
    {
        var dad = G("DAD_End");
        dad.GetComponent<Animator>().AddBehaviour(ScriptableObject.CreateInstance<PlantingWateringEnding_Level4>(), state);
        for (int i = 0; i < 2; i++)
        {
            Engine.Run(1.5f);
            Assert.Equal(G("Point" + i).transform.position, dad.transform.position);
            Enter("Spot" + i, dad);
            Assert.True(dad.GetComponent<Animator>().GetBool(state));
            dad.GetComponent<Animator>().Play(state);
            dad.GetComponent<Animator>().Play("Idle");
        }
        Engine.Run(2f);
        Assert.False(dad.activeSelf);
    }

    static Func<GameObject> Story(string name, Action<GameObject> fill)
    {
        return Task(name, t => { t.AddComponent<LevelTargets>().targets = new Transform[0]; fill(t); });
    }

    void NextTask(int number)
    {
        Assert.Equal(number, TaskNumber);
        Engine.Run(3.1f);
    }

    [Fact]
    public void L4TheTvStoryTheBurstTyreAndTheGardenDugSownWateredAndGrown()
    {
        UserPrefs.watered = 3;
        UserPrefs.isDug = true;
        Begin(3, Story("TvStory", t => Wire(t.AddComponent<Level4_Story>()).dad.AddComponent<Animator>()),
            Story("TyreBurst", t =>
            {
                var burst = Wire(t.AddComponent<Level4_CarTyreBurst>());
                burst.endPoint.position = new Vector3(0, 0, 30);
            }),
            Task("Planting", t =>
            {
                var garden = Make("Garden").AddComponent<Env_AreaDigged>();
                garden.grass = Make("Grass", garden.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
                garden.plants = new[] { Make("GardenPlant", garden.transform).transform };
                garden.plants[0].gameObject.SetActive(false);
                Make("FillBarFlies", null, typeof(Image));
                var manager = Wire(t.AddComponent<Level4_Planting>());
                manager.shovelPickPosition.position = new Vector3(0, 0, 2);
                var tool = Wire(Make("Soilfield", t.transform).AddComponent<CleanerTool>());
                tool.type = CleanerTool.ToolType.shovel;
                tool.fillRenderer.sprite = Blank();
                tool.myCam.transform.position = new Vector3(0, 0, -1);
                tool.getPixalAt = tool.fillRenderer.transform;
                tool.scraperSize = new Vector2(8, 8);
                manager.cleanTool = tool;
                var soil = Item("Soil", t, "UseItem", typeof(CleanSnow)).GetComponent<CleanSnow>();
                soil.cleanTool = tool;
                soil.useTrigger = soil.GetComponent<Collider>();
                Item("Shovel", t, "PickupItem");
            }),
            Story("SeedsTask", t =>
            {
                var seeds = Wire(t.AddComponent<Level4_Seeds>());
                seeds.area = Item("SeedArea", t);
                seeds.init.transform.position = new Vector3(0, 0, 1);
                seeds.dad = Dad(t);
                seeds.points = new[] { G("Point0").transform, G("Point1").transform };
                Item("Seeds", t, "PickupItem");
            }),
            Story("WateringTask", t =>
            {
                var water = Wire(t.AddComponent<Level4_Watering>());
                water.area = Item("WaterArea", t);
                water.dad = Dad(t, typeof(CharacterIK));
                water.points = new[] { G("Point0").transform, G("Point1").transform };
                Item("WaterCan", t, "PickupItem");
            }),
            Story("Growing", t =>
            {
                var grow = Wire(t.AddComponent<Level4_PlantsGrowing>());
                grow.endPos.position = new Vector3(2, 0, 2);
                grow.plants = new[] { Make("Sprout", t.transform).transform };
                for (int i = 0; i < 2; i++) Make("Stage" + i, grow.plants[0], typeof(MeshRenderer)).transform.localScale = Vector3.zero;
                foreach (var r in grow.plants[0].GetComponentsInChildren<MeshRenderer>()) r.enabled = false;
            }));
        var follow = Camera.main.GetComponent<SmoothFollow>();
        Assert.Equal("camera1", follow.target.name);
        Assert.Equal(new Vector3(30, 30, 30), G("GardenPlant").transform.localScale);
        Assert.Equal(0.2f, G("Grass").GetComponent<SpriteRenderer>().color.a);
        Assert.False(refs.GamePlayUI.activeSelf);
        Assert.True(refs.MiniMapUI.GetComponent<CanvasGroup>().alpha == 0);
        Engine.Run(5f);
        Assert.False(G("tv"));
        Assert.True(Busy);
        Engine.Run(5f);
        Assert.True(refs.GamePlayUI.activeSelf && !Busy);
        NextTask(1);

        Assert.False(G("DadCar"));
        Engine.Run(5f);
        Assert.Equal("camFollow", follow.target.name);
        Assert.False(G("Tyre1"));
        Assert.True(G("smoke").GetComponent<ParticleSystem>().isPlaying);
        Engine.Run(3.5f);
        Assert.InRange(G("car").transform.position.z, 29.79f, 30f);
        Assert.True(refs.GamePlayUI.activeSelf && !Busy);
        Assert.Equal("CameraFollow", follow.target.name);
        NextTask(2);

        Assert.False(G("GardenPlant"));
        Enter("Shovel");
        Pick(false);
        Engine.Run(0.5f);
        Enter("Soil");
        Use();
        Send(Player.GetComponent<HandPosition>(), "EndShovel");
        Assert.Equal(1, G("FillBarFlies").GetComponent<Image>().fillAmount);
        Engine.Run(2f);
        Assert.False(refs.DigitalClockSprite.activeSelf);
        NextTask(3);

        Assert.Equal(new Vector3(0, 0, 1), Player.transform.position);
        Enter("Seeds");
        Pick();
        Assert.Equal("Untagged", G("SeedArea").tag);
        Engine.Run(5f);
        Enter("SeedArea");
        Pick(false);
        Assert.False(refs.GamePlayUI.activeSelf);
        Assert.Equal("plantingCam", follow.target.name);
        DadWorks("Plant");
        Assert.Equal(new Vector3(4, 0, 3), Player.transform.position);
        Assert.True(refs.GamePlayUI.activeSelf && !Busy);
        NextTask(4);

        Make("WaterCanIK", Player.transform);
        Enter("WaterCan");
        Pick();
        Assert.True(Player.GetComponent<CharacterIK>().isActiveIK);
        Engine.Run(5f);
        Enter("WaterArea");
        Pick(false);
        Assert.True(G("waterCam").activeSelf);
        DadWorks("Water");
        Assert.Equal(4, UserPrefs.watered);
        Assert.True(UserPrefs.isDug);
        NextTask(5);

        Assert.False(refs.GamePlayUI.activeSelf);
        Engine.Run(24f);
        Assert.Equal(new Vector3(50, 50, 50), G("Sprout").transform.localScale);
        Assert.InRange(G("Stage1").transform.localScale.x, 0.003f, 0.0031f);
        Assert.Equal(new Vector3(2, 0, 2), Player.transform.position);
        Completed();
    }

    [Fact]
    public void L5ThreeNeighboursComeToTheParkAndItIsCleanedWithTheCleaner()
    {
        Begin(4, Task("ParkStory", t =>
        {
            var story = t.AddComponent<Level5_ParkCleanStory>();
            story.ParkPos = Item("ParkPos", t, "Untagged", typeof(EndPointReached_Level8));
            story.ParkPos.SetActive(false);
            story.neighbors = Enumerable.Range(0, 3).Select(i => Item("ParkClean" + i, t, i == 0 ? "UseItem" : "Untagged", typeof(Animator), typeof(NavMeshAgent))).ToArray();
            story.glows = story.neighbors.Select(n => Make("glow", n.transform)).ToArray();
            for (int i = 0; i < 3; i++)
            {
                story.glows[i].SetActive(false);
                story.neighbors[i].transform.position = new Vector3(i * 2, 0, 5);
                story.neighbors[i].AddComponent<NPC_Follow_Level5>().target = Point("Behind" + i, t, i, -2);
                story.neighbors[i].GetComponent<BoxCollider>().enabled = i == 0;
            }
        }), Story("CleanPark", t =>
        {
            Wire(t.AddComponent<Level5_CleanPark>()).initPos.position = new Vector3(0, 0, -3);
            for (int i = 0; i < 3; i++) Item("Trash" + i, t, "Untagged", typeof(GarbageTriggerScript)).transform.position = new Vector3(i - 1, 0, 4);
            var cleaner = Item("Cleaner", t, "Untagged", typeof(Animator), typeof(NavMeshAgent)).AddComponent<CleanerMan_Level5>();
            cleaner.finalPos = Point("FinalPos", t, 0, 8);
            Wire(cleaner);
        }));
        Assert.False(G("DadCar"));
        var im = Player.GetComponent<InteractionManager>();
        im.TrashBag = Make("TrashBag", Player.transform);
        im.TrashStick = Make("TrashStick", Player.transform);
        Make("Tip", im.TrashStick.transform);
        im.TrashBag.SetActive(false);
        im.TrashStick.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            Enter("ParkClean" + i);
            Use();
            Assert.Equal("Will you come with me to clean the park?", Said);
            Assert.Equal("TrafficPlayer", G("ParkClean" + i).tag);
            Assert.True(Busy);
            Engine.Run(2f);
            Assert.Equal("Sure!", Said);
            Engine.Run(2f);
            Assert.False(Busy);
        }
        Engine.Run(4f);
        Assert.InRange(Vector3.Distance(G("Behind2").transform.position, G("ParkClean2").transform.position), 0.45f, 0.5f);
        Enter("ParkPos");
        Assert.True(Busy);
        Engine.Run(3f);
        NextTask(1);

        Assert.True(im.TrashBag.activeSelf && im.TrashStick.activeSelf);
        Assert.Equal(new Vector3(0, 0, -3), Player.transform.position);
        var hand = Player.GetComponent<HandPosition>();
        Enter("Trash0");
        Assert.True(Busy);
        Send(hand, "OnStick");
        Assert.Equal("Tip", G("Trash0").transform.parent.name);
        Send(hand, "ThrowTrash");
        Assert.False(Busy);
        var cleaner = G("Cleaner");
        for (int i = 0; i < 2; i++)
        {
            Engine.Run(2f);
            var trash = GameObject.FindObjectsOfType<GarbageTriggerScript>().Single(g => g.transform.position == cleaner.transform.position);
            Enter(trash.name, cleaner);
            Assert.True(cleaner.GetComponent<Animator>().GetBool("TrashPick"));
            Send(cleaner.GetComponent<CleanerMan_Level5>(), "OnStick");
            Send(cleaner.GetComponent<CleanerMan_Level5>(), "ThrowTrash");
        }
        Engine.Run(3f);
        Assert.InRange(Vector3.Distance(new Vector3(0, 0, 8), cleaner.transform.position), 0f, 0.2f);
        Assert.True(Busy);
        Engine.Run(2f);
        Assert.False(im.TrashBag.activeSelf || im.TrashStick.activeSelf);
        Completed();
    }

    static void Drag(TouchDragListener item, float x)
    {
        var e = new UnityEngine.EventSystems.PointerEventData(null) { position = new Vector2(x, 0) };
        item.OnBeginDrag(e);
        item.OnDrag(e);
        item.OnEndDrag(e);
    }

    [Fact]
    public void L6TheSnowmanIsRolledAndDressedThenTheFlatTyreChanged()
    {
        Begin(5, Story("Snowman", t =>
        {
            var snow = Wire(t.AddComponent<Level6Manager>());
            snow.snowball = Make("Snowball");
            Engine.RegisterResource("Snowball", snow.snowball);
            snow.snowmanPos = Item("SnowmanPos", t, "UseItem");
            snow.boyPos.position = new Vector3(0, 0, 2);
            snow.UIItems = new[] { Make("Hat", snow.minigame.transform).AddComponent<TouchDragListener>() };
            snow.UIItems[0].target = Point("HatPlace", snow.minigame, 100, 0);
        }), Task("FixCar", t =>
        {
            Make("ITS").AddComponent<ITSCarSpawnerController>();
            var car = Wire(t.AddComponent<Level6_FixCar>());
            car.gameObject.AddComponent<DoorOpener>().targetName = "Boot";
            Make("Open", car.transform);
            Make("Close", car.transform);
            Make("Boot", t.transform).AddComponent<DoorMesh>().Name = "Boot";
            car.trunk = Item("Trunk", t, "UseItem").GetComponent<BoxCollider>();
            car.dropPlaces = Enumerable.Range(0, 3).Select(i => Item("TyrePlace" + i, t, "dropPlace")).ToArray();
            car.glows = Enumerable.Range(0, 3).Select(i => Make("glow" + i, t.transform)).ToArray();
            car.handPos = new[] { car.initPos, car.initPos };
            var tyres = new[] { "trunk_tyre", "flat_tyre", "new_tyre" }.Select(n => Item(n, t, "PickupItem").GetComponent<BoxCollider>()).ToArray();
            car.trunkTyre = tyres[0]; car.oldTyre = tyres[1]; car.newTyre = tyres[2];
            foreach (var g in car.dropPlaces.Concat(car.glows).Append(tyres[2].gameObject)) g.SetActive(false);
            foreach (var c in tyres) c.enabled = false;
        }));
        Enter("SnowmanPos");
        Use();
        Assert.Equal("SnowCam", Camera.main.GetComponent<SmoothFollow>().target.name);
        Assert.Equal(new Vector3(0, 0, 2), Player.transform.position);
        Engine.Run(1f);
        Use();
        var snow = GameObject.FindObjectOfType<Level6Manager>();
        for (int i = 0; i < 3; i++) snow.OnSnowmanMaking();
        Press("OkButton", refs.OkButton);
        for (int i = 0; i < 4; i++) snow.OnSnowmanMaking();
        Press("OkButton", refs.OkButton);
        Transform spot = G("SnowmanPos").transform;
        Assert.InRange(spot.GetChild(0).localScale.x - spot.GetChild(1).localScale.x, 0.39f, 0.41f);
        Assert.False(refs.OkButton.activeSelf);
        Engine.Run(0.6f);
        var hat = GameObject.FindObjectOfType<TouchDragListener>();
        Drag(hat, 20);
        Assert.False(hat.placed);
        Drag(hat, 90);
        Assert.True(hat.placed);
        Engine.Run(2.1f);
        NextTask(1);

        Assert.Equal(new Vector3(10000, 0, 0), G("ITS").transform.position);
        var car = GameObject.FindObjectOfType<Level6_FixCar>();
        var anim = Player.GetComponent<Animator>();
        anim.AddBehaviour(ScriptableObject.CreateInstance<pickPlant>(), "PickPlant");
        anim.AddBehaviour(ScriptableObject.CreateInstance<dropPlant>(), "DropPlant");
        string[] tyres = { "trunk_tyre", "flat_tyre", "new_tyre" };
        for (int i = 0; i < 3; i++)
        {
            if (i != 1)
            {
                Enter("Trunk");
                Use();
                Engine.Run(1.5f);
            }
            Enter(tyres[i]);
            Pick();
            anim.Play("PickPlant");
            anim.Play("Idle");
            Assert.True(anim.GetBool("pickplantstill"));
            Enter("TyrePlace" + i);
            Pick();
            anim.Play("DropPlant");
            Assert.True(anim.GetBool("normal"));
            Engine.Run(3f);
        }
        Completed();
    }

    /// <summary>The car's snowy window: boiled water thrown on it opens the cleaning game, whose
    /// towel has seconds to clear it; the garage door then lets the car drive off.</summary>
    static Func<GameObject> Window(float seconds)
    {
        return Story("WindowTask", t =>
        {
            Item("DoorOpenerGarage", null);
            Wire(Item("Stove", t, "Untagged", typeof(BoilWater)).GetComponent<BoilWater>()).jug = Item("Jug", t);
            var manager = t.AddComponent<Level7Manager>();
            manager.Door = Item("GarageDoor", t, "UseItem");
            manager.toolObjects = new[] { Make("Towel", t.transform, typeof(RectTransform)) };
            manager.car = Make("Car", t.transform).transform;
            manager.carMove = Point("Away", t, 0, 20);
            var tool = Wire(manager).paintingScript = Wire(Make("Cleaner", t.transform).AddComponent<CleanerTool>());
            tool.type = CleanerTool.ToolType.Towel;
            tool.fillRenderer.sprite = Blank();
            tool.myCam.transform.position = new Vector3(0, 0, -1);
            tool.brushRadious = 8;
            tool.TotalTime = seconds;
            tool.enabled = false;
        });
    }

    void ThrowWater()
    {
        GameObject.FindObjectOfType<BoilWater>().WaterDroppedOnScreen();
        Engine.Run(3f);
        Assert.True(G("CleanUI").activeSelf);
        Assert.False(refs.GamePlayUI.activeSelf || Camera.main);
    }

    [Fact]
    public void L7TheRobberyIsReportedAfterTheDriveAndTheCarCleanedAndDrivenOff()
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
            report.initPos.position = new Vector3(0, 0, 3);
        }), Window(3));
        Assert.Equal("roomCam", Camera.main.GetComponent<SmoothFollow>().target.name);
        Engine.Run(18.5f);
        Assert.True(refs.GamePlayUI.activeSelf);
        NextTask(1);

        Assert.False(refs.GamePlayUI.activeSelf);
        Engine.Run(3f);
        Assert.True(Busy);
        Assert.Equal("camFollow", Camera.main.GetComponent<SmoothFollow>().target.name);
        var ui = G("CarUI_Prefab(Clone)").GetComponent<CarDriveUI>();
        Assert.True(ui.driveSelected.activeSelf);
        GameObject.FindObjectOfType<Level7DriveCar>().TaskComplete();
        Assert.False(ui.gameObject.activeSelf);
        Engine.Run(2f);
        NextTask(2);

        Engine.Run(4.5f);
        Assert.Equal(new Vector3(0, 0, 3), Player.transform.position);
        Assert.Equal("police man", G("Arrow").GetComponent<DirectionalArrowController>().target.name);
        Enter("police man");
        Use();
        Assert.StartsWith("Help me Sir!", Said);
        Engine.Run(4f);
        Assert.StartsWith("I’m so sorry", Said);
        Engine.Run(9f);
        NextTask(3);

        Enter("GarageDoor");
        Use();
        Assert.Equal("Clean snow from screen first... ", Said);
        ThrowWater();
        Engine.MousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
        Engine.MouseDown(0);
        Engine.Run(0.1f);
        Engine.MouseUp(0);
        Engine.Run(2.1f);
        Assert.True(refs.GamePlayUI.activeSelf && Camera.main);
        Enter("GarageDoor");
        Use();
        Assert.Null(Player);
        Engine.Run(1f);
        Assert.InRange(G("Car").transform.position.z, 4.9f, 5.1f);
        Completed();
    }

    [Fact]
    public void L7TheWindowIsNotCleanedInTime()
    {
        Begin(6, Window(3));
        ThrowWater();
        Engine.Run(6f);
        Assert.Equal(0, TaskNumber);
        Failed();
    }

    [Fact]
    public void L8TheNeighbourGetsHerDrinksThenTheJogAndTheCoffee()
    {
        Begin(7, Story("Level8_NeighboursTask_a", t =>
        {
            var ask = Wire(t.AddComponent<Level8Controller_New>());
            ask.isFirst = true;
            ask.item = Item("Drinks", t, "PickupItem");
            ask.item.SetActive(false);
            Make("Neighbour", t.transform, typeof(SphereCollider)).tag = "UseItem";
        }), Story("Jogging", t =>
        {
            var jog = Wire(t.AddComponent<level8_Jogging>());
            jog.neighbor = Item("david", t, "UseItem", typeof(NavMeshAgent), typeof(Animator));
            jog.ReachPoint = new[] { "EndPos", "ParkPos", "CoffeePos" }.Select(n => Item(n, t, "Untagged", typeof(EndPointReached_Level8))).ToArray();
            foreach (var g in jog.ReachPoint) g.SetActive(false);
            jog.coffeeScene.SetActive(false);
            jog.coffeePos.position = new Vector3(0, 0, 9);
        }));
        Make("GirlFollowPoint", Player.transform).transform.localPosition = new Vector3(1, 0, 0);
        Make("man", Player.transform, typeof(MeshRenderer));
        Assert.True(G("snow").activeSelf);
        Enter("Neighbour");
        Use();
        Assert.Equal("Sir can you please get me some Drinks", Said);
        Engine.Run(5f);
        Assert.False(G("snow"));
        Enter("Drinks");
        Pick();
        Enter("Neighbour");
        Use();
        Assert.Equal("Thanks a lot Sir...", Said);
        Engine.Run(5f);
        NextTask(1);

        Assert.False(G("DadCar") || refs.runButton.activeSelf);
        Enter("david");
        Use();
        Assert.Equal("Hey, Let's go for jogging!", Said);
        Engine.Run(2.5f);
        Player.transform.position = new Vector3(0, 0, 5);
        Engine.Run(2f);
        Assert.Equal(new Vector3(1, 0, 5), G("david").transform.position);
        Enter("ParkPos");
        Engine.Run(15f);
        Assert.Equal("Let's go for a cup of coffee!", Said);
        Enter("CoffeePos");
        Assert.False(G("david") || refs.GamePlayUI.activeSelf);
        Assert.Equal("coffeeCam", Camera.main.GetComponent<SmoothFollow>().target.name);
        Engine.Run(10f);
        Assert.Equal(new Vector3(0, 0, 9), Player.transform.position);
        Assert.True(refs.runButton.activeSelf && !Busy);
        Enter("EndPos");
        Engine.Run(3f);
        Completed();
    }

    [Fact]
    public void L8OneNeighbourGetsAWrongItemAndTheLevelIsLost()
    {
        string[] wants = { "Bulb", "Food", "Drinks" };
        Begin(7, Story("Neighbours", t =>
        {
            var manager = t.AddComponent<Level8Manager>();
            manager.items = wants.Select(n => Item(n, t, "PickupItem")).ToArray();
            foreach (var g in manager.items) Make("glow", g.transform).SetActive(false);
            manager.items[1].transform.position = new Vector3(3, 0, 0);
            var folks = Enumerable.Range(0, 2).Select(i => Make("Neighbour" + i, t.transform, typeof(SphereCollider)).AddComponent<NeighbourTasks>()).ToArray();
            foreach (var n in folks) { n.tag = "UseItem"; n.neighbours = folks; }
        }));
        var items = GameObject.FindObjectOfType<Level8Manager>().items;
        for (int i = 0; i < 2; i++)
        {
            Enter("Neighbour" + i);
            Use();
            int want = Get<int>(G("Neighbour" + i).GetComponent<NeighbourTasks>(), "itemRequired");
            Assert.Equal("Sir can you please get me " + wants[want], Said);
            GameObject item = items[(want + i) % 3];
            Vector3 start = item.transform.position;
            Enter(item.name);
            Pick();
            Enter("Neighbour" + i);
            Use();
            Assert.Equal(i == 0 ? 1 : -1, G("Neighbour" + i).GetComponent<NeighbourTasks>().gotItem);
            Assert.Equal(start, item.transform.position);
            Assert.True(item.transform.Find("glow").gameObject.activeSelf);
        }
        Assert.StartsWith("This is not what I require", Said);
        Engine.Run(3f);
        Failed();
    }

    [Fact]
    public void L9TheGiftsAreSetOutThenTheThiefIsKnockedDownAndTheBagReturned()
    {
        Begin(8, Task("Gifts", t =>
        {
            var tv = Item("TV", t, "Untagged", typeof(TVTurnOn)).GetComponent<TVTurnOn>();
            tv.Dad = tv.Boy = tv.Girl = Make("Family", t.transform, typeof(Animator), typeof(NavMeshAgent)).AddComponent<PresentsTaskNPC>();
            tv.Dad.target = tv.Dad.transform;
            var gifts = t.AddComponent<Level9Manager>();
            gifts.GiftDropPos = Enumerable.Range(0, 3).Select(i => Item("GiftDropPos" + i, t, "dropPlace")).ToArray();
            gifts.Gifts = Enumerable.Range(1, 3).Select(i => Item("Gift_" + i, t, "PickupItem", typeof(DropTask))).ToArray();
            for (int i = 0; i < 3; i++)
            {
                gifts.Gifts[i].GetComponent<DropTask>().DropPosition = gifts.GiftDropPos[i].transform;
                gifts.Gifts[i].GetComponent<BoxCollider>().enabled = false;
                gifts.GiftDropPos[i].SetActive(false);
            }
        }), Story("Robbery", t =>
        {
            var rob = Wire(t.AddComponent<Level9_Robbery>());
            rob.camSwitch = new[] { rob.Lady.transform, rob.Lady.transform };
            rob.Thief = Make("Thief", t.transform, typeof(Animator), typeof(NavMeshAgent));
            rob.points = new[] { Point("Snatch", t, 0, 10), Point("P1", t, 0, 0), Point("Return", t, 0, 2) };
            rob.runPoints = new[] { Point("R0", t, 4, 10), Point("R1", t, 4, 14) };
            rob.reachPoints = Enumerable.Range(0, 2).Select(i => Item("Reach" + i, t, "Untagged", typeof(EndPointReached_Level8))).ToArray();
            rob.reachPoints[1].SetActive(false);
            rob.handBag = Make("Handbag", rob.handbagPosMom);
        }));
        for (int i = 0; i < 3; i++)
        {
            Engine.Run(0.1f);
            Enter("Gift_" + (i + 1));
            Pick();
            Enter("GiftDropPos" + i);
            Pick();
            Assert.Equal("GiftDropPos" + i, G("Gift_" + (i + 1)).transform.parent.name);
        }
        Assert.True(Busy);
        Engine.Run(2f);
        NextTask(1);

        Assert.False(G("DadCar"));
        Enter("Reach0");
        Assert.True(Busy);
        Engine.Run(6f);
        Assert.Equal("handbagPosDavid", G("Handbag").transform.parent.name);
        Assert.True(refs.AttackButton.activeSelf && !Busy);
        var rob = GameObject.FindObjectOfType<Level9_Robbery>();
        rob.attackButtonClicked();
        Assert.True(refs.AttackButton.activeSelf);
        Engine.Run(1f);
        Player.transform.position = G("Thief").transform.position + Vector3.forward * 0.5f;
        rob.attackButtonClicked();
        Assert.True(G("Thief").GetComponent<Animator>().GetBool("Fall"));
        Engine.Run(1f);
        Assert.Equal(rob.handBag, Player.GetComponent<InteractionManager>().ToPickUp);
        Enter("Reach1");
        Assert.Equal("Thank you so much :) ", Said);
        Assert.Equal("handbagPosMom", G("Handbag").transform.parent.name);
        Engine.Run(8f);
        Completed();
    }
}
