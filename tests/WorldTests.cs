// The world the player moves through: doors, guide arrows, the car, the shell's settings, the
// mini-map and the pause map.
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test here builds its objects inside Build, starts a level with Level where it needs one,
/// moves time forward with Engine.Run or Engine.Frame, and ends by checking that Engine.Exceptions
/// is empty, so a failure raised inside a frame still fails the test.
/// </summary>
public class WorldTests : LevelTest
{
    /// <summary>
    /// Builds a door in two parts. One is a DoorMesh whose Name equals mesh. The other is an opener
    /// with a BoxCollider whose targetName is that same string. The opener gets an empty TaskName
    /// and speed 2, plus "Open" and "Close" child poses.
    /// </summary>
    static DoorOpener Door(string mesh, DoorOpener.DoorOpenCondition condition, DoorOpener.DoorOpenType type)
    {
        Make("Mesh", null, typeof(DoorMesh)).GetComponent<DoorMesh>().Name = mesh;
        var door = Make(mesh + "Opener", null, typeof(BoxCollider)).AddComponent<DoorOpener>();
        door.targetName = mesh;
        door.TaskName = "";
        door.openCondition = condition;
        door.Type = type;
        door.speed = 2;
        // The Open pose sits at (1,0,0) with yaw 90 and Close keeps the identity pose. The door
        // test expects a rotating door to reach yaw 90 and a sliding door to reach x 1, which are
        // the values of this pose.
        Make("Open", door.transform).transform.SetPositionAndRotation(new Vector3(1, 0, 0), Quaternion.Euler(0, 90, 0));
        Make("Close", door.transform);
        return door;
    }

    // A task prefab is an asset: registered before the build ends, it gets no Awake or OnEnable.
    static void Asset(GameObject prefab) { Engine.RegisterResource("Prefabs/" + prefab.name, prefab); }

    /// <summary>
    /// Reuses any Collider the object already has, so repeated calls on Player hand every trigger
    /// the same collider instead of stacking new BoxColliders.
    /// </summary>
    static Collider Body(GameObject go) { return go.GetComponent<Collider>() ?? go.AddComponent<BoxCollider>(); }

    // A bubble under the tutorial dialog, as the scene's dialog holds.
    static GameObject Bubble()
    {
        // The bubble is the first child of the TutorialManager's Dialog, so the scene's dialog
        // must have at least one child before this is called.
        return SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).gameObject;
    }

    [Fact]
    public void AutoDoorOpensForCharactersAndManualDoorOnCall()
    {
        DoorOpener front = null, back = null;
        Build(() =>
        {
            front = Door("FrontDoor", DoorOpener.DoorOpenCondition.Auto, DoorOpener.DoorOpenType.Rotate);
            back = Door("BackDoor", DoorOpener.DoorOpenCondition.Manual, DoorOpener.DoorOpenType.Slide);
        });
        Level(0, Make("Task"));
        Engine.Run(0.2f);
        var heard = new List<string>();
        // The two door events are static. The handlers are removed in the finally block so they
        // don't keep recording into this list during later tests.
        DoorOpener.OnDoorOpening opening = (task, door) => heard.Add(task + " opening");
        DoorOpener.OnDoorOpen opened = (open, task) => heard.Add(task + (open ? " open" : " closed"));
        DoorOpener.onDoorOpening += opening;
        DoorOpener.onDoorOpen += opened;
        try
        {
            // Neither call may raise an event within the next second: the auto door ignores a
            // non-player body, and the manual door ignores the player's touch.
            Send(front, "OnTriggerEnter", Body(Make("Ball")));
            Send(back, "OnTriggerEnter", Body(Player));
            Engine.Run(1f);
            Assert.Empty(heard);

            // At speed 2 one second is enough for the rotating door to reach the Open pose's yaw
            // of 90, checked to one decimal.
            Send(front, "OnTriggerEnter", Body(Player));
            Engine.Run(1f);
            Assert.Equal(90f, GameObject.Find("FrontDoor").transform.eulerAngles.y, 1);
            Assert.True(front.doorMesh.isDoorOpen);

            // The manual door moves only when Open and Close are called, and it slides between the
            // Open child's x of 1 and the origin.
            back.Open();
            Engine.Run(1f);
            Assert.Equal(new Vector3(1, 0, 0), GameObject.Find("BackDoor").transform.position);
            back.Close();
            Engine.Run(1f);
            Assert.Equal(Vector3.zero, GameObject.Find("BackDoor").transform.position);
            front.Close();
            Engine.Run(1f);
            Assert.Equal(0f, GameObject.Find("FrontDoor").transform.eulerAngles.y, 1);
            // Closing an already closed door with UseLocalRotation set still raises a second
            // "FrontDoor closed", which is why that entry appears twice at the end of the expected
            // list.
            front.UseLocalRotation = true;
            front.Close();
            Engine.Run(1f);
            Assert.Empty(Engine.Exceptions);
            // Each door raises its "opening" event before its "open" event, and the events arrive
            // in the order the doors were driven.
            Assert.Equal(new[] { "FrontDoor opening", "FrontDoor open", "BackDoor opening", "BackDoor open", "BackDoor closed", "FrontDoor closed", "FrontDoor closed" }, heard);
        }
        finally
        {
            DoorOpener.onDoorOpening -= opening;
            DoorOpener.onDoorOpen -= opened;
        }
    }

    [Fact]
    public void OpenItemOpensOnTouch()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("FridgeTask");
            var fridge = Make("Fridge", task.transform, typeof(BoxCollider));
            fridge.tag = "OpenItem";
            var open = fridge.AddComponent<OpenBehaviour>();
            // Leaf is the part that moves; Target only supplies the pose Leaf should reach.
            open.Object = Make("Leaf", fridge.transform).transform;
            open.Target = Make("Target", fridge.transform).transform;
            // After five seconds Leaf is expected at z 1 and local yaw 80, matching this Target
            // pose, with z checked to one decimal and the yaw to whole degrees.
            open.Target.SetPositionAndRotation(new Vector3(0, 0, 1), Quaternion.Euler(0, 80, 0));
            Asset(task);
        });
        Level(0, task);
        Engine.Run(0.2f);

        // The touch goes through the player's InteractionManager instead of the fridge's own
        // collider, and the "OpenItem" tag is what marks the fridge for it.
        Send(Player.GetComponent<InteractionManager>(), "OnTriggerEnter", GameObject.Find("Fridge").GetComponent<Collider>());
        Engine.Run(5f);
        Transform leaf = GameObject.Find("Leaf").transform;
        Assert.Equal(1f, leaf.position.z, 1);
        Assert.Equal(80f, leaf.localEulerAngles.y, 0);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DoorwayEndsShoppingOnlyAfterTheBill()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("ShoppingTask");
            var doorway = Make("Doorway", task.transform, typeof(BoxCollider), typeof(DoorwayScript));
            Make("Counter", task.transform, typeof(BoxCollider)).AddComponent<GroceryCounter>().doorway = doorway;
            Asset(task);
        });
        Level(13, task, Make("Next"));
        Engine.Run(0.2f);
        GameObject bubble = Bubble();
        var doorway = GameObject.Find("Doorway").GetComponent<DoorwayScript>();
        Collider player = Body(Player);

        // Three entries, two back to back and one after 30 seconds, leave doorHit at 2, so not
        // every entry is counted.
        Send(doorway, "OnTriggerEnter", player);
        Send(doorway, "OnTriggerEnter", player);
        Engine.Run(30f);
        Send(doorway, "OnTriggerEnter", player);
        Assert.Equal(2, doorway.doorHit);
        Engine.Run(30f);
        // A further entry before the counter has been touched shows the tutorial bubble with the
        // not-bought message instead of ending the task.
        Send(doorway, "OnTriggerEnter", player);
        Assert.True(bubble.activeSelf);
        Assert.StartsWith("You have either not bought", SingletonForScripts<TutorialManager>.Instance.Dialog_Text.text);
        Engine.Run(3f);

        // Once the counter trigger has fired, the doorway makes the player busy. After 2.1 seconds
        // the level has moved to task 1 and the player is free again.
        Send(GameObject.Find("Counter").GetComponent<GroceryCounter>(), "OnTriggerEnter", player);
        Send(doorway, "OnTriggerEnter", player);
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Engine.Run(2.1f);
        Assert.Equal(1, TaskNumber);
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GuideArrowsPointTheWayAndHideOnArrival()
    {
        GameObject task = null, pointer = null;
        Build(() =>
        {
            // The pointer object keeps the name "DirectionalCricle" exactly as written, because
            // the arrow is looked up under that name.
            pointer = Make("DirectionalCricle", null, typeof(DirectionalArrowController));
            Make("Circle", pointer.transform);
            task = Make("DogFoodTask");
            var targets = task.AddComponent<LevelTargets>();
            targets.targets = new[] { Make("Bowl", task.transform).transform };
            // The bowl is the level target at (10,0,0). The pointer is expected to turn to yaw 90,
            // which in Unity faces along +x.
            targets.targets[0].position = new Vector3(10, 0, 0);
            var arrows = task.AddComponent<ArrowsController>();
            arrows.Arrows = new[] { Make("ToFood", task.transform), Make("ToBowl", task.transform) };
            arrows.Arrows[1].SetActive(false);
            Make("DogFood", task.transform, typeof(BoxCollider)).tag = "PickupItem";
            Make("BowlTrigger", task.transform, typeof(BoxCollider)).AddComponent<trigger_arrow>().arrow = arrows.Arrows[1];
            Make("HallTrigger", null, typeof(BoxCollider)).AddComponent<deactive>().arrow = pointer;
            Asset(task);
        });
        Level(2, task);
        Engine.Run(0.2f);
        // The pointer is still hidden at 0.2 seconds and becomes visible by 4.7 seconds.
        Assert.False(pointer.activeSelf);
        Engine.Run(4.5f);
        Assert.True(pointer.activeSelf);
        Assert.Equal(90f, pointer.transform.eulerAngles.y, 0);

        // Picking up the dog food removes "ToFood" from GameObject.Find's results and leaves
        // "ToBowl" findable. Find only returns active objects.
        Send(Player.GetComponent<InteractionManager>(), "OnTriggerEnter", GameObject.Find("DogFood").GetComponent<Collider>());
        Press("pickup", refs.PickUp);
        Assert.False(GameObject.Find("ToFood"));
        GameObject toBowl = GameObject.Find("ToBowl");
        Assert.True(toBowl);
        // The bowl trigger hides only the arrow assigned to it. The hall trigger, a separate
        // object outside the task, hides the pointer.
        Send(GameObject.Find("BowlTrigger").GetComponent<trigger_arrow>(), "OnTriggerEnter", Body(Player));
        Assert.False(toBowl.activeSelf);
        Send(GameObject.Find("HallTrigger").GetComponent<deactive>(), "OnTriggerEnter", Body(Player));
        Assert.False(pointer.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Sets only the local x and z, so the returned point keeps its parent's height.
    /// </summary>
    static Transform Point(string name, Transform parent, float x, float z = 0)
    {
        var t = Make(name, parent).transform;
        t.localPosition = new Vector3(x, 0, z);
        return t;
    }

    /// <summary>
    /// Touching the door's collider brings up the enter button. Pressing it and waiting 2.2 seconds
    /// parents the player to the car, the door's parent, turns off PlayerController and shows the
    /// car UI.
    /// </summary>
    void EnterCar(SitInsideCar sit)
    {
        Send(Player.GetComponent<InteractionManager>(), "OnTriggerEnter", sit.GetComponent<Collider>());
        Assert.True(refs.CarEnterButton.activeSelf);
        Press("UseCar", refs.CarEnterButton);
        Engine.Run(2.2f);
        Assert.Same(sit.transform.parent, Player.transform.parent);
        Assert.False(Player.GetComponent<PlayerController>().enabled);
        Assert.True(refs.CarUI.activeSelf);
    }

    [Fact]
    public void PlayerGetsIntoTheCarDrivesOutAndParks()
    {
        GameObject task = null, wall = null, fireworks = null;
        Build(() =>
        {
            // The traffic spawner is checked later: RemoveAllCars(1) moves it to x 10000, and
            // parking puts it back at the origin.
            Make("Traffic", null, typeof(ITSCarSpawnerController));
            task = Make("level6_DRIVEthome");
            var car = Make("player_car", task.transform, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource));
            car.transform.position = new Vector3(0, 0, 5);
            // At build time the car is kinematic, its audio is off and TSSimpleCar is disabled.
            // The test relies on entering the car to change these.
            car.GetComponent<Rigidbody>().isKinematic = true;
            car.GetComponent<AudioSource>().enabled = false;
            car.GetComponent<AudioSource>().clip = new AudioClip();
            car.AddComponent<TSSimpleCar>().enabled = false;
            // Detection flips the car's body: the player leaving makes it non-kinematic, and the
            // player entering makes it kinematic again.
            Make("Detection", car.transform, typeof(BoxCollider), typeof(PlayerDetection));
            var door = Make("DriverDoor", car.transform, typeof(BoxCollider));
            door.tag = "UseCarEnter";
            door.transform.localPosition = new Vector3(1, 0, 0);
            Make("Mesh", door.transform, typeof(DoorMesh)).GetComponent<DoorMesh>().Name = "DadCarDoor";
            var opener = door.AddComponent<DoorOpener>();
            opener.targetName = "DadCarDoor";
            opener.TaskName = "SitInSideTheCar";
            opener.Type = DoorOpener.DoorOpenType.Rotate;
            opener.speed = 2;
            Make("Open", door.transform).transform.localEulerAngles = new Vector3(0, 60, 0);
            Make("Close", door.transform);
            var sit = door.AddComponent<SitInsideCar>();
            // Out and the door-open point share one transform, 0.5 along the door's local x, while
            // In lies 0.6 the other way. The door itself sits at local x 1 on the car.
            sit.DoorOpenPosition = sit.carOutPos = Point("Out", door.transform, 0.5f);
            sit.carInPos = Point("In", door.transform, -0.6f);
            sit.handle_pos = sit.targetPos = door.transform;
            sit.cam_follow = Point("CarCam", car.transform, 0, -4);
            sit.sitAnimator = new RuntimeAnimatorController();
            sit.radious = 0.3f;
            sit.maxDistance = 2;
            // The clone gets a different door name and a different mesh/opener target, so Find and
            // the opener can tell the bonus car's door apart from the driver's door.
            var bonus = Object.Instantiate(car, task.transform);
            bonus.transform.position = new Vector3(-10, 0, 5);
            bonus.transform.Find("DriverDoor").name = "BonusDoor";
            bonus.GetComponentInChildren<DoorMesh>().Name = bonus.GetComponentInChildren<DoorOpener>().targetName = "BonusCarDoor";
            // A wall at x 2.5 next to the driver's side is there to make the first exit fail.
            wall = Make("Wall", null, typeof(BoxCollider));
            wall.transform.position = new Vector3(2.5f, 0, 8);
            // The spot is 15 units ahead of the car's start at z 5, with tolerate_rate 4.
            var spot = Make("ParkingSpot", task.transform).AddComponent<isParked>();
            spot.transform.position = new Vector3(0, 0, 20);
            spot.car = car.GetComponent<Rigidbody>();
            spot.tolerate_rate = 4;
            spot.arrow = Make("ParkArrow", task.transform);
            Make("parking_glow", task.transform);
            fireworks = Make("Fireworks", Make("LevelCompleteFirework2").transform);
            fireworks.SetActive(false);
            Asset(task);
        });
        Level(5, task);
        Engine.Run(0.2f);
        var sitIn = GameObject.Find("DriverDoor").GetComponent<SitInsideCar>();
        var body = sitIn.GetComponentInParent<Rigidbody>();
        Send(GameObject.Find("Detection").GetComponent<PlayerDetection>(), "OnTriggerExit", Body(Player));
        Assert.False(body.isKinematic);
        Send(GameObject.Find("Detection").GetComponent<PlayerDetection>(), "OnTriggerEnter", Body(Player));
        Assert.True(body.isKinematic);

        EnterCar(sitIn);
        Assert.False(body.isKinematic);
        Assert.Equal(sitIn.cam_follow, Object.FindObjectOfType<SmoothFollow>().target);
        // CarDriveUI is added to CarUI after the scene is running, so Wire has to link its
        // references by hand. ToggleDrive(-1) selects reverse and 1 selects drive.
        var gears = Wire(refs.CarUI.AddComponent<CarDriveUI>());
        gears.ToggleDrive(-1);
        Assert.True(gears.reverseSelected.activeSelf && !gears.driveSelected.activeSelf);
        gears.ToggleDrive(1);
        Assert.True(gears.driveSelected.activeSelf && !gears.reverseSelected.activeSelf);
        Engine.Axis("Vertical", 1);
        Engine.Run(0.2f);
        Engine.Axis("Vertical", 0);
        // While the wall stands the exit is refused: after 3.5 seconds the car UI is still shown
        // and the engine sound is playing.
        sitIn.OnExitFromCar();
        Engine.Run(3.5f);
        Assert.True(refs.CarUI.activeSelf);
        Assert.True(body.GetComponent<AudioSource>().isPlaying);
        wall.SetActive(false);
        sitIn.OnExitFromCar();
        Assert.False(refs.CarUI.activeSelf);
        Engine.Run(3.5f);
        Assert.Null(Player.transform.parent);
        // x 1.5 is the door's x of 1 plus Out's 0.5. A z of 8 puts the player beside the wall's z,
        // so the car has moved forward from its start at z 5.
        Assert.True(new Vector3(1.5f, 0, 8) == Player.transform.position);
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Assert.True(refs.GamePlayUI.activeSelf);
        Assert.False(body.GetComponent<AudioSource>().isPlaying);
        var bonusSit = GameObject.Find("BonusDoor").GetComponent<SitInsideCar>();
        EnterCar(bonusSit);
        bonusSit.OnExitFromCar();
        Engine.Run(3.5f);
        Assert.Null(Player.transform.parent);

        EnterCar(sitIn);
        // Removing the traffic moves the spawner to x 10000.
        ITSCarSpawnerController.Instance.RemoveAllCars(1);
        Assert.Equal(10000f, GameObject.Find("Traffic").transform.position.x);
        Engine.Axis("Vertical", 1);
        Engine.Run(0.4f);
        // Parking does not finish at once. About 0.9 seconds after the trigger the task is still 0
        // but the traffic is back, and 0.3 seconds later the task is 1, the car is kinematic
        // again, the car UI is hidden and the fireworks are active.
        Send(GameObject.Find("ParkingSpot").GetComponent<isParked>(), "OnTriggerEnter", body.GetComponent<Collider>());
        Engine.Run(0.4f);
        Engine.Axis("Vertical", 0);
        Engine.Run(0.5f);
        Assert.Equal(0, TaskNumber);
        Assert.Equal(Vector3.zero, GameObject.Find("Traffic").transform.position);
        Engine.Run(0.3f);
        Assert.Equal(1, TaskNumber);
        Assert.True(body.isKinematic);
        Assert.False(refs.CarUI.activeSelf);
        Assert.True(fireworks.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ShellSetsQualityKeepsQuietFadesInAndEscapesToTheMenu()
    {
        // Registering the menu scene lets the Escape press later load it by name.
        Engine.RegisterScene("BPK_MainMenu", () => Make("MainMenu"));
        AudioSource music = null, piano = null;
        StartFade fade = null;
        var click = new AudioClip();
        Build(() =>
        {
            Make("Quality", null, typeof(QualitySettingsScript));
            music = Make("Music", null, typeof(AudioSource), typeof(soundcheck)).GetComponent<AudioSource>();
            music.clip = click;
            piano = Make("PianoSource", null, typeof(AudioSource)).GetComponent<AudioSource>();
            Make("Piano", null, typeof(PianoManager)).GetComponent<PianoManager>().Source = piano;
            var sounds = Make("SoundManager", null, typeof(AudioSource)).AddComponent<SoundManager>();
            sounds.gamePlayEffectsSource = sounds.GetComponent<AudioSource>();
            sounds.sounds = new[] { new SoundManager.Sound { state = GameManager.SoundState.DOOR_OPENING_SOUND, clip = click } };
            fade = Make("Fade", null, typeof(RectTransform), typeof(Image), typeof(StartFade)).GetComponent<StartFade>();
            fade.img = fade.GetComponent<Image>();
            fade.fadeSpeed = 2;
            fade.startDelay = 0.5f;
            Make("Back", null, typeof(toMainMenu));
        });
        // Before any frame the music is already playing and the fade image starts fully black.
        Assert.True(music.isPlaying);
        Assert.Equal(Color.black, fade.img.color);
        // These preferences are static and shared with other tests, so the finally block turns
        // both back on.
        UserPrefs.isSound = UserPrefs.isMusic = false;
        try
        {
            Engine.Frame();
            // The quality level is 0 on devices with under 1600 MB of system memory and 1
            // otherwise.
            Assert.Equal(SystemInfo.systemMemorySize < 1600 ? 0 : 1, QualitySettings.GetQualityLevel());
            Assert.False(music.isPlaying);
            Assert.True(piano.mute);
            // With isSound off, PlaySound plays nothing, so lastPlayed stays null. With it on, the
            // clip mapped to DOOR_OPENING_SOUND is played.
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.DOOR_OPENING_SOUND);
            Assert.Null(SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.lastPlayed);
            UserPrefs.isSound = true;
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.DOOR_OPENING_SOUND);
            Assert.Same(click, SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.lastPlayed);
        }
        finally { UserPrefs.isSound = UserPrefs.isMusic = true; }

        // With startDelay 0.5 and fadeSpeed 2 the fade is still shown at 0.9 seconds. By 1.1
        // seconds it is hidden with alpha at or below 0.
        Engine.Run(0.9f);
        Assert.True(fade.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(fade.gameObject.activeSelf);
        Assert.True(fade.img.color.a <= 0);
        // The coroutine runs on another behaviour. StartFading(1f) makes the fade active at full
        // alpha at once, and it is hidden again within 1.6 seconds.
        Object.FindObjectOfType<QualitySettingsScript>().StartCoroutine(fade.StartFading(1f));
        Assert.True(fade.gameObject.activeSelf);
        Assert.Equal(1f, fade.img.color.a);
        Engine.Run(1.6f);
        Assert.False(fade.gameObject.activeSelf);

        // Escape loads the main menu scene, which removes the "Back" object along with the rest of
        // the old scene.
        Engine.KeyDown(KeyCode.Escape);
        Engine.Frame();
        Assert.NotNull(GameObject.Find("MainMenu"));
        Assert.Null(GameObject.Find("Back"));
        Assert.Empty(Engine.Exceptions);
    }

    static RectTransform Rect(string name, Transform parent, float size, params System.Type[] components)
    {
        var rect = (RectTransform)Make(name, parent, typeof(RectTransform)).transform;
        foreach (var c in components) rect.gameObject.AddComponent(c);
        rect.sizeDelta = Vector2.one * size;
        return rect;
    }

    [Fact]
    public void MiniMapFollowsThePlayerUpToItsEdge()
    {
        RectTransform group = null, arrow = null;
        Build(() =>
        {
            var map = Make("MiniMapUI", null, typeof(Canvas)).AddComponent<MapCanvasController>();
            // With mapScale 2, a player at (10,0,20) shifts the 400-wide marker group by
            // (-20,-40). The map moves against the player while the arrow stays centred, and a yaw
            // of 90 shows as an arrow z of 270.
            map.mapScale = 2;
            var inner = Rect("InnerMap", map.transform, 100, typeof(Image), typeof(InnerMap));
            group = Rect("MarkerGroup", inner, 400, typeof(MarkerGroup));
            arrow = Rect("MapArrow", inner, 10, typeof(Image), typeof(MapArrow));
        });
        Level(4, Make("Task"));
        Engine.Run(0.2f);
        Assert.Same(Player.transform, MapCanvasController.Instance.playerTransform);

        Player.transform.SetPositionAndRotation(new Vector3(10, 0, 20), Quaternion.Euler(0, 90, 0));
        Engine.Frame();
        Assert.Equal(new Vector2(-20, -40), group.anchoredPosition);
        Assert.Equal(Vector2.zero, arrow.anchoredPosition);
        Assert.Equal(270f, arrow.eulerAngles.z, 1);

        // At x 100 the group would move by -200, but it stops at -150, which is (400 - 100) / 2.
        // The arrow takes up the remaining 50 and so reaches the 100-wide inner map's edge.
        Player.transform.position = new Vector3(100, 0, 0);
        Engine.Frame();
        Assert.Equal(new Vector2(-150, 0), group.anchoredPosition);
        Assert.Equal(new Vector2(50, 0), arrow.anchoredPosition);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PauseMapShowsThePlayerAndTheMarkedPlaces()
    {
        MenuManager menu = null;
        PauseMapCanvas map = null;
        // The shop marker has to show this exact sprite.
        Sprite shopIcon = Blank();
        Build(() =>
        {
            menu = Make("Menu Manager").AddComponent<MenuManager>();
            menu.pausePanel = Make("PausePanel", null, typeof(RectTransform));
            menu.pausePanel.SetActive(false);
            map = Rect("PauseMap", menu.pausePanel.transform, 1000).gameObject.AddComponent<PauseMapCanvas>();
            // Set writes fields by name, so "PlayermMarker" has to match the field's spelling
            // exactly.
            Set(map, "Area", new Vector2(100, 100));
            Set(map, "MapTextureSize", new Vector2(1000, 1000));
            Set(map, "PlayermMarker", Rect("PlayerMarker", map.transform, 20, typeof(Image)).GetComponent<Image>());
            Set(map, "MarkersParent", Rect("Markers", map.transform, 1000));
            Set(map, "MarkerPrefab", Prefab("Marker", typeof(RectTransform), typeof(Image)));
            var shop = Make("Shop").AddComponent<PauseMapMarker>();
            shop.transform.position = new Vector3(20, 0, 10);
            shop.markerSprite = shopIcon;
            shop.markerSize = 10;
            Make("Bank").AddComponent<PauseMapMarker>().transform.position = new Vector3(-30, 0, 0);
        });
        Level(4, Make("Task"));
        Engine.Run(0.2f);
        // The expected numbers use 5 map units per world unit: the player at (10,-20) appears at
        // (50,-100), and the shop at (20,10) at (100,50).
        Player.transform.SetPositionAndRotation(new Vector3(10, 0, -20), Quaternion.Euler(0, 45, 0));

        menu.OnButtonPress("Pause");
        Engine.Frame();
        // Pausing sets timeScale to 0, and Resume sets it back to 1 and hides the panel.
        Assert.Equal(0f, Time.timeScale);
        var player = (RectTransform)Get<Image>(map, "PlayermMarker").transform;
        Assert.Equal(new Vector2(50, -100), player.anchoredPosition);
        Assert.Equal(315f, player.localEulerAngles.z, 1);
        var markers = Get<Transform>(map, "MarkersParent");
        // The markers parent is offset by the negative of the player's map position, (-50,100).
        Assert.Equal(new Vector2(-50, 100), ((RectTransform)markers).anchoredPosition);
        Assert.Equal(2, markers.childCount);
        var shopMarker = (RectTransform)markers.GetChild(0);
        Assert.Equal(new Vector2(100, 50), shopMarker.anchoredPosition);
        Assert.Equal(new Vector2(10, 10), shopMarker.sizeDelta);
        Assert.Same(shopIcon, shopMarker.GetComponent<Image>().sprite);
        // After pausing there are no PauseMapMarker components left, yet each marker keeps
        // following its object: the shop's marker moves to (0,250) and the deactivated bank's
        // marker is hidden.
        Assert.Null(Object.FindObjectOfType<PauseMapMarker>());

        menu.OnButtonPress("Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(menu.pausePanel.activeSelf);
        GameObject.Find("Shop").transform.position = new Vector3(0, 0, 50);
        GameObject.Find("Bank").SetActive(false);
        menu.OnButtonPress("Pause");
        Engine.Frame();
        Assert.Equal(2, markers.childCount);
        Assert.Equal(new Vector2(0, 250), shopMarker.anchoredPosition);
        Assert.False(markers.GetChild(1).gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
