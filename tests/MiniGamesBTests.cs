// The mini-games G8-G14, each played to its result: the task prefab built as the scene holds it,
// run in a one-task level, the player's acts made as Unity makes them.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MiniGamesBTests : LevelTest
{
    /// <summary>Runs a one-task level holding the task prefab and returns its instance. The menu bar
    /// has its two children, the main camera is References.mainCam and the player's hand is set.</summary>
    GameObject Play(int level, GameObject task)
    {
        Level(level, task);
        var bar = GameObject.FindWithTag("MenuBar").transform;
        Make("Menu", bar);
        Make("Controls", bar, typeof(CanvasGroup));
        refs.mainCam = GameObject.Find("Main Camera");
        refs.mainCam.AddComponent<ProtectFromWall>();
        Engine.Run(0.2f);
        refs.player.GetComponent<HandPosition>().RightHand = refs.player.transform.Find("Hand1");
        return GameObject.Find(task.name + "(Clone)");
    }

    static PointerEventData Pointer(Vector2 at = default(Vector2)) { return new PointerEventData(EventSystem.current) { position = at }; }

    /// <summary>The level's end 4 s after its one task reported: complete on a win, failed on a loss.</summary>
    void Ends(bool win)
    {
        Engine.Run(4.1f);
        Assert.Equal(win, Game.levelCompletePanel.activeSelf);
        Assert.Equal(!win, Game.levelFailPanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // G8 ------------------------------------------------------------------------------------------

    GameObject SnowballFight()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("SnowballFight", null, typeof(LevelTargets));
            task.GetComponent<LevelTargets>().targets = new[] { task.transform };
            var ball = Prefab("Snowball", typeof(Rigidbody), typeof(SphereCollider), typeof(SnowballScript));
            ball.GetComponent<SphereCollider>().enabled = false;
            Make("Mesh", ball.transform);
            ball.GetComponent<SnowballScript>().particle = Make("Splash", ball.transform);
            ball.GetComponent<SnowballScript>().particle.SetActive(false);
            var start = Make("StartTrigger", task.transform, typeof(BoxCollider)).AddComponent<StartSnowballFight>();
            Make("Glow", start.transform);
            var sp = Make("SnowPlayer", task.transform, typeof(BoxCollider)).AddComponent<PlayerSnowBall>();
            sp.enabled = false;
            sp.playercollider = Make("Body", sp.transform).AddComponent<BoxCollider>();
            sp.snowball = ball;
            start.player = sp;
            var boys = Enumerable.Range(1, 3).Select(i =>
            {
                var b = Make("Boy" + i, task.transform, typeof(Animator), typeof(BoxCollider), typeof(UnityEngine.AI.NavMeshAgent)).AddComponent<SnowBallFight>();
                b.hand = Make("Hand", b.transform).transform;
                b.RunPos = Make("RunPos", task.transform).transform;
                b.snowball = ball;
                return b;
            }).ToArray();
            start.boy1 = boys[0]; start.boy2 = boys[1]; start.boy3 = boys[2];
            Make("FillBarFlies", null, typeof(Image));
            Make("SnowballCount", null, typeof(Text)).tag = "SnowballCount";
        });
        return task;
    }

    /// <summary>Enters the fight's trigger; the duck and throw buttons carry DuckThrowListener.</summary>
    GameObject StartFight()
    {
        GameObject fight = Play(10, SnowballFight());
        Player.GetComponent<InteractionManager>().SnowballPointer = Make("Pointer", Player.transform);
        refs.walkButton.AddComponent<ETCButton>();
        Make("Buttons", refs.CT1.transform);
        Make("Joystick", Make("Move", refs.CT1.transform).transform, typeof(ETCJoystick));
        refs.DuckButton.AddComponent<DuckThrowListener>();
        refs.ThrowBallButton.AddComponent<DuckThrowListener>();
        Send(fight.transform.Find("StartTrigger").GetComponent<StartSnowballFight>(), "OnTriggerEnter", Player.GetComponent<Collider>());
        return fight;
    }

    /// <summary>A throw: the button, the throw animation's release event, the ball armed 1 s later
    /// meeting the collider it flies into.</summary>
    void Throw(Collider into)
    {
        refs.ThrowBallButton.GetComponent<DuckThrowListener>().OnPointerDown(Pointer());
        Send(Player.GetComponent<HandPosition>(), "PlayerThrowSnowBall");
        Engine.Run(1.1f);
        Hit("ClonePlayer", into);
        Engine.Run(2.1f);
    }

    /// <summary>An armed ball (its collider on) flies into a collider: physics sends the trigger.</summary>
    static void Hit(string ball, Collider into)
    {
        var b = GameObject.Find(ball);
        Assert.True(b.GetComponent<SphereCollider>().enabled);
        b.SendMessage("OnTriggerEnter", into);
    }

    [Fact]
    public void SnowballFightKnocksOutTheThreeBoysAndADuckDodgesTheirBall()
    {
        GameObject fight = StartFight();
        var sp = fight.GetComponentInChildren<PlayerSnowBall>();
        Assert.True(sp.enabled && refs.DuckButton.activeSelf && refs.ThrowBallButton.activeSelf);
        Assert.False(ObjectiveManagerActive());
        Assert.Equal("12", GameObject.FindWithTag("SnowballCount").GetComponent<Text>().text);

        // A boy's throws, each started 4 to 6 s after the last (its animation's events make and
        // throw the ball): the player ducks the first, the second hits.
        var boy = fight.transform.Find("Boy1").GetComponent<SnowBallFight>();
        var duck = refs.DuckButton.GetComponent<DuckThrowListener>();
        for (int i = 0; i < 2; i++)
        {
            Engine.Run(6.1f);
            Assert.True(boy.GetComponent<Animator>().GetBool("ThrowSnowBall"));
            Send(boy, "MakeSnowBall");
            Engine.Run(3f);
            Send(boy, "ThrowSnowBall");
            if (i == 0) duck.OnPointerDown(Pointer());
            Engine.Run(0.6f);
            Hit("CloneBoy", fight.transform.Find("SnowPlayer").GetComponent<Collider>());
            duck.OnPointerUp(Pointer());
            Assert.Equal(6 - i, sp.health);
        }

        foreach (string name in new[] { "Boy1", "Boy1", "Boy2", "Boy2", "Boy3" })
            Throw(fight.transform.Find(name).GetComponent<Collider>());
        Assert.Equal(0, TaskNumber);
        Throw(fight.transform.Find("Boy3").GetComponent<Collider>());
        Assert.Equal("6", GameObject.FindWithTag("SnowballCount").GetComponent<Text>().text);
        Assert.Equal(0, sp.enemy);
        Assert.Equal(fight.transform.Find("Boy3").GetComponent<SnowBallFight>().RunPos.position, fight.transform.Find("Boy3").GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
        Assert.Equal(1, TaskNumber);
        Ends(true);
    }

    bool ObjectiveManagerActive() { return SingletonForScripts<ObjectiveManager>.Instance.Objective.activeSelf; }

    [Fact]
    public void SnowballFightIsLostWhenTheLastOfTheTwelveBallsMisses()
    {
        GameObject fight = StartFight();
        var ground = Make("Nomansland", null, typeof(BoxCollider)).GetComponent<Collider>();
        for (int i = 0; i < 11; i++) Throw(ground);
        Assert.Equal(0, TaskNumber);
        Throw(ground);
        Assert.Equal(1, TaskNumber);
        Ends(false);
    }

    // G9 ------------------------------------------------------------------------------------------

    GameObject Strawberries()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("Strawberries");
            var sc = Wire(task.AddComponent<StrawberryController>());
            Wire(task.AddComponent<Timer>());
            sc.basketMoveSpeed = 5f;
            sc.basket = Make("Basket", task.transform, typeof(BoxCollider));
            sc.strawberry = Prefab("Strawberry", typeof(Rigidbody), typeof(SphereCollider), typeof(StrawberryFall));
            sc.strawberry.GetComponent<StrawberryFall>().strawberryBroken = Prefab("StrawberryBroken");
            Make("BaseCollider", task.transform, typeof(BoxCollider));
        });
        return task;
    }

    /// <summary>The strawberries spawned so far (their clones in the scene).</summary>
    static StrawberryFall[] Berries() { return Object.FindObjectsOfType<StrawberryFall>(); }

    [Fact]
    public void StrawberriesCaughtInTheBasketWinAndThenStopFalling()
    {
        GameObject game = Play(3, Strawberries());
        var sc = game.GetComponent<StrawberryController>();
        Engine.Run(6f);
        Assert.True(sc.cg.activeSelf);
        Assert.False(refs.mainCam.GetComponent<Camera>().enabled);

        // The basket moves right while its button is held and stays inside x 5.
        Engine.ButtonDown("BasketRight");
        Engine.Run(3f);
        Engine.ButtonUp("BasketRight");
        Assert.Equal(new Vector3(5, -2.7f, 0), sc.basket.transform.position);

        // One strawberry falls on the ground and is not counted; 25 fall in the basket.
        Send(Berries().Single(), "OnTriggerEnter", game.transform.Find("BaseCollider").GetComponent<Collider>());
        Engine.Frame();
        Assert.Empty(Berries());
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "StrawberryBroken(Clone)");
        for (int i = 0; i < 25; i++)
        {
            Engine.Run(1.5f);
            Send(Berries().Single(), "OnTriggerEnter", sc.basket.GetComponent<Collider>());
        }
        Assert.Equal("Strawberry Captured: 25/25", sc.strawberryCounterText.text);
        Engine.Run(2.1f);
        Assert.Equal(1, TaskNumber);
        Assert.True(refs.mainCam.GetComponent<Camera>().enabled);
        int left = Berries().Length;
        Ends(true);
        Assert.Equal(left, Berries().Length);
    }

    [Fact]
    public void StrawberriesTimeRunsOutAfterTwoMinutes()
    {
        GameObject game = Play(3, Strawberries());
        Engine.Run(125.9f);
        Assert.Equal(0, TaskNumber);
        Engine.Run(0.2f);
        Assert.Equal("Timer: 00:00", game.GetComponent<Timer>().timerText.text);
        Assert.Equal(1, TaskNumber);
        int left = Berries().Length;
        Ends(false);
        Assert.Equal(left, Berries().Length);
    }

    // G10 -----------------------------------------------------------------------------------------

    GameObject RcTrack()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("RcTrack");
            var car = Make("RcCar", task.transform, typeof(Rigidbody), typeof(AudioSource));
            var rc = car.AddComponent<RcCarControll>();
            rc.wheels = Enumerable.Range(0, 4).Select(i => Make("Wheel" + i, car.transform).AddComponent<WheelCollider>()).ToArray();
            rc.wheelMeshes = Enumerable.Range(0, 4).Select(i => Make("WheelMesh" + i, car.transform).transform).ToArray();
            Wire(rc);
            var sound = car.AddComponent<RcSound>();
            sound.minSpeed = 1; sound.maxSpeed = 11; sound.minPitch = 1; sound.maxPitch = 3;
            var ammo = Make("RearSuspension", car.transform).AddComponent<rear_suspensionAmmo>();
            ammo.target = rc.wheelMeshes[2];
            ammo.ammoSpring = Make("Spring", car.transform).transform;
            ammo.pendulumAngle = Make("Pendulum", car.transform).transform;
            Make("LapTrack", task.transform, typeof(BoxCollider));
        });
        return task;
    }

    [Fact]
    public void RcCarWinsOnItsThirdCrossingOfTheLapLineAndHidesThePlayerForGood()
    {
        GameObject track = Play(11, RcTrack());
        var rc = track.GetComponentInChildren<RcCarControll>();
        var line = track.transform.Find("LapTrack").GetComponent<Collider>();
        Assert.Null(Player);
        Assert.Same(rc.camFollow, Object.FindObjectOfType<SmoothFollow>().target);
        Engine.Run(3f);
        Assert.Equal(1, rc.cg.alpha);

        // Race and Right held: the rear wheels drive, the front ones steer; the car's speed
        // (physics' part) sets the engine's pitch.
        Engine.ButtonDown("Race");
        Engine.ButtonDown("Right");
        Engine.Run(1f);
        Assert.True(rc.wheels[2].motorTorque > 0 && rc.wheels[3].motorTorque == rc.wheels[2].motorTorque);
        Assert.Equal(35, rc.wheels[0].steerAngle);
        rc.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 6);
        Engine.Frame();
        Assert.Equal(2f, rc.GetComponent<AudioSource>().pitch, 3);
        Assert.False(rc.GetComponent<AudioSource>().mute);

        Send(rc, "OnTriggerEnter", line);
        Engine.Run(1f);
        Send(rc, "OnTriggerEnter", line);
        Assert.Equal(1, rc.lap);
        Engine.Run(4f);
        Send(rc, "OnTriggerEnter", line);
        Assert.Equal("Lap: 2/2", rc.lapText.text);
        Engine.Run(5f);
        Assert.Equal(0, TaskNumber);
        Send(rc, "OnTriggerEnter", line);
        Assert.Equal(1, TaskNumber);
        Assert.False(rc.carContCanvas.activeSelf);
        Engine.Frame();
        Assert.True(rc.GetComponent<AudioSource>().mute);
        Assert.Equal(0.5f, track.GetComponentInChildren<rear_suspensionAmmo>().ammoSpring.localScale.y);
        Ends(true);
        Assert.Null(Player);
    }

    [Fact]
    public void RcCarLosesWhenTheFiftyNineSecondsRunOut()
    {
        GameObject track = Play(11, RcTrack());
        var rc = track.GetComponentInChildren<RcCarControll>();
        Engine.Run(61.9f);
        Assert.Equal("00:01", rc.timerText.text);
        Assert.Equal(0, TaskNumber);
        Engine.Run(0.2f);
        Assert.Equal("00:00", rc.timerText.text);
        Assert.Equal(1, TaskNumber);
        Ends(false);
    }

    // G11 -----------------------------------------------------------------------------------------

    /// <summary>Seven slots, each holding at first the band of the next slot's colour.</summary>
    GameObject Rainbow()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("Rainbow");
            var rc = Wire(task.AddComponent<RainbowController>());
            Wire(task.AddComponent<Timer>());
            rc.rainbowSlots = new RectTransform[7];
            rc.rainbow = new RectTransform[7];
            for (int i = 0; i < 7; i++)
            {
                var slot = Make("Slot" + i, rc.cg.transform, typeof(RectTransform), typeof(Image)).AddComponent<RainbowSlot>();
                slot.slotNumber = i;
                slot.rc = rc;
                rc.rainbowSlots[i] = (RectTransform)slot.transform;
                rc.rainbowSlots[i].anchoredPosition = new Vector2(0, 40 * i);
                var band = Make("Band" + i, rc.cg.transform, typeof(RectTransform), typeof(Image)).AddComponent<RainbowDragHandler>();
                band.currentNumber = i;
                band.objectNumber = (i + 1) % 7;
                rc.rainbow[i] = (RectTransform)band.transform;
                rc.rainbow[i].anchoredPosition = rc.rainbowSlots[i].anchoredPosition;
            }
        });
        return task;
    }

    /// <summary>The band now in slot from dragged as the EventSystem sends it: begin, drag, the drop
    /// on the slot under the pointer (none when to is -1), end.</summary>
    static void Drag(RainbowController rc, int from, int to)
    {
        var band = rc.rainbow[from].GetComponent<RainbowDragHandler>();
        var e = Pointer(new Vector2(300, 200));
        band.OnBeginDrag(e);
        band.OnDrag(e);
        Assert.False(band.GetComponent<Image>().raycastTarget);
        if (to >= 0) rc.rainbowSlots[to].GetComponent<RainbowSlot>().OnDrop(e);
        band.OnEndDrag(e);
    }

    [Fact]
    public void RainbowCompletesWhenEverySlotHoldsItsColourAndABandDroppedOffTheSlotsGoesBack()
    {
        GameObject game = Play(5, Rainbow());
        var rc = game.GetComponent<RainbowController>();
        Engine.Run(6f);
        Assert.True(rc.cg.activeSelf);

        Drag(rc, 3, -1);
        Assert.Equal(new Vector3(0, 120, 0), rc.rainbow[3].localPosition);
        Assert.True(rc.rainbow[3].GetComponent<Image>().raycastTarget);

        // Slot j gets the band of colour j, from the slot it is in now.
        for (int j = 0; j < 6; j++)
        {
            Drag(rc, System.Array.FindIndex(rc.rainbow, b => b.GetComponent<RainbowDragHandler>().objectNumber == j), j);
            Assert.Equal(rc.rainbowSlots[j].localPosition, rc.rainbow[j].localPosition);
        }
        Assert.Equal(Enumerable.Range(0, 7), rc.rainbow.Select(b => b.GetComponent<RainbowDragHandler>().objectNumber));
        Engine.Frame();
        Assert.Equal(1, TaskNumber);
        Assert.True(game.GetComponent<Timer>().stop);
        Ends(true);
    }

    [Fact]
    public void RainbowTimeRunsOutAfterFiftySeconds()
    {
        GameObject game = Play(5, Rainbow());
        Engine.Run(55.9f);
        Assert.Equal(0, TaskNumber);
        Engine.Run(0.2f);
        Assert.Equal(1, TaskNumber);
        Assert.Equal(0, game.GetComponent<RainbowController>().canvasGroup.alpha);
        Ends(false);
    }

    // G12 -----------------------------------------------------------------------------------------

    /// <summary>The player walks into the use item's trigger (tag UseItem, carrying the starter) and
    /// presses Use; the game opens 7 s later from Resources; the game, once played, hands back
    /// through EndGame; the task ends 7 s on.</summary>
    [Theory]
    [InlineData(typeof(PuzzleGameTask), "PuzzleGame")]
    [InlineData(typeof(SolarSystemTask), "SolarSystem")]
    public void PhonePuzzleAndSolarSystemOpenTheirGameAndCompleteWhenItIsPlayed(System.Type starter, string game)
    {
        GameObject task = null;
        Build(() => { task = Make("Task"); Make("UseSpot", task.transform, typeof(BoxCollider), starter).tag = "UseItem"; });
        Level(9, task);
        Prefab("Games/" + game);
        refs.PauseButton.tag = "PauseButton";
        refs.PauseButton.SetActive(true);
        Make("Bubble", SingletonForScripts<TutorialManager>.Instance.Dialog.transform);
        Engine.Run(0.2f);

        var spot = GameObject.Find("UseSpot");
        Player.SendMessage("OnTriggerEnter", spot.GetComponent<Collider>());
        Assert.True(refs.Use.activeSelf);
        Press("use", refs.Use);
        Assert.False(refs.PauseButton.activeSelf || spot.GetComponent<BoxCollider>().enabled);
        Engine.Run(6.9f);
        Assert.Null(GameObject.Find(game + "(Clone)"));
        Engine.Run(0.2f);
        Assert.NotNull(GameObject.Find(game + "(Clone)"));
        spot.SendMessage("EndGame");
        Engine.Run(6.9f);
        Assert.Equal(0, TaskNumber);
        Engine.Run(0.2f);
        Assert.Equal(1, TaskNumber);
        if (starter == typeof(PuzzleGameTask))
            Assert.Equal("I wanted to talk to you regarding the robbery you reported. ", SingletonForScripts<TutorialManager>.Instance.Dialog_Text.text);
        Ends(true);
    }

    // G13 -----------------------------------------------------------------------------------------

    /// <summary>The bike (child 1, after the race start) with its rider model, and the race's start
    /// marker; the bike plugin's control hub and the fade are in the scene.</summary>
    GameObject BikeRide(bool bikeLevel)
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("BikeRide");
            Make("RaceStart", task.transform);
            var bl = Make("Bike", task.transform, typeof(BoxCollider)).AddComponent<BicycleLevel>();
            bl.isBikeLevel = bikeLevel;
            bl.bicycleChar = Make("BicycleChar", bl.transform, typeof(Animator));
            bl.bicycleChar.SetActive(bikeLevel);
            bl.dmp = bl.bicycleChar.AddComponent<DumyPlayerChanger>();
            bl.dmp.isBikeLevel = bikeLevel;
            bl.dmp.players = Enumerable.Range(0, 3).Select(i => Make("Rider" + i, bl.bicycleChar.transform)).ToArray();
            foreach (GameObject r in bl.dmp.players) r.SetActive(false);
            bl.dmp.playerAvatar = new[] { new Avatar(), new Avatar(), new Avatar() };
            Wire(bl);
            Make("Flag", Make("GameStartPos", task.transform, typeof(BoxCollider)).transform);
            Make("BikeControls", null, typeof(QuickUtils.controlHub));
        });
        return task;
    }

    [Fact]
    public void BicycleLevelRidesFromTheStartToTheRaceStartMarker()
    {
        GameObject ride = Play(3, BikeRide(true));
        var bl = ride.GetComponentInChildren<BicycleLevel>();
        Assert.Null(Player);
        Assert.Same(bl.transform, refs.player.transform.parent);
        Assert.Same(bl.camFollow, Object.FindObjectOfType<SmoothFollow>().target);
        Assert.False(bl.hud.activeSelf);
        Assert.True(bl.dmp.players[0].activeSelf && bl.dmp.GetComponent<Animator>().avatar == bl.dmp.playerAvatar[0]);

        var marker = ride.transform.Find("GameStartPos");
        Send(bl, "OnTriggerEnter", marker.GetComponent<Collider>());
        Send(bl, "OnTriggerEnter", marker.GetComponent<Collider>());
        Assert.Equal(1, TaskNumber);
        Assert.False(ride.transform.Find("RaceStart").gameObject.activeSelf || marker.GetChild(0).gameObject.activeSelf);
        Ends(true);
    }

    [Fact]
    public void BicycleIsMountedWithTheEnterButtonAndLeftWithTheExitButton()
    {
        GameObject ride = Play(15, BikeRide(false));
        var bl = ride.GetComponentInChildren<BicycleLevel>();
        var fade = refs.Fade.AddComponent<StartFade>();
        fade.img = refs.Fade.AddComponent<Image>();
        fade.fadeSpeed = 2;
        var follow = Object.FindObjectOfType<SmoothFollow>();
        Transform target = follow.target;
        Assert.False(bl.enterButton.activeSelf);
        Send(bl, "OnTriggerEnter", Player.GetComponent<Collider>());
        Assert.True(bl.enterButton.activeSelf && bl.buttonsCanvas.blocksRaycasts);

        bl.SetupPlayer();
        Assert.Null(Player);
        Assert.True(bl.exitButton.activeSelf && bl.bicycleChar.activeSelf && bl.dmp.players[0].activeSelf);
        Assert.Equal(1, bl.controlsCanvas.alpha);
        Assert.True(Object.FindObjectOfType<QuickUtils.controlHub>().isOnBike);
        Assert.Same(bl.camFollow, follow.target);

        bl.transform.position = new Vector3(20, 0, 5);
        bl.ExitPlayer();
        Assert.Same(refs.player, Player);
        Assert.Equal(bl.playerPosition.position, Player.transform.position);
        Assert.Null(Player.transform.parent);
        Assert.False(bl.bicycleChar.activeSelf || Object.FindObjectOfType<QuickUtils.controlHub>().isOnBike);
        Assert.Same(target, follow.target);
        Assert.True(bl.hud.activeSelf && bl.enterButton.activeSelf);
        Engine.Run(1f);
        Assert.False(refs.Fade.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // G14 -----------------------------------------------------------------------------------------

    /// <summary>A dirty window (a 100 x 100 px opaque sprite, 1 unit wide) before a camera, and the
    /// sound manager the scraper plays on; the tool script goes on the window.</summary>
    static T Window<T>(System.Action<T> set) where T : Component
    {
        T tool = null;
        Build(() =>
        {
            Make("SoundManager").AddComponent<SoundManager>().gamePlayEffectsSource = Make("Effects").AddComponent<AudioSource>();
            var cam = Make("WindowCam", null, typeof(Camera));
            cam.tag = "MainCamera";
            cam.GetComponent<Camera>().orthographic = true;
            cam.GetComponent<Camera>().orthographicSize = 0.6f;
            cam.transform.position = new Vector3(0, 0, -10);
            var window = Make("Window", null, typeof(SpriteRenderer));
            window.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
            tool = window.AddComponent<T>();
            set(tool);
        });
        return tool;
    }

    /// <summary>The mouse pressed on the window, moved to and fro along rows 5 px apart from the
    /// bottom, and released.</summary>
    static void Scratch(int rows)
    {
        Camera cam = Camera.main;
        Engine.MouseDown(0);
        for (int i = 0; i < rows; i++)
            foreach (float x in i % 2 == 0 ? new[] { 0.5f, 99.5f } : new[] { 99.5f, 0.5f })
            {
                Engine.MousePosition(cam.WorldToScreenPoint(new Vector3(x / 100 - 0.5f, (i * 5 + 0.5f) / 100 - 0.5f, 0)));
                Engine.Frame();
            }
        Engine.MouseUp(0);
        Engine.Frame();
    }

    static Color32 Pixel(Component window, int x, int y) { return window.GetComponent<SpriteRenderer>().sprite.texture.GetPixels32()[y * 100 + x]; }

    [Fact]
    public void WindowScrapedCleanReportsTheTaskDoneAndAHalfCleanedOneFailsInTime()
    {
        var results = new System.Collections.Generic.List<bool>();
        CleanerTool.OnTaskComplete report = results.Add;
        CleanerTool.onTaskComplete += report;
        try
        {
            var tool = Window<CleanerTool>(t => { t.fillRenderer = t.GetComponent<SpriteRenderer>(); t.myCam = Camera.main; t.scraperSize = new Vector2(20, 20); t.TotalTime = 30; });
            tool.progressFill = Make("Progress").AddComponent<Image>();
            Engine.Frame();
            Scratch(20);
            Assert.Equal(127, Pixel(tool, 50, 99).a);
            Assert.True(tool.percentageDone > 0.9f);
            Assert.Equal(new[] { true }, results);
            Assert.False(tool.enabled);

            results.Clear();
            Engine.Reset();
            tool = Window<CleanerTool>(t => { t.fillRenderer = t.GetComponent<SpriteRenderer>(); t.myCam = Camera.main; t.scraperSize = new Vector2(20, 20); });
            Engine.Frame();
            Scratch(10);
            Assert.Equal(255, Pixel(tool, 50, 99).a);
            Assert.Empty(results);
            Engine.Run(3f);
            Assert.Equal(new[] { false }, results);
            Assert.Empty(Engine.Exceptions);
        }
        finally { CleanerTool.onTaskComplete -= report; }
    }

    [Fact]
    public void PaintingIsScrapedThenWipedCleanWithTheTowel()
    {
        var results = new System.Collections.Generic.List<bool>();
        PaintingScript.OnTaskComplete report = results.Add;
        PaintingScript.onTaskComplete += report;
        try
        {
            var tool = Window<PaintingScript>(t => { t.fillRenderer = t.GetComponent<SpriteRenderer>(); t.scraperSize = new Vector2(20, 20); t.brushRadious = 15; t.TotalTime = 30; });
            Engine.Frame();
            Scratch(20);
            Assert.Equal(127, Pixel(tool, 99, 0).a);
            Assert.Empty(results);

            tool.type = PaintingScript.ToolType.Towel;
            Scratch(20);
            Engine.Frame();
            Assert.True(Pixel(tool, 50, 50).a < 50);
            Assert.Equal(new[] { true }, results);
            Assert.Empty(Engine.Exceptions);
        }
        finally { PaintingScript.onTaskComplete -= report; }
    }

    /// <summary>The shovel (its blade where it digs), the snow patch (a 1 unit square sprite on the
    /// ground, 100 x 100 px) with its use trigger, and the camera the patch is picked through.</summary>
    GameObject DigTask()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("DigTask");
            var shovel = Make("Shovel", task.transform, typeof(BoxCollider));
            shovel.tag = "PickupItem";
            shovel.transform.position = new Vector3(3, 0, 0);
            var cam = Make("PatchCam", task.transform, typeof(Camera));
            cam.transform.SetPositionAndRotation(new Vector3(0, 10, 0), Quaternion.Euler(90, 0, 0));
            var patch = Make("SnowPatch", task.transform, typeof(SpriteRenderer));
            patch.transform.rotation = Quaternion.Euler(90, 0, 0);
            patch.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
            var tool = patch.AddComponent<CleanerTool>();
            tool.type = CleanerTool.ToolType.shovel;
            tool.fillRenderer = patch.GetComponent<SpriteRenderer>();
            tool.myCam = cam.GetComponent<Camera>();
            tool.getPixalAt = Make("Blade", shovel.transform).transform;
            tool.scraperSize = new Vector2(50, 50);
            var snow = patch.AddComponent<CleanSnow>();
            snow.cleanTool = tool;
            snow.useTrigger = Make("SnowTrigger", patch.transform).AddComponent<BoxCollider>();
            snow.useTrigger.tag = "UseItem";
        });
        return task;
    }

    [Fact]
    public void SnowPatchIsDugAwayStrokeByStrokeWithThePickedShovel()
    {
        Transform dig = Play(7, DigTask()).transform, shovel = dig.Find("Shovel");
        var hand = refs.player.GetComponent<HandPosition>();
        hand.PositionforBowl = hand.RightHand;
        var tool = dig.GetComponentInChildren<CleanerTool>();
        var trigger = dig.GetComponentInChildren<CleanSnow>().useTrigger;
        Assert.False(trigger.enabled);

        Player.SendMessage("OnTriggerEnter", shovel.GetComponent<Collider>());
        Press("pickup", refs.PickUp);
        Assert.True(trigger.enabled);
        Engine.Run(1.5f);
        Assert.Same(hand.RightHand, shovel.parent);
        Assert.Equal("Dig the area.", SingletonForScripts<ObjectiveManager>.Instance.ObjectiveText.text);

        Player.SendMessage("OnTriggerEnter", trigger);
        int strokes = 0;
        foreach (var spot in new[] { new Vector3(-0.25f, 0, -0.25f), new Vector3(0.25f, 0, -0.25f), new Vector3(-0.25f, 0, 0.25f), new Vector3(0.25f, 0, 0.25f) })
        {
            Player.transform.position = spot;
            Engine.Frame();
            Assert.True(refs.Use.activeSelf);
            Press("use", refs.Use);
            Assert.True(Player.GetComponent<Animator>().GetBool("Shovel") && Player.GetComponent<PlayerController>().isBusy);
            Engine.Run(1f);
            Player.SendMessage("EndShovel");
            Assert.InRange(tool.percentageDone, ++strokes / 4f, strokes / 4f + 0.03f);
            Assert.Equal(strokes == 4, Engine.Logs.Contains("Warning: Shovel clean Done"));
        }
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Assert.Empty(Engine.Exceptions);
    }
}
