// The mini-games from the snowball fight to scratch-to-clean, each played to its result: the task
// prefab built as the scene holds it, run in a one-task level, the player's acts made as Unity makes them.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays each mini-game from the snowball fight to scratch-to-clean through to its result. A
/// builder method makes the task prefab inside Build and, for most games, passes it to Play, which
/// runs it as a level's only task, fills in the scene pieces Level leaves out and returns the
/// running copy. The tests then send input, trigger and animation-event messages between timed
/// waits, and Ends checks that the task reported and that the right panel is shown 4.1 s later. The
/// scratch tests run outside any level: Window builds a bare camera and sprite. The phone-puzzle
/// theory calls Level itself.
/// </summary>
public class MiniGamesBTests : LevelTest
{
    /// <summary>Runs a one-task level (its scene's menu bar, main camera and player's hands
    /// completed) and returns the task's instance.</summary>
    GameObject Play(int level, GameObject task)
    {
        // Unlike MiniGamesATests, the menu bar here gets "Menu" and "Controls" children and the
        // HUD panels get no CanvasGroups.
        Level(level, task);
        var bar = GameObject.FindWithTag("MenuBar").transform;
        Make("Menu", bar);
        Make("Controls", bar, typeof(CanvasGroup));
        (refs.mainCam = GameObject.Find("Main Camera")).AddComponent<ProtectFromWall>();
        Engine.Run(0.2f);
        var hand = refs.player.GetComponent<HandPosition>();
        // Both hand references point at the Hand1 child, so whatever the player holds or carries
        // is parented to that one transform.
        hand.RightHand = hand.PositionforBowl = refs.player.transform.Find("Hand1");
        return GameObject.Find(task.name + "(Clone)");
    }

    /// <summary>
    /// One pointer event at (300, 200) serves every button press and drag in this class; the
    /// position itself is not checked.
    /// </summary>
    static PointerEventData Pointer() { return new PointerEventData(EventSystem.current) { position = new Vector2(300, 200) }; }
    static Collider Col(Transform t, string child) { return t.Find(child).GetComponent<Collider>(); }

    /// <summary>The level's one task reported: the result 4 s on.</summary>
    void Ends(bool win)
    {
        // This Ends first requires the task to have reported, then waits out the 4 s delay to the
        // result panel.
        Assert.Equal(1, TaskNumber);
        Engine.Run(4.1f);
        Assert.True(Game.levelCompletePanel.activeSelf == win && Game.levelFailPanel.activeSelf != win);
        Assert.Empty(Engine.Exceptions);
    }

    // Snowball fight: the player at its trigger, three boys, a snowball prefab.

    Transform StartFight()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("SnowballFight", null, typeof(LevelTargets));
            // LevelTargets lists the task's own transform as its only target.
            task.GetComponent<LevelTargets>().targets = new[] { task.transform };
            var ball = Prefab("Snowball", typeof(Rigidbody), typeof(SphereCollider), typeof(SnowballScript));
            // The snowball prefab's collider starts off. Hit asserts it is on, so only a thrown
            // ball can score a hit.
            ball.GetComponent<SphereCollider>().enabled = false;
            Make("Mesh", ball.transform);
            (ball.GetComponent<SnowballScript>().particle = Make("Splash", ball.transform)).SetActive(false);
            var start = Make("StartTrigger", task.transform, typeof(BoxCollider)).AddComponent<StartSnowballFight>();
            Make("Glow", start.transform);
            var sp = start.player = Make("SnowPlayer", task.transform, typeof(BoxCollider)).AddComponent<PlayerSnowBall>();
            // The player's snowball script stays disabled until the fight starts; the first test
            // checks that it is enabled after entering the start trigger.
            sp.enabled = false;
            sp.playercollider = Make("Body", sp.transform).AddComponent<BoxCollider>();
            sp.snowball = ball;
            // Boy1 to Boy3 each get a NavMeshAgent, a hand and a run position, and all throw
            // copies of the same snowball prefab.
            var boys = Enumerable.Range(1, 3).Select(i => Make("Boy" + i, task.transform, typeof(Animator), typeof(BoxCollider), typeof(UnityEngine.AI.NavMeshAgent)).AddComponent<SnowBallFight>()).ToArray();
            foreach (var b in boys) { b.hand = Make("Hand", b.transform).transform; b.RunPos = Make("RunPos", task.transform).transform; b.snowball = ball; }
            start.boy1 = boys[0]; start.boy2 = boys[1]; start.boy3 = boys[2];
            Make("FillBarFlies", null, typeof(Image));
            // The snowball counter is found by its tag, as the scripts look it up.
            Make("SnowballCount", null, typeof(Text)).tag = "SnowballCount";
        });
        var fight = Play(10, task).transform;
        // These pieces hang off the player and HUD objects that only exist once the level runs, so
        // they are added after Play.
        Player.GetComponent<InteractionManager>().SnowballPointer = Make("Pointer", Player.transform);
        refs.walkButton.AddComponent<ETCButton>();
        Make("Buttons", refs.CT1.transform);
        Make("Joystick", Make("Move", refs.CT1.transform).transform, typeof(ETCJoystick));
        foreach (var b in new[] { refs.DuckButton, refs.ThrowBallButton }) b.AddComponent<DuckThrowListener>();
        // The player's collider entering the start trigger begins the fight.
        Send(fight.GetComponentInChildren<StartSnowballFight>(), "OnTriggerEnter", Player.GetComponent<Collider>());
        return fight;
    }

    /// <summary>An armed ball (its collider on) flies into a collider.</summary>
    static void Hit(string ball, Collider into)
    {
        // Thrown balls are found by the names the throwing scripts give their copies, such as
        // "ClonePlayer" and "CloneBoy".
        var b = GameObject.Find(ball);
        Assert.True(b.GetComponent<SphereCollider>().enabled);
        b.SendMessage("OnTriggerEnter", into);
    }

    /// <summary>The throw button, the throw animation's release event, the ball flying on.</summary>
    void Throw(Collider into)
    {
        refs.ThrowBallButton.GetComponent<DuckThrowListener>().OnPointerDown(Pointer());
        // PlayerThrowSnowBall is the throw animation's release event. The ball is then given 1.1 s
        // to fly before it hits, and 2.1 s more afterwards.
        Send(Player.GetComponent<HandPosition>(), "PlayerThrowSnowBall");
        Engine.Run(1.1f);
        Hit("ClonePlayer", into);
        Engine.Run(2.1f);
    }

    [Fact]
    public void SnowballFightKnocksOutTheThreeBoysAndADuckDodgesTheirBall()
    {
        Transform fight = StartFight();
        var sp = fight.GetComponentInChildren<PlayerSnowBall>();
        var count = GameObject.FindWithTag("SnowballCount").GetComponent<Text>();
        // The fight starts with 12 balls and the objective panel hidden.
        Assert.True(sp.enabled && refs.ThrowBallButton.activeSelf && count.text == "12");
        Assert.False(SingletonForScripts<ObjectiveManager>.Instance.Objective.activeSelf);

        // A boy's throws (4 to 6 s apart, made and thrown by its animation's events), each as
        // strong as the first: the player ducks the first, the second hits; the player hits back.
        var boy = fight.Find("Boy1").GetComponent<SnowBallFight>();
        var duck = refs.DuckButton.GetComponent<DuckThrowListener>();
        Vector3 first = Vector3.zero;
        for (int i = 0; i < 2; i++)
        {
            // 6.1 s is longer than a boy's 4 to 6 s gap between throws, and the boy's make and
            // throw events are then sent by hand.
            Engine.Run(6.1f);
            Send(boy, "MakeSnowBall");
            Engine.Run(3f);
            Send(boy, "ThrowSnowBall");
            if (i == 0) first = GameObject.Find("CloneBoy").GetComponent<Rigidbody>().velocity;
            Assert.True(GameObject.Find("CloneBoy").GetComponent<Rigidbody>().velocity == first);
            // The player ducks only in the first round, so health stays at 6 after the first hit
            // and drops to 5 after the second.
            if (i == 0) duck.OnPointerDown(Pointer());
            Engine.Run(0.6f);
            Hit("CloneBoy", Col(fight, "SnowPlayer"));
            duck.OnPointerUp(Pointer());
            Assert.Equal(6 - i, sp.health);
            // After each of the boy's throws the player throws back at Boy1, so Boy1 takes two
            // hits over the loop.
            Throw(Col(fight, "Boy1"));
        }

        // Knocked out before its next throw, the boy throws no more.
        foreach (string b in new[] { "Boy2", "Boy2", "Boy3" }) Throw(Col(fight, b));
        Assert.Equal(new Vector3(0, 0.8f, 0), boy.GetComponent<BoxCollider>().center);
        Assert.Equal(0, TaskNumber);
        // Boy3's second hit finishes the last boy. Six throws have been used, so the counter reads
        // 12 - 6 = 6.
        Throw(Col(fight, "Boy3"));
        Assert.Equal("6", count.text);
        Ends(true);
    }

    [Fact]
    public void SnowballFightIsLostWhenTheLastOfTheTwelveBallsMisses()
    {
        StartFight();
        // Nomansland is no boy's collider, so every ball thrown at it misses.
        var ground = Make("Nomansland", null, typeof(BoxCollider)).GetComponent<Collider>();
        // Eleven misses leave the task unreported; the twelfth and last ball decides the loss.
        for (int i = 0; i < 11; i++) Throw(ground);
        Assert.Equal(0, TaskNumber);
        Throw(ground);
        Ends(false);
    }

    // Strawberries.

    StrawberryController Strawberries()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("Strawberries");
            var sc = Wire(task.AddComponent<StrawberryController>());
            Wire(task.AddComponent<Timer>());
            sc.basket = Make("Basket", task.transform, typeof(BoxCollider));
            sc.strawberry = Prefab("Strawberry", typeof(Rigidbody), typeof(SphereCollider), typeof(StrawberryFall));
            sc.strawberry.GetComponent<StrawberryFall>().strawberryBroken = Prefab("StrawberryBroken");
            // BaseCollider is the ground that a dropped strawberry hits.
            Make("BaseCollider", task.transform, typeof(BoxCollider));
        });
        return Play(3, task).GetComponent<StrawberryController>();
    }

    static StrawberryFall[] Berries() { return Object.FindObjectsOfType<StrawberryFall>(); }

    /// <summary>No strawberry falls after the result.</summary>
    void EndsFalling(bool win)
    {
        // The number of strawberries is taken before the 4.1 s wait and must be the same after it,
        // so none is spawned once the result is in.
        int left = Berries().Length;
        Ends(win);
        Assert.Equal(left, Berries().Length);
    }

    [Fact]
    public void StrawberriesCaughtInTheBasketWinAndNoneFallAfter()
    {
        var sc = Strawberries();
        // The basket moves right while its button is held, up to x 5.
        Engine.ButtonDown("BasketRight");
        // Nine seconds of holding the button takes the basket to its limit at x 5, where it stops.
        Engine.Run(9f);
        Engine.ButtonUp("BasketRight");
        Assert.True(sc.cg.activeSelf);
        Assert.Equal(new Vector3(5, -2.7f, 0), sc.basket.transform.position);

        // The first strawberry falls on the ground and is not counted; 25 fall in the basket.
        Send(Berries().Single(), "OnTriggerEnter", Col(sc.transform, "BaseCollider"));
        Engine.Frame();
        Assert.NotNull(GameObject.Find("StrawberryBroken(Clone)"));
        // Each 1.5 s wait lets the next strawberry appear, and it is then sent into the basket, 25
        // times in all.
        for (int i = 0; i < 25; i++)
        {
            Engine.Run(1.5f);
            Send(Berries().Single(), "OnTriggerEnter", sc.basket.GetComponent<Collider>());
        }
        Assert.Equal("Strawberry Captured: 25/25", sc.strawberryCounterText.text);
        Engine.Run(2.1f);
        EndsFalling(true);
    }

    [Fact]
    public void StrawberriesTimeRunsOutAfterTwoMinutes()
    {
        var sc = Strawberries();
        // With Play's 0.2 s included, the timer check brackets the report between 126.1 s and
        // 126.3 s of level time.
        Engine.Run(125.9f);
        Assert.Equal(0, TaskNumber);
        Engine.Run(0.2f);
        Assert.Equal("Timer: 00:00", sc.GetComponent<Timer>().timerText.text);
        EndsFalling(false);
    }

    // RC car.

    RcCarControll RcTrack()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("RcTrack");
            var car = Make("RcCar", task.transform, typeof(Rigidbody), typeof(AudioSource));
            var rc = car.AddComponent<RcCarControll>();
            // Four wheel colliders with four matching meshes. Index 0 is checked as a steering
            // wheel and index 3 as a driving wheel.
            rc.wheels = Enumerable.Range(0, 4).Select(i => Make("Wheel" + i, car.transform).AddComponent<WheelCollider>()).ToArray();
            rc.wheelMeshes = Enumerable.Range(0, 4).Select(i => Make("WheelMesh" + i, car.transform).transform).ToArray();
            Wire(rc);
            var sound = car.AddComponent<RcSound>();
            // The sound maps speed 1..11 onto pitch 1..3. At speed 6, halfway along, the test
            // expects pitch 2.
            sound.minSpeed = 1; sound.maxSpeed = 11; sound.minPitch = 1; sound.maxPitch = 3;
            var ammo = Make("RearSuspension", car.transform).AddComponent<rear_suspensionAmmo>();
            // The rear suspension follows wheel mesh 2. Its spring's y scale is read once the race
            // is over.
            ammo.target = rc.wheelMeshes[2];
            ammo.ammoSpring = Make("Spring", car.transform).transform;
            ammo.pendulumAngle = Make("Pendulum", car.transform).transform;
            // LapTrack is the lap line the car crosses.
            Make("LapTrack", task.transform, typeof(BoxCollider));
        });
        return Play(11, task).GetComponentInChildren<RcCarControll>();
    }

    [Fact]
    public void RcCarWinsOnItsThirdCrossingOfTheLapLineAndThePlayerStaysHidden()
    {
        var rc = RcTrack();
        var line = Col(rc.transform.parent, "LapTrack");
        var audio = rc.GetComponent<AudioSource>();
        Engine.Run(3f);

        // Race and Right held: the rear wheels drive, the front ones steer; the speed sets the pitch.
        Engine.ButtonDown("Race");
        Engine.ButtonDown("Right");
        Engine.Run(1f);
        // With Race and Right held, the rear wheel gets positive motor torque and the front wheel
        // steers at 35 degrees.
        Assert.True(rc.wheels[3].motorTorque > 0 && rc.wheels[0].steerAngle == 35);
        rc.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 6);
        Engine.Frame();
        // A forward speed of 6 gives pitch (6 - 1) / (11 - 1) × (3 - 1) + 1 = 2.
        Assert.Equal(2f, audio.pitch, 3);
        Assert.False(audio.mute);

        // Crossings 5 s apart count; one a second after another does not.
        foreach (float wait in new[] { 1f, 4f, 5f })
        {
            Send(rc, "OnTriggerEnter", line);
            Engine.Run(wait);
        }
        Assert.Equal("Lap: 2/2", rc.lapText.text);
        Assert.Equal(0, TaskNumber);
        // The third counted crossing, at 10 s, ends the race: the sound is muted and the spring's
        // scale is set.
        Send(rc, "OnTriggerEnter", line);
        Engine.Frame();
        Assert.True(audio.mute);
        Assert.Equal(0.5f, rc.GetComponentInChildren<rear_suspensionAmmo>().ammoSpring.localScale.y);
        Ends(true);
        // FindWithTag skips inactive objects, so a null Player means the player object is still
        // hidden after the result.
        Assert.Null(Player);
    }

    [Fact]
    public void RcCarLosesWhenTheFiftyNineSecondsRunOut()
    {
        var rc = RcTrack();
        // With Play's 0.2 s included, the loss is bracketed between 62.1 s and 62.3 s of level
        // time.
        Engine.Run(61.9f);
        Assert.Equal(0, TaskNumber);
        Engine.Run(0.2f);
        Assert.Equal("00:00", rc.timerText.text);
        Ends(false);
    }

    // Rainbow.

    /// <summary>Seven slots, each holding at first the band of the next slot's colour.</summary>
    RainbowController Rainbow()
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
                (rc.rainbowSlots[i] = (RectTransform)slot.transform).anchoredPosition = new Vector2(0, 40 * i);
                var band = Make("Band" + i, rc.cg.transform, typeof(RectTransform), typeof(Image)).AddComponent<RainbowDragHandler>();
                band.currentNumber = i;
                // Band i carries colour (i + 1) % 7, so every band starts one slot away from where
                // it belongs; band 6 carries colour 0.
                band.objectNumber = (i + 1) % 7;
                (rc.rainbow[i] = (RectTransform)band.transform).anchoredPosition = new Vector2(0, 40 * i);
            }
        });
        return Play(5, task).GetComponent<RainbowController>();
    }

    /// <summary>The band in slot from dragged as the EventSystem sends it: begin, drag, the drop on
    /// slot to (none if -1), end.</summary>
    static void Drag(RainbowController rc, int from, int to)
    {
        var band = rc.rainbow[from].GetComponent<RainbowDragHandler>();
        var e = Pointer();
        band.OnBeginDrag(e);
        band.OnDrag(e);
        // A to of -1 drops the band on no slot, so only begin, drag and end reach it.
        if (to >= 0) rc.rainbowSlots[to].GetComponent<RainbowSlot>().OnDrop(e);
        band.OnEndDrag(e);
    }

    [Fact]
    public void RainbowCompletesWhenEverySlotHoldsItsColourAndABandDroppedOffTheSlotsGoesBack()
    {
        var rc = Rainbow();
        Engine.Run(6f);
        // Band 3 dropped off every slot returns to its own slot at y 40 × 3 = 120.
        Drag(rc, 3, -1);
        Assert.Equal(new Vector3(0, 120, 0), rc.rainbow[3].localPosition);

        // Slot j gets the band of colour j, from the slot it is in now.
        for (int j = 0; j < 6; j++)
        {
            // The test expects rainbow[j] to be the band now in slot j, so the controller's array
            // follows the drops. With colours 0 to 5 placed, the seventh band must already be in
            // slot 6.
            Drag(rc, System.Array.FindIndex(rc.rainbow, b => b.GetComponent<RainbowDragHandler>().objectNumber == j), j);
            Assert.Equal(rc.rainbowSlots[j].localPosition, rc.rainbow[j].localPosition);
        }
        Engine.Frame();
        // One frame after the last drop, the completed rainbow has stopped the timer.
        Assert.True(rc.GetComponent<Timer>().stop);
        Ends(true);
    }

    [Fact]
    public void RainbowTimeRunsOutAfterFiftySeconds()
    {
        var rc = Rainbow();
        // The timer check brackets the loss between 56.1 s and 56.3 s of level time, after which
        // the game's canvas group is faded out.
        Engine.Run(55.9f);
        Assert.Equal(0, TaskNumber);
        Engine.Run(0.2f);
        Assert.Equal(0, rc.canvasGroup.alpha);
        Ends(false);
    }

    // Phone puzzle and solar system.

    /// <summary>The player at the use item (carrying the starter) presses Use; the game opens 7 s
    /// later; played, it calls EndGame; the task ends 7 s on.</summary>
    [Theory]
    [InlineData(typeof(PuzzleGameTask), "PuzzleGame")]
    [InlineData(typeof(SolarSystemTask), "SolarSystem")]
    public void PhonePuzzleAndSolarSystemOpenTheirGameAndCompleteWhenItIsPlayed(System.Type starter, string game)
    {
        GameObject task = null;
        // The use spot carries the starter component and the UseItem tag, so the player can use
        // it.
        Build(() => { task = Make("Task"); Make("UseSpot", task.transform, typeof(BoxCollider), starter).tag = "UseItem"; });
        // Level is called directly because this level needs the pause button and dialog set up
        // before the mission runs.
        Level(9, task);
        Prefab("Games/" + game);
        // The pause button is tagged and shown so that the Use press can be seen to hide it.
        refs.PauseButton.tag = "PauseButton";
        refs.PauseButton.SetActive(true);
        var hints = SingletonForScripts<TutorialManager>.Instance;
        Make("Bubble", hints.Dialog.transform);
        Engine.Run(0.2f);

        var spot = GameObject.Find("UseSpot");
        // The player reaches the spot and presses Use. That hides the pause button and switches
        // off the spot's collider so it cannot be used again.
        Player.SendMessage("OnTriggerEnter", spot.GetComponent<Collider>());
        Press("use", refs.Use);
        Assert.False(refs.PauseButton.activeSelf || spot.GetComponent<BoxCollider>().enabled);
        Engine.Run(7f);
        Assert.NotNull(GameObject.Find(game + "(Clone)"));
        // EndGame is sent to the spot as the finished game would send it, and the task reports
        // within the next 7 s.
        spot.SendMessage("EndGame");
        Engine.Run(7f);
        if (starter == typeof(PuzzleGameTask))
            Assert.Equal("I wanted to talk to you regarding the robbery you reported. ", hints.Dialog_Text.text);
        Ends(true);
    }

    // Bicycle.

    /// <summary>The race start, the bike with its rider model, the start marker; the bike plugin's
    /// control hub.</summary>
    BicycleLevel BikeRide(int level, bool bikeLevel)
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("BikeRide");
            Make("RaceStart", task.transform);
            var bl = Make("Bike", task.transform, typeof(BoxCollider)).AddComponent<BicycleLevel>();
            bl.isBikeLevel = bikeLevel;
            (bl.bicycleChar = Make("BicycleChar", bl.transform, typeof(Animator))).SetActive(bikeLevel);
            bl.dmp = bl.bicycleChar.AddComponent<DumyPlayerChanger>();
            bl.dmp.isBikeLevel = bikeLevel;
            bl.dmp.players = Enumerable.Range(0, 3).Select(i => Make("Rider" + i, bl.bicycleChar.transform)).ToArray();
            foreach (GameObject r in bl.dmp.players) r.SetActive(false);
            // Three riders and three avatars, one for each of the player's three character models.
            bl.dmp.playerAvatar = new[] { new Avatar(), new Avatar(), new Avatar() };
            Wire(bl);
            // The start marker carries a Flag child that must be hidden once the marker is
            // reached.
            Make("Flag", Make("GameStartPos", task.transform, typeof(BoxCollider)).transform);
            Make("BikeControls", null, typeof(QuickUtils.controlHub));
        });
        return Play(level, task).GetComponentInChildren<BicycleLevel>();
    }

    [Fact]
    public void BicycleLevelRidesFromTheStartToTheRaceStartMarker()
    {
        var bl = BikeRide(3, true);
        // On the bike level the player object is hidden and parented to the bike, the HUD is off,
        // and rider 0 is shown with avatar 0.
        Assert.Null(Player);
        Assert.Same(bl.transform, refs.player.transform.parent);
        Assert.False(bl.hud.activeSelf);
        Assert.True(bl.dmp.players[0].activeSelf && bl.dmp.GetComponent<Animator>().avatar == bl.dmp.playerAvatar[0]);

        var marker = bl.transform.parent.Find("GameStartPos");
        // The marker is entered twice, and the second entry must not report again or throw. After
        // it, RaceStart (the task's first child) and the flag are hidden.
        Send(bl, "OnTriggerEnter", marker.GetComponent<Collider>());
        Send(bl, "OnTriggerEnter", marker.GetComponent<Collider>());
        Assert.False(bl.transform.parent.GetChild(0).gameObject.activeSelf || marker.GetChild(0).gameObject.activeSelf);
        Ends(true);
    }

    [Fact]
    public void BicycleIsMountedWithTheEnterButtonAndLeftWithTheExitButton()
    {
        var bl = BikeRide(15, false);
        // The fade overlay needs a StartFade and its Image before the bike can be mounted.
        refs.Fade.AddComponent<StartFade>().img = refs.Fade.AddComponent<Image>();
        var follow = Object.FindObjectOfType<SmoothFollow>();
        var hub = Object.FindObjectOfType<QuickUtils.controlHub>();
        var target = follow.target;
        // The player walking into the bike's collider shows the enter button.
        Send(bl, "OnTriggerEnter", Player.GetComponent<Collider>());
        Assert.True(bl.enterButton.activeSelf);

        // Mounting hides the player, shows the rider, switches the control hub to the bike and
        // points the camera at the bike's follow point.
        bl.SetupPlayer();
        Assert.Null(Player);
        Assert.True(bl.exitButton.activeSelf && bl.dmp.players[0].activeSelf && hub.isOnBike && bl.controlsCanvas.alpha == 1);
        Assert.Same(bl.camFollow, follow.target);

        // Getting off puts the player back at playerPosition, hides the rider and restores the
        // camera's earlier target.
        bl.ExitPlayer();
        Assert.Same(refs.player, Player);
        Assert.Equal(bl.playerPosition.position, Player.transform.position);
        Assert.False(bl.bicycleChar.activeSelf || hub.isOnBike);
        Assert.Same(target, follow.target);
        Assert.True(bl.hud.activeSelf && bl.enterButton.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // Scratch to clean.

    /// <summary>A dirty window before the main camera, the sound manager; the tool script on the
    /// window, its blade 20 px square.</summary>
    static T Window<T>() where T : Component
    {
        T tool = null;
        Build(() =>
        {
            Make("SoundManager").AddComponent<SoundManager>().gamePlayEffectsSource = Make("Effects").AddComponent<AudioSource>();
            var cam = Make("WindowCam", null, typeof(Camera)).GetComponent<Camera>();
            cam.tag = "MainCamera";
            cam.orthographic = true;
            // An orthographic camera tagged MainCamera, 10 units in front of the window, so
            // Camera.main finds it and world points map straight onto the screen.
            cam.transform.position = new Vector3(0, 0, -10);
            // Sprite.Create uses 100 pixels per unit by default, so the 100 px sprite spans world
            // -0.5..0.5 around the origin.
            tool = Make("Window", null, typeof(SpriteRenderer)).AddComponent<T>();
            Set(tool, "fillRenderer", tool.GetComponent<SpriteRenderer>());
            tool.GetComponent<SpriteRenderer>().sprite = Dirt();
            Set(tool, "scraperSize", new Vector2(20, 20));
        });
        return tool;
    }

    /// <summary>An opaque 100 px square, 1 unit wide.</summary>
    static Sprite Dirt() { return Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f)); }
    /// <summary>
    /// GetPixels32 lists rows from the bottom, so pixel (x, y) is at index y × 100 + x.
    /// </summary>
    static byte Alpha(Component c, int x, int y) { return c.GetComponent<SpriteRenderer>().sprite.texture.GetPixels32()[y * 100 + x].a; }

    /// <summary>The mouse pressed on the window, moved to and fro along rows 5 px apart from the
    /// bottom, and released.</summary>
    static void Scratch(int rows)
    {
        Engine.MouseDown(0);
        for (int i = 0; i < rows; i++)
            foreach (float x in i % 2 == 0 ? new[] { 0.5f, 99.5f } : new[] { 99.5f, 0.5f })
            {
                // Pixel x maps to world x / 100 - 0.5. Row i runs at pixel y i × 5 + 0.5, so 20
                // rows reach y 95.5 and, with the 20 px blade, cover the whole window.
                Engine.MousePosition(Camera.main.WorldToScreenPoint(new Vector3(x / 100 - 0.5f, (i * 5 + 0.5f) / 100 - 0.5f, 0)));
                Engine.Frame();
            }
        Engine.MouseUp(0);
        Engine.Frame();
    }

    [Fact]
    public void WindowAndPaintingScratchedCleanReportDoneAndAHalfScrapedWindowFailsInTime()
    {
        var results = new List<bool>();
        CleanerTool.OnTaskComplete report = results.Add;
        // The completion event is static and outlives the scene, so the handler is removed in
        // finally even if an assertion fails.
        CleanerTool.onTaskComplete += report;
        try
        {
            var tool = Window<CleanerTool>();
            tool.myCam = Camera.main;
            tool.TotalTime = 30;
            Scratch(20);
            // After 20 rows even the top row at y 99 has been scraped, and a single success has
            // been reported.
            Assert.Equal(127, Alpha(tool, 50, 99));
            Assert.Equal(new[] { true }, results);

            Engine.Reset();
            (tool = Window<CleanerTool>()).myCam = Camera.main;
            // Ten rows reach only pixel y 45.5, so the top row stays untouched. The second window
            // reports a failure 3 s later.
            Scratch(10);
            Assert.Equal(255, Alpha(tool, 50, 99));
            Engine.Run(3f);
            Assert.Equal(new[] { true, false }, results);

            // The painting is scraped, then wiped with the towel: it reports (and logs) done.
            Engine.Reset();
            var paint = Window<PaintingScript>();
            paint.brushRadious = 15;
            paint.TotalTime = 30;
            Scratch(20);
            Assert.Equal(127, Alpha(paint, 99, 0));
            // The painting is scraped first, then wiped again with the towel tool, which takes the
            // centre pixel's alpha below 50.
            paint.type = PaintingScript.ToolType.Towel;
            Scratch(20);
            Engine.Frame();
            Assert.True(Alpha(paint, 50, 50) < 50);
            // Only the log lines starting with "Warning" are compared, and they must appear in
            // this order.
            Assert.Equal(new[] { "Warning: Scrapper Done....", "Warning: Level Completed ...." }, Engine.Logs.Where(l => l.StartsWith("Warning")));
            Assert.Empty(Engine.Exceptions);
        }
        finally { CleanerTool.onTaskComplete -= report; }
    }

    /// <summary>The shovel (its blade where it digs), the snow patch lying on the ground with its use
    /// trigger, the camera the patch is picked through.</summary>
    GameObject DigTask()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("DigTask");
            var shovel = Make("Shovel", task.transform, typeof(BoxCollider));
            shovel.tag = "PickupItem";
            var cam = Make("PatchCam", task.transform, typeof(Camera));
            // The camera sits 10 units up looking straight down on the flat patch, whose 1-unit
            // square lies around the origin.
            cam.transform.SetPositionAndRotation(new Vector3(0, 10, 0), Quaternion.Euler(90, 0, 0));
            var patch = Make("SnowPatch", task.transform, typeof(SpriteRenderer));
            patch.transform.rotation = Quaternion.Euler(90, 0, 0);
            patch.GetComponent<SpriteRenderer>().sprite = Dirt();
            var tool = patch.AddComponent<CleanerTool>();
            tool.type = CleanerTool.ToolType.shovel;
            tool.fillRenderer = patch.GetComponent<SpriteRenderer>();
            tool.myCam = cam.GetComponent<Camera>();
            // The blade is a child of the shovel, so wherever the shovel goes the point where it
            // digs goes with it.
            tool.getPixalAt = Make("Blade", shovel.transform).transform;
            // A 50 px blade covers half of the 100 px patch on each side, so one stroke centred on
            // a quarter clears about a quarter.
            tool.scraperSize = new Vector2(50, 50);
            var snow = patch.AddComponent<CleanSnow>();
            snow.cleanTool = tool;
            (snow.useTrigger = Make("SnowTrigger", patch.transform).AddComponent<BoxCollider>()).tag = "UseItem";
        });
        return task;
    }

    [Fact]
    public void SnowPatchIsDugAwayStrokeByStrokeWithThePickedShovel()
    {
        Transform dig = Play(7, DigTask()).transform, shovel = dig.Find("Shovel");
        var tool = dig.GetComponentInChildren<CleanerTool>();
        var trigger = dig.GetComponentInChildren<CleanSnow>().useTrigger;
        // The snow's use trigger stays off until the shovel has been picked up.
        Assert.False(trigger.enabled);

        Player.SendMessage("OnTriggerEnter", shovel.GetComponent<Collider>());
        Press("pickup", refs.PickUp);
        Assert.True(trigger.enabled);
        // 1.5 s lets the pickup put the shovel in the right hand, and the objective changes to
        // digging.
        Engine.Run(1.5f);
        Assert.Same(Player.GetComponent<HandPosition>().RightHand, shovel.parent);
        Assert.Equal("Dig the area.", SingletonForScripts<ObjectiveManager>.Instance.ObjectiveText.text);

        // A stroke at each quarter of the patch: the use button, the stroke's end event.
        Player.SendMessage("OnTriggerEnter", trigger);
        for (int i = 1; i <= 4; i++)
        {
            // Strokes 1 to 4 stand the player at (-0.25, -0.25), (0.25, -0.25), (-0.25, 0.25) and
            // (0.25, 0.25), the centres of the four quarters.
            Player.transform.position = new Vector3(i % 2 == 1 ? -0.25f : 0.25f, 0, i < 3 ? -0.25f : 0.25f);
            Press("use", refs.Use);
            Assert.True(Player.GetComponent<Animator>().GetBool("Shovel"));
            Engine.Run(1f);
            // EndShovel is the stroke animation's end event, and the dug share is expected from
            // it.
            Player.SendMessage("EndShovel");
            // After stroke i, percentageDone lies between i / 4 and i / 4 + 0.03, so after stroke
            // 2 it must be 0.5 to 0.53.
            Assert.InRange(tool.percentageDone, i / 4f, i / 4f + 0.03f);
            // The done message is logged after the fourth stroke only.
            Assert.Equal(i == 4, Engine.Logs.Contains("Warning: Shovel clean Done"));
        }
        Assert.Empty(Engine.Exceptions);
    }
}
