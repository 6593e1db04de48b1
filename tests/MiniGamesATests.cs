// The mini-games from the bird house to the kite, each played to its result: a task prefab built
// as the scene holds it, run in a one-task level (or its own scene), the player's acts made as Unity makes them.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays each mini-game from the bird house to the kite through to its win or loss. Builder methods
/// (BirdHouse, Fishing, FireFlies, Football, Golf) make a task prefab inside Build, and Play runs
/// it as a level's first task and returns the instantiated copy. Click, Swipe, Drag, Putt and Cast
/// then make the player's input, or send the trigger, collision and animation-event messages the
/// physics and animators would send, with the engine clock moved forward between them. Ends checks
/// the result panels once the level's 4 s closing delay has passed. Most tests keep this order:
/// build, Play, wait out the opening, act, then Ends.
/// </summary>
public class MiniGamesATests : LevelTest
{
    /// <summary>Runs a level of the given task prefabs and returns the first one's instance. As in the
    /// scene, the menu bar has its two children, References.mainCam is the main camera (with its
    /// ProtectFromWall) and the HUD panels have their CanvasGroups.</summary>
    GameObject Play(int level, params GameObject[] tasks)
    {
        // Level has already run Awake when it returns and the mission only starts 0.1 s later, so
        // the scene pieces added below are in place before any task script looks for them.
        Level(level, tasks);
        var bar = GameObject.FindWithTag("MenuBar").transform;
        Make("Pause", bar);
        Make("Controls", bar, typeof(CanvasGroup));
        // Wire filled mainCam in Level with a hidden child of References. It is replaced by the
        // tagged main camera so that ProtectFromWall sits on the camera the scripts actually use.
        refs.mainCam = GameObject.Find("Main Camera");
        refs.mainCam.AddComponent<ProtectFromWall>();
        // Wire made CT1, CT2 and MiniMapUI as bare hidden objects, so each is given the
        // CanvasGroup its scene panel carries.
        foreach (GameObject ui in new[] { refs.CT1, refs.CT2, refs.MiniMapUI }) ui.AddComponent<CanvasGroup>();
        // 0.2 s covers the mission's 0.1 s start delay, so the first task prefab has been
        // instantiated by the time it is looked up below.
        Engine.Run(0.2f);
        // Instantiate names a copy after its prefab with "(Clone)" appended. That suffix is how
        // the running instance is told apart from the registered prefab.
        return GameObject.Find(tasks[0].name + "(Clone)");
    }

    /// <summary>A click (press and release) at a world point seen by the camera.</summary>
    static void Click(Camera cam, Vector3 world)
    {
        // The separate frames after the press and after the release let Update see the button go
        // down and come up on different frames, as a real click does.
        Engine.MousePosition(cam.WorldToScreenPoint(world));
        Engine.MouseDown(0);
        Engine.Frame();
        Engine.MouseUp(0);
        Engine.Frame();
    }

    /// <summary>The level's end 4 s after its one task reported: complete on a win, failed on a loss.</summary>
    void Ends(bool win)
    {
        // 4.1 s is the 4 s delay from the task's report to the result panel, plus a small margin.
        Engine.Run(4.1f);
        // Both panels are checked, so a level that shows both panels, or neither, fails.
        Assert.Equal(win, Game.levelCompletePanel.activeSelf);
        Assert.Equal(!win, Game.levelFailPanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>The bird house game, or the kite game that reports through the same controller.</summary>
    GameObject BirdHouse(bool bird)
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make(bird ? "BirdHouse" : "Kite");
            // Wire fills cg with a hidden child named "cg". The slots and parts below are parented
            // to it, which is why Drag finds them under the path "cg/...".
            var bhc = Wire(task.AddComponent<BirdHouseController>());
            bhc.isBirdLevel = bird;
            // Wire returns its argument, so the Timer's bird flag can be set in the same
            // statement.
            Wire(task.AddComponent<Timer>()).isBirdLevel = bird;
            if (!bird)
            {
                // Bg's collider is the sky area: KiteLeavingTheSkyLoses sends OnTriggerExit with
                // this collider.
                Make("Bg", task.transform, typeof(BoxCollider));
                Wire(Make("KiteBody", task.transform, typeof(Rigidbody), typeof(TriggerBehavior)).AddComponent<KiteBehavior>());
            }
            else
                for (int i = 0; i < 8; i++)
                {
                    // Slot i and part i share the index i, so part i belongs in slot i. Any other
                    // pairing is a wrong drop.
                    var slot = Make("Slot" + i, bhc.cg.transform, typeof(RectTransform), typeof(Image)).AddComponent<BirdHouseSlot>();
                    slot.slotNumber = i;
                    slot.bhc = bhc;
                    Make("Part" + i, bhc.cg.transform, typeof(RectTransform), typeof(Image)).AddComponent<BirdHouseDragHandler>().objectNumber = i;
                }
        });
        return task;
    }

    /// <summary>A part dragged onto a slot, as the EventSystem sends it: begin, drag, drop on the slot, end.</summary>
    static void Drag(GameObject house, int part, int slot)
    {
        // The parts and slots are found by path under cg, so this depends on the names and
        // parenting set up in BirdHouse.
        var p = house.transform.Find("cg/Part" + part).GetComponent<BirdHouseDragHandler>();
        var s = house.transform.Find("cg/Slot" + slot).GetComponent<BirdHouseSlot>();
        var e = new PointerEventData(EventSystem.current) { position = new Vector2(300, 200) };
        p.OnBeginDrag(e);
        p.OnDrag(e);
        s.OnDrop(e);
        p.OnEndDrag(e);
    }

    [Fact]
    public void BirdHousePartsBuildTheHouseAndAWrongSlotSendsThePartBack()
    {
        GameObject house = Play(8, BirdHouse(true));
        // 6 s lets the game's opening pass; the assertion then confirms the build panel is showing
        // before anything is dragged.
        Engine.Run(6f);
        Assert.True(house.GetComponent<BirdHouseController>().cg.activeSelf);

        // Part 1 goes onto slot 0, a mismatch. It must stay active, return to the world origin,
        // and leave builtNumber at 0.
        Drag(house, 1, 0);
        Assert.True(house.transform.Find("cg/Part1").gameObject.activeSelf);
        Assert.Equal(Vector3.zero, house.transform.Find("cg/Part1").position);
        Assert.Equal(0, house.GetComponent<BirdHouseController>().builtNumber);

        // Every part is now dropped on its own slot. The last part is hidden straight away, and
        // one frame later the task has reported (task number 1).
        for (int i = 0; i < 8; i++) Drag(house, i, i);
        Assert.False(house.transform.Find("cg/Part7").gameObject.activeSelf);
        Engine.Frame();
        Assert.Equal(1, TaskNumber);
        Ends(true);
    }

    [Fact]
    public void BirdHouseTimeRunsOutAfterFiftySeconds()
    {
        GameObject house = Play(8, BirdHouse(true));
        Engine.Run(6f);
        // One correct part is placed, which is far from all eight. The timer check then brackets
        // the limit: at 49.9 s past the opening nothing has been reported, and at 50.1 s the loss
        // has.
        Drag(house, 0, 0);
        Engine.Run(49.9f);
        Assert.Equal(0, TaskNumber);
        Engine.Run(0.2f);
        Assert.Equal(1, TaskNumber);
        Ends(false);
    }

    GameObject Fishing()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("Fishing", null, typeof(LineRenderer));
            var fc = task.AddComponent<FishingController>();
            Wire(task.AddComponent<Timer>());
            // An orthographic camera at z -10 looking along +z maps world x and y straight onto
            // the screen, so Click can aim at plain world points.
            var cam = Make("FishCam", task.transform, typeof(Camera));
            cam.GetComponent<Camera>().orthographic = true;
            cam.transform.position = new Vector3(0, 0, -10);
            fc.mainCam = cam.transform;
            // The sea sits on layer 4 and the layer mask lm is 1 << 4 = 16, which selects only
            // that layer. The 20×4 box centred at y -2 covers x -10..10 and y -4..0.
            fc.sea = Make("Sea", task.transform, typeof(BoxCollider));
            fc.sea.layer = 4;
            fc.sea.GetComponent<BoxCollider>().size = new Vector3(20, 4, 1);
            fc.sea.transform.position = new Vector3(0, -2, 0);
            fc.lm = 1 << 4;
            fc.hookStartPoint = Make("HookStart", task.transform).transform;
            fc.hookStartPoint.position = new Vector3(0, 2, -0.5f);
            fc.hookEndPoint = Make("Hook", task.transform, typeof(Rigidbody), typeof(SphereCollider)).transform;
            // The hook starts at its start point; the first test checks that it is still there
            // after a click that misses the sea.
            fc.hookEndPoint.position = fc.hookStartPoint.position;
            // The Hook component keeps a reference to the controller, so a fish touching the hook
            // can report back to FishingController.
            fc.hookEndPoint.gameObject.AddComponent<Hook>().fc = fc;
            Make("HookSprite", fc.hookEndPoint, typeof(SpriteRenderer));
            fc.hookSpeed = 0.1f;
            var fish = Make("Fish", task.transform, typeof(Rigidbody), typeof(SphereCollider)).AddComponent<FishMover>();
            fish.movePoints = new[] { Make("P0", task.transform).transform, Make("P1", task.transform).transform };
            // The fish moves between P0 and P1; P1 at (5, -2, 0) lies on the sea's centre line.
            fish.movePoints[1].position = new Vector3(5, -2, 0);
            fish.capturedFish = Prefab("CapturedFish");
            // Wire only fills fields that are still empty, so it runs last. That keeps the camera,
            // sea and hook set by hand above and fills everything else.
            Wire(fc);
        });
        return task;
    }

    /// <summary>A cast at the sea; the fish, when given, swims onto the hook on its way.</summary>
    static void Cast(FishingController fc, Collider fish)
    {
        // (3, -2) lies inside the sea box, so the click's ray hits layer 4 and the hook is cast.
        Click(fc.mainCam.GetComponent<Camera>(), new Vector3(3, -2, -0.5f));
        Engine.Run(0.2f);
        // The fish's collider is sent to the hook's trigger 0.2 s into the cast, as if the fish
        // swam onto it.
        if (fish) fc.hookEndPoint.SendMessage("OnTriggerEnter", fish);
        // 3 s lets the cast finish before the caller asserts or casts again.
        Engine.Run(3f);
    }

    [Fact]
    public void FishingCatchesEightFishAndACastOffTheSeaOrWithoutAFishCountsNothing()
    {
        var fc = Play(3, Fishing()).GetComponent<FishingController>();
        var fish = fc.transform.Find("Fish").GetComponent<Collider>();
        Engine.Run(6f);

        // y 3 is above the sea's top edge at y 0, so the ray misses the layer mask and the hook
        // must not leave its start point.
        Click(fc.mainCam.GetComponent<Camera>(), new Vector3(0, 3, -0.5f));
        Assert.Equal(fc.hookStartPoint.position, fc.hookEndPoint.position);
        // A cast into the sea with no fish must leave fishCaptured at 0.
        Cast(fc, null);
        Assert.Equal(0, fc.fishCaptured);

        // Eight casts that each catch the fish fill the 8/8 counter. The task reports at once and
        // the sea is hidden.
        for (int i = 0; i < 8; i++) Cast(fc, fish);
        Assert.Equal("Fish Captured: 8/8", fc.fishCounterText.text);
        Assert.Equal(1, TaskNumber);
        Assert.False(fc.sea.activeSelf);
        Ends(true);
    }

    [Fact]
    public void FishingBackButtonLoses()
    {
        var fc = Play(3, Fishing()).GetComponent<FishingController>();
        Engine.Run(6f);
        fc.OnBackBtnClick();
        // One frame lets the back button's effect reach QuestSystem before the task number is
        // read.
        Engine.Frame();
        Assert.Equal(1, TaskNumber);
        Ends(false);
    }

    GameObject FireFlies()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("FireFlies");
            var ffc = task.AddComponent<FireFlyController>();
            Transform panel = Make("Panel", Make("Canvas", task.transform).transform).transform;
            // The canvas is scaled by 0.01, so the jar's local y of 300 puts it 3 world units up
            // (assuming the panel itself is unscaled).
            panel.parent.localScale = Vector3.one * 0.01f;
            ffc.capturedFlyTarget = Make("Jar", panel).transform;
            ffc.capturedFlyTarget.localPosition = new Vector3(0, 300, 0);
            Wire(ffc);
            Wire(task.AddComponent<Timer>());
            var copy = Prefab("CapturedFireFly", typeof(Rigidbody)).AddComponent<FireFlyMover>();
            // The captured-fly prefab carries its own FireFlyMover, flagged capturedFly and given
            // an array of two unset move points.
            copy.capturedFly = true;
            copy.movePoints = new Transform[2];
            var fly = Make("FireFly", panel, typeof(Rigidbody)).AddComponent<FireFlyMover>();
            fly.movePoints = new[] { Make("Home", panel).transform, Make("Next", panel).transform };
            fly.capturedFireFly = copy.gameObject;
            // The live fly keeps references to the captured-fly prefab and to the controller, so a
            // capture can make the copy and report it.
            fly.ffc = ffc;
        });
        return task;
    }

    [Fact]
    public void FireFliesCaughtAreCountedInTheJarAndTenWin()
    {
        var ffc = Play(5, FireFlies()).GetComponent<FireFlyController>();
        var fly = ffc.GetComponentInChildren<FireFlyMover>();
        Engine.Run(6f);

        fly.CaptureFireFly();
        // A capture does not raise the count when the call is made. 4 s later the text reads 1/10
        // and a single FireFlyMover remains in the scene.
        Assert.Equal(0, ffc.fireFlyCaptured);
        Engine.Run(4f);
        Assert.Equal("FireFly Captured: 1/10", ffc.fireFlyCounterText.text);
        Assert.Single(Object.FindObjectsOfType<FireFlyMover>());
        // Nine more captures, 4 s apart, bring the count to 10. The task's report is checked 2 s
        // after the last one.
        for (int i = 1; i < 10; i++)
        {
            fly.CaptureFireFly();
            Engine.Run(4f);
        }
        Assert.Equal(10, ffc.fireFlyCaptured);
        Engine.Run(2f);
        Assert.Equal(1, TaskNumber);
        Ends(true);
    }

    [Fact]
    public void FireFliesTimeRunsOutAfterSixtySeconds()
    {
        var ffc = Play(5, FireFlies()).GetComponent<FireFlyController>();
        Engine.Run(6f);
        // One capture, far short of ten, then the same bracketing of the limit: nothing at 59.9 s
        // past the opening, reported at 60.1 s.
        ffc.GetComponentInChildren<FireFlyMover>().CaptureFireFly();
        Engine.Run(59.9f);
        Assert.Equal(0, TaskNumber);
        Engine.Run(0.2f);
        Assert.Equal(1, TaskNumber);
        Ends(false);
    }

    /// <summary>A football half: its controller, the ball, the score texts, the swipe reader and the goal.</summary>
    static GameObject Football<T>(string name) where T : Component
    {
        // The root's Animator is where the defend half's MoveL, MoveR and Victory flags are read.
        var root = Make(name, null, typeof(Animator));
        var c = root.AddComponent<T>();
        // The ball keeps a reference to the half's root and a flag saying whether it belongs to
        // the kick half.
        var ball = Make("FootBall", root.transform, typeof(Rigidbody), typeof(SphereCollider)).AddComponent<GoalHitCount>();
        ball.pc = root.transform;
        ball.isKc = c is KickController;
        Set(c, "footBall", ball.gameObject);
        // The texts are children of GoalText in a fixed order. The tests read child 0 as the
        // player's score and child 1 as the other side's.
        var texts = Make("GoalText", root.transform);
        Make("Player", texts.transform, typeof(Text));
        Make("Enemy", texts.transform, typeof(Text));
        Make("Hit", texts.transform, typeof(Text), typeof(Animator));
        Make("Miss", texts.transform, typeof(Text), typeof(Animator));
        Make("SwipeManager", root.transform, typeof(SwipeManager));
        // GoalHit is the goal's collider; Goal sends it to the ball as a collision.
        Make("GoalHit", root.transform, typeof(BoxCollider));
        // Wire runs before the half-specific setup because DefendController's goalKicker is one of
        // the fields it creates, and the next block adds an Animator to it.
        Wire(c);
        // The kick half gets a goalkeeper that moves between two points with box colliders. The
        // test feeds those colliders to the keeper's OnTriggerEnter to turn it around.
        if (c is KickController)
            Make("GoalKeeper", root.transform, typeof(Animator)).AddComponent<GoalKeeperController>().movePoints =
                new[] { Make("Point0", root.transform, typeof(BoxCollider)).transform, Make("Point1", root.transform, typeof(BoxCollider)).transform };
        if (c is DefendController d)
        {
            d.goalKicker.gameObject.AddComponent<Animator>();
            // The defend half's two posts sit at x -1 and x +1.
            d.movePoints = new[] { Make("PostL", root.transform).transform, Make("PostR", root.transform).transform };
            d.movePoints[0].position = Vector3.left;
            d.movePoints[1].position = Vector3.right;
        }
        return root;
    }

    /// <summary>A mouse swipe from one screen point to another.</summary>
    static void Swipe(float fromX, float fromY, float toX, float toY)
    {
        Engine.MousePosition(new Vector3(fromX, fromY));
        Engine.MouseDown(0);
        Engine.Frame();
        Engine.MousePosition(new Vector3(toX, toY));
        Engine.MouseUp(0);
        // The extra frame after the release lets the swipe's effect land before the caller
        // asserts.
        Engine.Frame();
        Engine.Frame();
    }

    static void Goal(GameObject half)
    {
        // This stands in for the physics engine: the ball is told it collided with the goal.
        half.transform.Find("FootBall").gameObject.SendMessage("OnCollisionEnter", new Collision(half.transform.Find("GoalHit").GetComponent<Collider>()));
    }

    [Fact]
    public void FootballFiveKicksScoreThenTheKeeperSavesEveryShotAndWins()
    {
        GameObject kick = null, defend = null;
        // The kick half is the level's first task and the defend half its second, so the task
        // number reaches 2 only when both are done.
        Build(() => { kick = Football<KickController>("Kick"); defend = Football<DefendController>("Defend"); });
        var kc = Play(10, kick, defend).GetComponent<KickController>();
        var ball = kc.footBall.GetComponent<Rigidbody>();
        var keeper = kc.transform.Find("GoalKeeper").GetComponent<Animator>();
        // On the first frame the keeper is moving right. Reaching Point1 and then Point0 must
        // leave it moving left.
        Engine.Frame();
        Assert.True(keeper.GetBool("MoveR"));
        keeper.SendMessage("OnTriggerEnter", kc.transform.Find("Point1").GetComponent<Collider>());
        keeper.SendMessage("OnTriggerEnter", kc.transform.Find("Point0").GetComponent<Collider>());
        Assert.True(keeper.GetBool("MoveL") && !keeper.GetBool("MoveR"));

        // A 30 px upward swipe is too short to count as a kick, so the ball stays still.
        Swipe(600, 100, 600, 130);
        Assert.Equal(Vector3.zero, ball.velocity);
        for (int i = 0; i < 5; i++)
        {
            // i % 3 - 1 gives -1, 0, 1, -1, 0, so the five kicks end at x 400, 600, 800, 400, 600.
            // Only the first three are sent into the goal, and each kick gets 4.1 s.
            Swipe(600, 100, 600 + 200 * (i % 3 - 1), 300);
            Assert.NotEqual(Vector3.zero, ball.velocity);
            if (i < 3) Goal(kc.gameObject);
            Engine.Run(4.1f);
        }
        // Three goals from five kicks show as "3/5". refs.playerGoals holds 3 once the half
        // reports 2 s later.
        Assert.Equal("3/5", GameObject.Find("GoalText").transform.GetChild(0).GetComponent<Text>().text);
        Engine.Run(2f);
        Assert.Equal(3, refs.playerGoals);
        Assert.Equal(1, TaskNumber);

        // After 3.2 s the defend half has been instantiated. The 8.1 s wait that follows covers
        // its opening before the first shot.
        Engine.Run(3.2f);
        var dc = GameObject.Find("Defend(Clone)").GetComponent<DefendController>();
        Engine.Run(8.1f);
        for (int i = 0; i < 5; i++)
        {
            Assert.NotEqual(Vector3.zero, dc.footBall.GetComponent<Rigidbody>().velocity);
            // Each shot is already moving when the swipe comes. A swipe to x 400 (even i) must set
            // MoveL, and one to x 800 (odd i) must set MoveR.
            Swipe(600, 300, 400 + 400 * (i % 2), 300);
            Assert.True(dc.GetComponent<Animator>().GetBool(i % 2 == 0 ? "MoveL" : "MoveR"));
            Engine.Run(6f);
        }
        // All five shots saved: the second task reports and the keeper's Victory flag is set.
        Assert.Equal(2, TaskNumber);
        Assert.True(dc.GetComponent<Animator>().GetBool("Victory"));
        Ends(true);
    }

    [Fact]
    public void FootballShotsThatAllGoInLoseTheDefendHalf()
    {
        GameObject defend = null;
        Build(() => defend = Football<DefendController>("Defend"));
        var dc = Play(10, defend).GetComponent<DefendController>();
        Engine.Run(8.1f);
        for (int i = 0; i < 5; i++)
        {
            // With no swipes the keeper never moves, so five goals fill the other side's score at
            // child 1 and the defend half is lost.
            Goal(dc.gameObject);
            Engine.Run(6f);
        }
        Assert.Equal("5/5", GameObject.Find("GoalText").transform.GetChild(1).GetComponent<Text>().text);
        Assert.Equal(1, TaskNumber);
        Ends(false);
    }

    static TennisPlayController TennisPlayer(string name, bool player, float z, BallLauncher launcher)
    {
        var p = Make(name, null, typeof(Animator), typeof(CapsuleCollider)).AddComponent<TennisPlayController>();
        p.PlayerControl = player;
        p.ballLauncher = launcher;
        // The player's x is clamped to 76..86 and both players stand at x 80, so the ball travels
        // along z between them.
        p.ClampRange = new Vector2(76, 86);
        p.targetStartPosition = Make(name + "Spot").transform;
        // The player is at z -61.5 and the NPC at z -49.5, so a ball heading toward the player has
        // a negative z velocity.
        p.targetStartPosition.position = new Vector3(81, 0, z);
        p.transform.position = new Vector3(80, 0, z);
        p.BallStartPosition = Make(name + "Serve").transform;
        p.BallStartPosition.position = new Vector3(81, 1, z);
        return p;
    }

    [Fact]
    public void TennisRalliesUntilAMissSendsTheBallOutAndTheCountdownStartsAgain()
    {
        TennisGameManager game = null;
        Build(() =>
        {
            // Tennis is tested without Level, and the manager is wired on its own.
            game = Wire(Make("TennisGameManager").AddComponent<TennisGameManager>());
            var launcher = Make("BallLauncher").AddComponent<BallLauncher>();
            launcher.ball = Make("TennisBall", null, typeof(Rigidbody), typeof(SphereCollider)).GetComponent<Rigidbody>();
            launcher.target = Make("Target").transform;
            launcher.gravityRange = new Vector2(-18, -12);
            game.launcher = launcher;
            game.Player_Controller = TennisPlayer("Player", true, -61.5f, launcher);
            game.NPC_Controller = TennisPlayer("Mom", false, -49.5f, launcher);
            game.Player_Controller.OtherPlayer = game.NPC_Controller;
            game.NPC_Controller.OtherPlayer = game.Player_Controller;
            // Out is the out-of-court area. A ball entering it tells the manager that the rally is
            // over.
            Make("Out", null, typeof(BoxCollider)).AddComponent<TennisBoundryDetection>().manager = game;
        });
        TennisPlayController player = game.Player_Controller, mom = game.NPC_Controller;
        Rigidbody ball = game.launcher.ball;
        var anim = player.GetComponent<Animator>();
        // 2 s covers the opening walk, which ends with DoneStartWalk set.
        Engine.Run(2f);
        Assert.True(anim.GetBool("DoneStartWalk"));
        // Holding Right sets Walk to 1 and holding Left sets it to -1; each button is released
        // before the next check.
        Engine.ButtonHeld("Right", true);
        Engine.Frame();
        Assert.Equal(1, anim.GetInteger("Walk"));
        Engine.ButtonHeld("Right", false);
        Engine.ButtonHeld("Left", true);
        Engine.Frame();
        Assert.Equal(-1, anim.GetInteger("Walk"));
        Engine.ButtonHeld("Left", false);

        game.StartGamePlay();
        // The countdown starts at "3"; 3.1 s later the play UI and the ball are active and the
        // ball is heading for the player.
        Assert.Equal("3", game.countText.text);
        Engine.Run(3.1f);
        Assert.True(game.PlayUI.activeSelf && ball.gameObject.activeSelf);
        Assert.True(ball.velocity.z < 0);

        Engine.ButtonDown("Attack");
        Engine.Frame();
        Assert.True(anim.GetBool("AttackRight") || anim.GetBool("AttackLeft"));
        // DetectHitStart and DetectHitEnd are the swing animation's events. The ball enters the
        // player's trigger between them, so the return must send it off with positive z.
        player.SendMessage("DetectHitStart");
        ball.position = player.transform.position + Vector3.up;
        player.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        player.SendMessage("DetectHitEnd");
        Assert.True(ball.velocity.z > 0);
        ball.position = mom.transform.position + Vector3.up;
        // The NPC returns the ball with no swing window, sending it back toward the player.
        mom.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        Assert.True(ball.velocity.z < 0);

        // The ball now reaches the player outside any swing window, so its velocity must stay
        // exactly as it arrived.
        Vector3 serve = ball.velocity;
        ball.position = player.transform.position + Vector3.up;
        player.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        Assert.Equal(serve, ball.velocity);
        // Entering the out area ends the rally: the ball and the play UI are hidden, and the
        // countdown restarts at "3" and serves again after 3.1 s.
        GameObject.Find("Out").SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        Assert.False(ball.gameObject.activeSelf || game.PlayUI.activeSelf);
        Assert.Equal("3", game.countText.text);
        Engine.Run(3.1f);
        Assert.True(ball.gameObject.activeSelf && ball.velocity.z < 0);
        Assert.Empty(Engine.Exceptions);
    }

    GameObject Golf()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("MiniGolf");
            var g = task.AddComponent<MiniGolf>();
            Transform t = task.transform;
            Make("PotTrigger", t, typeof(BoxCollider));
            // Four holes, each with a tee, a ball spot, a camera target and its own ball. All of
            // them share one PotTrigger and a forward force of 5.
            g.data = Enumerable.Range(0, 4).Select(i => new MiniGolf.GolfData { forwardForceValue = 5, playerPosition = Make("Tee" + i, t).transform,
                ballPosition = Make("Spot" + i, t).transform, camTarget = Make("Cam" + i, t).transform,
                golfBall = Make("GolfBall" + i, t, typeof(Rigidbody), typeof(SphereCollider), typeof(BallBehavior)) }).ToArray();
            Wire(g);
        });
        return task;
    }

    /// <summary>A putt: the Use button, the swing's animation event, and the ball rolling into the hole or not.</summary>
    void Putt(MiniGolf g, bool pot)
    {
        // Press selects the Use button as the UI would, and ChipGolfBall is the swing's animation
        // event that sends the ball.
        Press("use", refs.Use);
        Player.SendMessage("ChipGolfBall");
        // g.index is the hole being played, so the ball checked is the current hole's ball.
        Assert.NotEqual(Vector3.zero, g.data[g.index].golfBall.GetComponent<Rigidbody>().velocity);
        if (pot) g.data[g.index].golfBall.SendMessage("OnTriggerEnter", g.transform.Find("PotTrigger").GetComponent<Collider>());
        // A potted ball is given 2.6 s before the next putt, and a missed one 8.6 s.
        Engine.Run(pot ? 2.6f : 8.6f);
    }

    [Fact]
    public void MiniGolfPotsFourHolesAfterAMiss()
    {
        var g = Play(6, Golf()).GetComponent<MiniGolf>();
        Engine.Run(0.5f);
        Putt(g, false);
        // One miss leaves "Tries Remaining : 2"; four pots after it still win.
        Assert.Equal("Tries Remaining : 2", g.triesRemainingText.text);
        for (int i = 0; i < 4; i++) Putt(g, true);
        Assert.Equal(1, TaskNumber);
        Ends(true);
    }

    [Fact]
    public void MiniGolfThreeMissesLose()
    {
        var g = Play(6, Golf()).GetComponent<MiniGolf>();
        Engine.Run(0.5f);
        // Three misses in a row use up the tries, and the pot text shows the losing message.
        for (int i = 0; i < 3; i++) Putt(g, false);
        Assert.Equal("Better luck next time!", g.potText.text);
        Ends(false);
    }

    [Fact]
    public void KiteFlownThirtySecondsWins()
    {
        // The kite game is built by BirdHouse(false); the KiteBehavior sits on the KiteBody child.
        var kite = Play(11, BirdHouse(false)).GetComponentInChildren<KiteBehavior>();
        Engine.Run(6f);
        // Pressing Right lifts the kite and hides its tutorial. The 30 s flight is bracketed at
        // 29.9 s and 30.1 s past the opening.
        kite.OnButtonPressed("Right");
        Assert.True(kite.GetComponent<Rigidbody>().velocity.y > 0);
        Assert.False(kite.tutorial.activeSelf);
        Engine.Run(29.9f);
        Assert.Equal(0, TaskNumber);
        Engine.Run(0.2f);
        Assert.Equal(1, TaskNumber);
        Ends(true);
    }

    [Fact]
    public void KiteLeavingTheSkyLoses()
    {
        var kite = Play(11, BirdHouse(false)).GetComponentInChildren<KiteBehavior>();
        Engine.Run(6f);
        kite.OnButtonPressed("Left");
        // Leaving Bg's trigger means the kite left the sky: it becomes kinematic, and the loss is
        // reported within 2.1 s.
        kite.SendMessage("OnTriggerExit", kite.transform.parent.Find("Bg").GetComponent<Collider>());
        Assert.True(kite.GetComponent<Rigidbody>().isKinematic);
        Engine.Run(2.1f);
        Assert.Equal(1, TaskNumber);
        Ends(false);
    }
}
