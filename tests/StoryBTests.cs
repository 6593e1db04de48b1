// L10-L18: the story levels, each run as one level whose mission chains its tasks to the end.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays story levels through from start to finish, one Fact per run. Begin builds a level from
/// task factories made by Task, in the order given, then wires the player and the interface objects
/// the scripts look up. Each Fact then plays the level through Enter (trigger messages), Pick,
/// Carry and Use (button presses) and Engine.Run (time), asserting dialog text, TaskNumber and the
/// camera target after each step. Each Fact ends with Ends, which checks the result panel, the
/// saved stars and that no exception was recorded. Task objects are found afterwards by their
/// "(Clone)" names.
/// </summary>
public class StoryBTests : LevelTest
{
    /// <summary>
    /// The player from refs. Enter uses it as both sender and receiver of trigger messages, so it
    /// needs a Collider.
    /// </summary>
    GameObject Me { get { return refs.player; } }
    static TutorialManager Hints { get { return SingletonForScripts<TutorialManager>.Instance; } }
    /// <summary>
    /// Dialog comparisons are exact, so trailing spaces in expected strings such as "Not now! ...
    /// TV. " must match.
    /// </summary>
    static string Said { get { return Hints.Dialog_Text.text; } }
    /// <summary>
    /// GameObject.Find only returns active objects, so Assert.Null(G(x)) passes whether x was
    /// destroyed or only deactivated. Enter fails on an inactive target for the same reason.
    /// </summary>
    static GameObject G(string name) { return GameObject.Find(name); }
    /// <summary>
    /// Camera switches are checked by comparing this target with Assert.Same.
    /// </summary>
    static Transform Follows { get { return Camera.main.GetComponent<SmoothFollow>().target; } }

    /// <summary>The level running the task prefabs; the player prefab's hand slots and follow
    /// points, the dialog's bubble, the menu bar's manager and HUD, the direction arrow and the
    /// insects' bar, as the scene holds them.</summary>
    void Begin(int level, params Func<GameObject>[] tasks)
    {
        // ToArray runs each factory once, in argument order, inside Build's delegate. Every task
        // prefab is therefore made within Build, and in mission order.
        Build(() => Level(level, tasks.Select(f => f()).ToArray()));
        quest.currentTask = null; // Wire's placeholder: no task is in the scene before the first
        // The first of refs.players is the one wired here and registered as "Player".
        GameObject p = refs.players[0];
        Wire(p.GetComponent<HandPosition>());
        // Later asserts compare Follows with G("CameraFollow").transform, so this name must stay
        // as it is.
        Make("CameraFollow", p.transform);
        Make("GirlFollowPoint", p.transform);
        Engine.RegisterResource("Player", p);
        // Made as a child of the dialog object. The gym and bus Facts read the dialog's first
        // child as this bubble.
        Make("Bubble", Hints.Dialog.transform);
        refs.GamePlayUI.SetActive(true);
        refs.MiniMapUI.AddComponent<CanvasGroup>();
        // FindWithTag needs the bar to be active at this point. The bus Fact later asserts that
        // FindWithTag returns nothing once its level hides the bar.
        var bar = GameObject.FindWithTag("MenuBar");
        bar.AddComponent<MenuManager>();
        // The HUD is put under the menu bar. The ride Fact takes the bar's first child as the
        // bike's HUD.
        Make("HUD", bar.transform);
        Make("DirectionArrow", null, typeof(DirectionalArrowController));
        Make("FillBarFlies", null, typeof(Image));
        // Advances 0.2 s before control returns. Facts assert the first task's state straight
        // after Begin.
        Engine.Run(0.2f);
    }

    static Func<GameObject> Task(string name, Action<GameObject> fill)
    {
        // Creation is deferred: the prefab is only made when Begin calls the returned delegate.
        // fill then receives the new instance to add components and children.
        return () => { var task = Make(name); fill(task); return task; };
    }

    static GameObject Item(string name, GameObject parent, string tag = "PickupItem", params Type[] types)
    {
        // A BoxCollider is always appended, because Enter asserts that the target's Collider is
        // enabled. The tag decides how the object is treated; the tags used here are "PickupItem"
        // (default), "UseItem", "dropPlace" and "Untagged".
        var g = Make(name, parent.transform, types.Append(typeof(BoxCollider)).ToArray());
        g.tag = tag;
        return g;
    }

    static T Targets<T>(GameObject task) where T : Component
    {
        // The empty LevelTargets is added before T, so T is wired onto a task that already has
        // one.
        task.AddComponent<LevelTargets>().targets = new Transform[0];
        return Wire(task.AddComponent<T>());
    }

    /// <summary>The player walks into g's trigger: physics tells both sides.</summary>
    void Enter(string name)
    {
        // Looked up by name, so the object must be active and carry a Collider.
        var c = G(name).GetComponent<Collider>();
        Assert.True(c.enabled, name);
        // The default SendMessage options require a receiver here, so the player must handle
        // OnTriggerEnter.
        Me.SendMessage("OnTriggerEnter", c);
        // DontRequireReceiver lets plain items with no trigger handler take the message without
        // error.
        c.SendMessage("OnTriggerEnter", Me.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The pickup button, then (for an animated pick) the animation's PickInHand event.</summary>
    void Pick(bool animated = true)
    {
        // The pickup button has to be showing already, which is what the Enter before it should
        // have caused.
        Assert.True(refs.PickUp.activeSelf);
        Press("pickup", refs.PickUp);
        // An animated pick only finishes when HandPosition gets the animation event. Carry passes
        // false for the water bowl, where no event is sent.
        if (animated) Send(Me.GetComponent<HandPosition>(), "PickInHand");
    }

    void Carry(string item, string place, bool animated = true)
    {
        // The same pickup button is pressed twice: once at the item to take it and once at the
        // place to put it down.
        Enter(item);
        Pick(animated);
        Enter(place);
        Pick(animated);
    }

    void Use(string name)
    {
        Enter(name);
        // The Use button must be shown by the trigger just entered.
        Assert.True(refs.Use.activeSelf);
        Press("use", refs.Use);
    }

    /// <summary>The last task's end: the result panel shows and the stars are saved or not.</summary>
    void Ends(bool won)
    {
        // 4.1 s is given for the result panel to appear after the last task's outcome.
        Engine.Run(4.1f);
        Assert.True((won ? Game.levelCompletePanel : Game.levelFailPanel).activeSelf);
        // Stars are read for Constants.selectedLevel: 3 on a win and 0 on a loss.
        Assert.Equal(won ? 3 : 0, UserPrefs.LevelsStars[Constants.selectedLevel]);
        // Message and stack trace are joined, so a failure lists each recorded exception in full.
        Assert.Empty(Engine.Exceptions.Select(e => e.Message + e.StackTrace));
    }

    // L10: the spreading fire, the police call and the drive to the station, the stolen stuff home.
    static Func<GameObject> Fire(float reach)
    {
        // reach sets the target's distance along z. Fire(100) gives the player time to spray,
        // while Fire(3) lets the fire reach the house about 3.5 s after Begin in the losing Fact.
        return Task("FireTask", t =>
        {
            var fire = Wire(t.AddComponent<Level10Manager>());
            fire.target.position = new Vector3(0, 0, reach);
            var moving = fire.MovingFire.gameObject;
            // Tagged and given a collider so the player can Use the moving fire with the spray.
            moving.tag = "SprayPoint";
            moving.AddComponent<BoxCollider>();
            var collision = moving.AddComponent<MovingFireCollision>();
            collision.fire = fire;
            collision.fireParticle = moving.AddComponent<ParticleSystem>();
            fire.SprayPoint.tag = "SprayPoint";
            // The big fire's spray point starts disabled. The first Fact asserts it is enabled
            // only once the moving fire is gone.
            fire.SprayPoint.enabled = false;
            // The spray is a pickup item; its Mist particle system is what the Fact checks for
            // playing.
            fire.ixnofen = Item("Spray", t, "PickupItem", typeof(IxnofenController)).GetComponent<IxnofenController>();
            fire.ixnofen.spray = Make("Mist", fire.ixnofen.transform).AddComponent<ParticleSystem>();
        });
    }

    [Fact]
    public void FireIsSprayedOutThenThePoliceCallLeadsToTheStationAndTheStuffComesHome()
    {
        // The number passed to Begin is one below the level named in the comment above each Fact
        // (9 here for L10).
        Begin(9, Fire(100), Task("ThiefCaught", t =>
        {
            Targets<Level10_TheifCaught>(t);
            Item("police_man", t, "Untagged", typeof(EndPointReached_Level8));
        }), Task("PoliceStation", t =>
        {
            var police = Targets<level10_Police>(t);
            Item("PoliceDesk", t, "Untagged", typeof(EndPointReached_Level8));
            Item("StolenBox", t).AddComponent<DropTask>().DropPosition = police.dropPos.transform;
            police.dropPos.tag = "dropPlace";
            police.dropPos.AddComponent<BoxCollider>();
        }));
        var fire = G("FireTask(Clone)").GetComponent<Level10Manager>();
        Assert.Equal("Spreading Fire", refs.BarText.text);
        // The insects' bar is shown while the fire task runs and is checked hidden once it
        // completes.
        Assert.True(Hints.Insects.activeSelf);

        Enter("Spray");
        Pick();
        Use("MovingFire");
        Assert.True(fire.ixnofen.spray.isPlaying);
        var spray = fire.ixnofen.gameObject;
        // Fifty particle hits on the moving fire, followed by one frame, remove it and move the
        // bar to the "Big Fire" stage.
        for (int i = 0; i < 50; i++) Send(G("MovingFire").GetComponent<MovingFireCollision>(), "OnParticleCollision", spray);
        Engine.Frame();
        Assert.Null(G("MovingFire"));
        Assert.Equal("Big Fire", refs.BarText.text);
        Assert.True(fire.SprayPoint.enabled);
        // The big fire takes its hits on the manager itself; after 2.1 s the mission is at task 1.
        for (int i = 0; i < 150; i++) Send(fire, "OnParticleCollision", spray);
        Engine.Run(2.1f);
        Assert.Equal(1, TaskNumber);
        Assert.False(Hints.Insects.activeSelf);

        // Throughout these Facts, about 3 s are run after each task completes before the next
        // task's objects are used.
        Engine.Run(3.1f);
        var call = G("ThiefCaught(Clone)").GetComponent<Level10_TheifCaught>();
        Assert.Equal("Hello there, am I talking to Mr. Brown?", call.PolicemanText.text);
        Assert.False(refs.GamePlayUI.activeSelf);
        // The phone dialog runs about 40 s, with the gameplay UI hidden until the father's reply.
        Engine.Run(40f);
        Assert.Equal("Sure, I'll visit the Police Station right away.", call.DadText.text);
        Assert.True(refs.GamePlayUI.activeSelf);
        Enter("police_man");
        // Reaching the policeman makes the player busy and moves the camera to policeCam for the
        // scene. It ends 30 s later with the signature animation and task 2.
        Assert.True(Me.GetComponent<PlayerController>().isBusy);
        Assert.Same(call.policeCam, Follows);
        Engine.Run(30.1f);
        Assert.Equal("Thank you so much for your help officer!", call.FinalText.text);
        Assert.True(Me.GetComponent<Animator>().GetBool("Signature"));
        Assert.Equal(2, TaskNumber);

        Engine.Run(3.1f);
        Enter("PoliceDesk");
        Assert.StartsWith("Hello there, We've caught the thief", Said);
        Engine.Run(15.1f);
        // After the desk dialog, the camera is back on the player's follow point before the box is
        // carried to dropPos.
        Assert.Same(G("CameraFollow").transform, Follows);
        Carry("StolenBox", "dropPos");
        Engine.Run(2.1f);
        Ends(true);
    }

    [Fact]
    public void FireThatReachesTheHouseLosesTheLevel()
    {
        // With reach 3 the fire reaches the house before anyone sprays it.
        Begin(9, Fire(3));
        var fire = G("FireTask(Clone)").GetComponent<Level10Manager>();
        Engine.Run(1.5f);
        // At 1.5 s the second fire is shown while the spray point is still off, so it can't be put
        // out.
        Assert.True(fire.fire2.activeSelf && !fire.SprayPoint.enabled);
        Assert.Equal("Spreading Fire", refs.BarText.text);
        Engine.Run(2f);
        // Two seconds later the camera has moved to finalCamPos, the losing view.
        Assert.Equal(fire.finalCamPos.position, fire.finalCam.position);
        Ends(false);
    }

    // L11: the junk vacuumed, then five gifts carried one at a time to their places.
    [Fact]
    public void JunkIsVacuumedThenEachGiftGoesToItsPlaceInTurn()
    {
        // The CleanTask's junk count is 1, matching the single JunkPile, so one pile clears the
        // task.
        Begin(10, Task("CleanTask", t =>
        {
            t.AddComponent<Level11aClean>().junk = 1;
            // Air starts inactive under the vacuum; entering the pile with the vacuum held turns
            // it on.
            Make("Air", Item("vacuum", t).transform).SetActive(false);
            Item("JunkPile", t, "Untagged", typeof(JunkPile));
        }), Task("GiftsTask", t =>
        {
            var gifts = t.AddComponent<Level11bManager>();
            // Only the first gift starts as a pickup item. The loop asserts each later gift gains
            // the tag in turn.
            gifts.items = Enumerable.Range(0, 5).Select(i => Item("Gift" + i, t, i == 0 ? "PickupItem" : "Untagged")).ToArray();
            gifts.targets = Enumerable.Range(0, 5).Select(i => Item("GiftPlace" + i, t, "dropPlace")).ToArray();
            for (int i = 0; i < 5; i++)
            {
                // Only the first gift's glow starts on. Mark is the one child this code gives each
                // place, read back as GetChild(0) in the loop.
                Make("glow", gifts.items[i].transform).SetActive(i == 0);
                Make("Mark", gifts.targets[i].transform).SetActive(false);
                gifts.items[i].AddComponent<DropTask>().DropPosition = gifts.targets[i].transform;
            }
        }));
        Enter("vacuum");
        Pick();
        Enter("JunkPile");
        Assert.True(G("Air").activeSelf);
        Engine.Run(3.1f);
        Assert.Null(G("JunkPile"));
        Assert.Equal(1, TaskNumber);

        Engine.Run(3.1f);
        for (int i = 0; i < 5; i++)
        {
            // Each gift must be pickable only when its turn comes, i.e. after the previous one is
            // placed.
            Assert.Equal("PickupItem", G("Gift" + i).tag);
            Enter("Gift" + i);
            Pick();
            // Picking gift i shows place i's mark; placing the gift parents it to the place and
            // hides the mark again.
            Assert.True(G("GiftPlace" + i).transform.GetChild(0).gameObject.activeSelf);
            Enter("GiftPlace" + i);
            Pick();
            Assert.Same(G("GiftPlace" + i).transform, G("Gift" + i).transform.parent);
            Assert.False(G("GiftPlace" + i).transform.GetChild(0).gameObject.activeSelf);
        }
        Engine.Run(3.1f);
        Ends(true);
    }

    // L12: Mom's book hidden while she sleeps, so she comes out; the antenna knocked down, so Dad does.
    static Func<GameObject> MomBook()
    {
        return Task("MomBook", t =>
        {
            // Mom is a Use target whose collider starts disabled, so Use("Mom") only passes once
            // hiding the book has enabled it.
            var mom = Wire(t.AddComponent<Level12aManager>()).Mom.gameObject;
            mom.tag = "UseItem";
            mom.AddComponent<BoxCollider>().enabled = false;
            // The book's drop position is the drawer, which is tagged "dropPlace".
            Item("Book", t).AddComponent<DropTask>().DropPosition = Item("Drawer", t, "dropPlace").transform;
        });
    }

    [Fact]
    public void MomsBookHiddenWhileSheSleepsAndTheAntennaDownBringBothParentsOutDadOnlyAfterIt()
    {
        Begin(11, MomBook(), Task("DadAntenna", t =>
        {
            var dad = Wire(t.AddComponent<Level12bManager>());
            // The TV starts on and the antenna's Animator starts disabled. Using the antenna
            // asserts the opposite of both.
            dad.TV.SetActive(true);
            dad.Antenna.enabled = false;
            // Both the antenna and Dad are Use targets and need colliders for Enter.
            foreach (Animator a in new[] { dad.Antenna, dad.Dad }) { a.tag = "UseItem"; a.gameObject.AddComponent<BoxCollider>(); }
            // The Fact looks Dad up as "DAD".
            dad.Dad.name = "DAD";
        }));
        Carry("Book", "Drawer");
        Use("Mom");
        Assert.Equal("Hey Mom, let's go out and play...", Said);
        Engine.Run(2.1f);
        Assert.Equal("Oh alright, Let's go... ", Said);
        Engine.Run(4f);
        Assert.Equal(1, TaskNumber);

        Engine.Run(3.1f);
        var dad = G("DadAntenna(Clone)").GetComponent<Level12bManager>();
        Use("DAD");
        Engine.Run(2.1f);
        // Before the antenna is down Dad refuses, and the player is left free to act.
        Assert.Equal("Not now! Can't you see I'm watching TV. ", Said);
        Assert.False(Me.GetComponent<PlayerController>().isBusy);
        Use("Antenna");
        Assert.True(dad.Antenna.enabled);
        Assert.False(dad.TV.activeSelf);
        // Knocking the antenna down starts its Animator, turns the TV off and sets Dad's Freakout;
        // only then does a second Use on Dad bring agreement.
        Assert.True(dad.Dad.GetBool("Freakout"));
        Engine.Run(2.1f);
        Use("DAD");
        Assert.Equal("Hey Dad, let's go out and play...", Said);
        Engine.Run(2.1f);
        Assert.Equal("Alright, let's go...", Said);
        Engine.Run(4f);
        Ends(true);
    }

    [Fact]
    public void TakingTheBookWhileMomIsAwakeLosesTheLevel()
    {
        Begin(11, MomBook());
        // After 12 s Mom is awake. Picking the book then draws her line, and the level is lost 4 s
        // later.
        Engine.Run(12f);
        Enter("Book");
        Pick();
        Assert.Equal("Hey, where are you taking my book? ", Said);
        Engine.Run(4f);
        Ends(false);
    }

    // L13: the bird feeder, water and bowl set out for the bird; three boxes moved beside the neighbour.
    [Fact]
    public void TheBirdComesToTheFeederThenTheBoxesAreMovedWithTheNeighbour()
    {
        Begin(12, Task("BirdFeeder", t =>
        {
            var birds = t.AddComponent<Level13Manager>();
            // LevelTargets is added by hand, not through Targets, because the manager can only be
            // wired once every field below is set.
            t.AddComponent<LevelTargets>().targets = new Transform[0];
            birds.BirdFeeder = Make("FeederPoint", t.transform).transform;
            birds.bird = Make("Bird", t.transform, typeof(Animator));
            birds.bird.transform.position = Vector3.right;
            birds.Girl = Make("Girl", t.transform, typeof(Animator), typeof(NavMeshAgent));
            Item("BirdFeeder", t).AddComponent<DropTask>().DropPosition = Item("FeederPlace", t, "dropPlace").transform;
            // The bottle and the bowl start inactive. The bowl's collider is off as well, so the
            // steps can only run in order: feeder, then bottle, then bowl.
            birds.bottle = Item("WaterBottle", t, "UseItem", typeof(Animator));
            Wire(birds.bottle.AddComponent<UseBottle>());
            birds.bottle.SetActive(false);
            birds.bowl = Item("WaterBowl", t);
            birds.bowlCol = birds.bowl.GetComponent<BoxCollider>();
            birds.bowlCol.enabled = false;
            birds.bowl.SetActive(false);
            birds.bowl.AddComponent<DropTask>().DropPosition = Item("BowlPlace", t, "dropPlace").transform;
            // Wired last, after bird, Girl, bottle, bowl and bowlCol have been assigned.
            Wire(birds);
        }), Task("NeighborShift", t =>
        {
            var shift = t.AddComponent<Level13_NeighborShift>();
            var truck = Make("Truck", t.transform).transform;
            // The three box places start inactive. Only box 0 has its glow and collider on, so the
            // boxes are taken one at a time.
            shift.drops = Enumerable.Range(0, 3).Select(i => Item("BoxPlace" + i, t, "dropPlace")).ToArray();
            shift.glows = Enumerable.Range(0, 3).Select(i => Make("BoxGlow" + i, t.transform)).ToArray();
            shift.Boxes = Enumerable.Range(0, 3).Select(i => Item("Box" + i, t)).ToArray();
            for (int i = 0; i < 3; i++)
            {
                shift.drops[i].SetActive(false);
                shift.glows[i].SetActive(i == 0);
                shift.Boxes[i].GetComponent<BoxCollider>().enabled = i == 0;
                // Each box's drop position is the truck, not its place. The loop asserts the box
                // ends at drops[i]'s position, (i, 0, 2).
                shift.Boxes[i].AddComponent<DropTask>().DropPosition = truck;
                shift.drops[i].transform.position = new Vector3(i, 0, 2);
            }
            // The neighbour carries one box, held under Hold between its pick and drop events.
            var n = Make("Neighbor", t.transform, typeof(Animator), typeof(NavMeshAgent), typeof(CharacterIK)).AddComponent<NeighborController_Level13>();
            var box = Make("NeighborBox", t.transform);
            Make("LHand", box.transform);
            Make("RHand", box.transform);
            n.boxes = new[] { box };
            n.DropPos = new[] { t.transform };
            n.finalPos = t.transform;
            n.boxHoldPos = Make("Hold", n.transform).transform;
        }));
        var birds = G("BirdFeeder(Clone)").GetComponent<Level13Manager>();
        Enter("BirdFeeder");
        Pick();
        // Picking the feeder shows the drop glow; 2.1 s later the girl has a NavMesh path.
        Assert.True(birds.dropGlow.activeSelf);
        Engine.Run(2.1f);
        Assert.True(birds.Girl.GetComponent<NavMeshAgent>().hasPath);
        Enter("FeederPlace");
        Pick();
        // Placing the feeder puts the girl at girlPos. One frame is run before the bottle is used.
        Assert.Equal(birds.girlPos.position, birds.Girl.transform.position);
        Engine.Frame();
        Use("WaterBottle");
        Engine.Run(4.6f);
        // The bowl is carried without the PickInHand event. The camera is on the bird 1 s before
        // it is checked to be within 0.15 of the feeder point.
        Carry("WaterBowl", "BowlPlace", false);
        Assert.Same(birds.birdCam, Follows);
        Engine.Run(1f);
        Assert.InRange(Vector3.Distance(birds.BirdFeeder.position, birds.bird.transform.position), 0f, 0.15f);
        Engine.Run(4f);
        Assert.Equal(1, TaskNumber);

        Engine.Run(3.1f);
        var n = G("Neighbor").GetComponent<NeighborController_Level13>();
        var shift = G("NeighborShift(Clone)").GetComponent<Level13_NeighborShift>();
        Assert.True(n.GetComponent<Animator>().GetBool("Pick"));
        // The neighbour's own PickInHand event moves its box into its Hold point; a second event,
        // after the Drop bool, ends with the controller disabled.
        Send(n, "PickInHand");
        Assert.Same(n.boxHoldPos, G("NeighborBox").transform.parent);
        Engine.Run(3.1f);
        Assert.True(n.GetComponent<Animator>().GetBool("Drop"));
        Send(n, "PickInHand");
        Engine.Frame();
        Assert.False(n.enabled);
        for (int i = 0; i < 3; i++)
        {
            // BoxPlace i must be active by the time it is entered, so picking box i has to reveal
            // it.
            Carry("Box" + i, "BoxPlace" + i);
            Engine.Run(1.3f);
            Assert.Equal(shift.drops[i].transform.position, shift.Boxes[i].transform.position);
            Assert.False(shift.drops[i].activeSelf);
        }
        Assert.Equal("Thank you for your help!", Said);
        Engine.Run(2f);
        Ends(true);
    }

    // L14: the ride to the shop, the gift walked to the orphanage, then the gym's four exercises.
    [Fact]
    public void RideToTheShopGiftToTheOrphanageThenTheGymsFourExercises()
    {
        // These names are matched exactly by Use and by the gym's array, spelling included.
        string[] stations = { "Excercise_treadmill", "Excercise_weightLift", "Excercise_Boxing", "Excercise_pushups" };
        Begin(13, Task("Shop", t =>
        {
            Make("ShopMark", t.transform);
            var shop = t.AddComponent<Level14_GoToShop>();
            t.AddComponent<BoxCollider>();
            // isBikeLevel is false for this ride. The Fact gives the bike the player and a hidden
            // HUD itself.
            shop.playerBike = Make("Bike", t.transform, typeof(BicycleLevel)).transform;
            shop.playerBike.GetComponent<BicycleLevel>().isBikeLevel = false;
            shop.playerRespawnPos = Make("ShopDoor", t.transform).transform;
            // The shop door sits at (5, 0, 5), where the player is asserted to be after entering
            // the shop's trigger.
            shop.playerRespawnPos.position = new Vector3(5, 0, 5);
        }), Task("Orphanage", t =>
        {
            Make("OrphanageMark", t.transform);
            Wire(t.AddComponent<Level14_GoToOrphanage>());
            t.AddComponent<BoxCollider>();
        }), Task("Level14_ReachGym", t => Item("GymDoor", t, "Untagged", typeof(EndPointReached_Level8))), Task("Gym", t =>
        {
            Targets<Level14_Gym>(t);
            Make("pasted__group5", t.transform);
            Make("pasted__pasted__barbell", t.transform);
            // The instructor's gym list is the four stations, each made inactive. They are
            // asserted to turn on only after the instructor's dialog.
            Wire(Item("Instructor", t, "UseItem").AddComponent<TriggerDialog>()).gym =
                stations.Select(n => { var s = Item(n, t, "UseItem"); s.SetActive(false); return s; }).ToArray();
        }));
        // The ride (BicycleLevel's) has the player on the bike and the HUD hidden.
        var bike = G("Bike").GetComponent<BicycleLevel>();
        bike.player = Me;
        // The HUD is taken as the menu bar's first child and hidden, so the Fact can assert that
        // reaching the shop shows it again.
        bike.hud = GameObject.FindWithTag("MenuBar").transform.GetChild(0).gameObject;
        bike.hud.SetActive(false);
        Enter("Shop(Clone)");
        Assert.True(bike.hud.activeSelf);
        Assert.Equal(new Vector3(5, 0, 5), Me.transform.position);
        Assert.Same(Me.GetComponent<PlayerController>().CamFollow, Follows);
        // Unity's implicit bool on a null or destroyed object is false, so this asserts that the
        // shop mark is gone.
        Assert.False(G("ShopMark"));
        Assert.Equal(1, TaskNumber);

        Engine.Run(5.2f);
        var orphanage = G("Orphanage(Clone)").GetComponent<Level14_GoToOrphanage>();
        // 5.2 s into the orphanage task the gift is in the player's right hand, with holdBag set.
        Assert.Same(Me.GetComponent<HandPosition>().RightHand, orphanage.gift.transform.parent);
        Assert.True(Me.GetComponent<Animator>().GetBool("holdBag"));
        Enter("Orphanage(Clone)");
        Assert.True(orphanage.girl.GetBool("Clap"));
        Assert.Equal(2, TaskNumber);

        Engine.Run(3.1f);
        Enter("GymDoor");
        // Entering the gym door puts the player on the door's position and moves the mission to
        // task 3.
        Assert.Equal(G("GymDoor").transform.position, Me.transform.position);
        Assert.Equal(3, TaskNumber);

        Engine.Run(3.1f);
        var coach = G("Instructor").GetComponent<TriggerDialog>();
        Use("Instructor");
        Assert.Same(coach.cam, Follows);
        // Right after Use the camera is on the coach while all stations are still off. Dialog
        // follows at 6.1 s, and stations and the player camera at 8 s more.
        Assert.True(coach.gym.All(s => !s.activeSelf));
        Engine.Run(6.1f);
        Assert.Equal("Your today's task will be to complete 4 excercises.", Said);
        Assert.True(Hints.Dialog.transform.GetChild(0).gameObject.activeSelf);
        Engine.Run(8f);
        Assert.True(coach.gym.All(s => s.activeSelf));
        Assert.Same(G("CameraFollow").transform, Follows);
        var anim = Me.GetComponent<Animator>();
        foreach (string station in stations)
        {
            Use(station);
            Assert.False(refs.GamePlayUI.activeSelf);
            // Only the treadmill sets Jogging, and it is cleared once the last station is done.
            if (station == stations[0]) Assert.True(anim.GetBool("Jogging"));
            // Each exercise takes about 15 s, during which the gameplay UI is hidden.
            Engine.Run(15.1f);
            Assert.True(refs.GamePlayUI.activeSelf);
        }
        Assert.False(anim.GetBool("Jogging"));
        Engine.Run(2f);
        // pasted__group5 is found only if active at the end, after the four exercises.
        Assert.True(G("pasted__group5"));
        Ends(true);
    }

    // L15: the lights go out, the board is opened and its puzzle solved, or left to time out.
    static Func<GameObject> Electricity(bool solvable)
    {
        return Task("Electricity", t =>
        {
            var board = Wire(t.AddComponent<Level15_Electricity>());
            // OpenBoard looks the doors up as "RoomDoor" and "ElectricBoard", the values given to
            // Name.
            Make("RoomDoor", t.transform).AddComponent<DoorMesh>().Name = "RoomDoor";
            Make("BoardDoor", t.transform).AddComponent<DoorMesh>().Name = "ElectricBoard";
            board.door = Make("BoardHinge", t.transform).AddComponent<DoorOpener>();
            board.door.targetName = "ElectricBoard";
            // The board door is asserted to end at this Open point, Vector3.up, once the board is
            // used.
            Make("Open", board.door.transform).transform.position = Vector3.up;
            Item("Board", t, "UseItem");
            // The puzzle gets 0.05 s. The solvable Fact clicks straight after OpenBoard with no
            // Engine.Run between; the other Fact runs 5.1 s so the time runs out.
            Wire(board.Puzzle.AddComponent<PipeTaskCompletion>()).TotalTime = 0.05f;
            var pipe = Make("Pipe", board.Puzzle.transform, typeof(Image), typeof(Button)).AddComponent<PipeObject>();
            pipe.isPartOfPath = true;
            // The solvable board is one path pipe with default type and rotation. Otherwise it
            // becomes a curve turned 45 degrees, and the Fact never clicks it.
            if (solvable) return;
            pipe.type = PipeObject.PipeType.curve;
            pipe.transform.localEulerAngles = new Vector3(0, 0, 45);
        });
    }

    Level15_Electricity OpenBoard()
    {
        var board = G("Electricity(Clone)").GetComponent<Level15_Electricity>();
        // The room door starts open and the board door closed; darkness falls 1.5 s in.
        Assert.True(G("RoomDoor").GetComponent<DoorMesh>().isDoorOpen);
        Assert.False(G("ElectricBoard").GetComponent<DoorMesh>().isDoorOpen);
        Engine.Run(1.5f);
        Assert.True(board.darkness.activeSelf);
        Use("Board");
        // Using the board moves the player to board.pos and puts the right-hand IK target on the
        // handle.
        Assert.Equal(board.pos.position, Me.transform.position);
        Assert.Same(board.handle, Me.GetComponent<CharacterIK>().Hand_Target_R);
        Engine.Run(2.1f);
        Assert.Equal(Vector3.up, G("ElectricBoard").transform.position);
        Assert.False(board.darkness.activeSelf);
        Assert.True(board.Puzzle.activeSelf);
        return board;
    }

    [Fact]
    public void TheBoardIsOpenedAndItsPuzzleSolvedBringingTheLightBack()
    {
        Begin(14, Electricity(true));
        OpenBoard();
        var pipe = G("Pipe").GetComponent<PipeObject>();
        // The pipe is clicked until it reports connected, always at least once.
        do pipe.GetComponent<Button>().OnPointerClick(null); while (!pipe.isConnected);
        Engine.Run(4.1f);
        Ends(true);
    }

    [Fact]
    public void ThePuzzleLeftToTimeOutLeavesTheHouseDarkAndLosesTheLevel()
    {
        Begin(14, Electricity(false));
        var board = OpenBoard();
        Engine.Run(5.1f);
        // With time out the darkness is still on, then the level is lost.
        Assert.True(board.darkness.activeSelf);
        Ends(false);
    }

    // L16: the player reaches the car park, slides the cars until the player's car is out, drives home.
    [Fact]
    public void TheCarIsSlidOutOfTheJamAndDrivenHome()
    {
        // UserPrefs is static and shared between Facts, so this value is set before the level is
        // built.
        UserPrefs.restartedCarPuzzle = 0;
        Begin(15, Task("Parking", t =>
        {
            var park = Targets<Level16_Parking>(t);
            Make("DadCar", t.transform);
            Item("ParkingSpot", t, "Untagged", typeof(EndPointReached_Level8));
            park.carControls = Make("player_car", t.transform, typeof(Rigidbody), typeof(BoxCollider)).AddComponent<TSSimpleCar>();
            park.carControls.enabled = false;
            park.reachHome.AddComponent<BoxCollider>();
            park.reachHome.AddComponent<EndPointReached_Level8>();
            park.blockingCars = new[] { Make("BlockingCar", t.transform) };
            // Only PlayerCar is horizontal, so the blocker moves on y only and the player's car on
            // x only.
            foreach (string car in new[] { "Blocker", "PlayerCar" })
                Make(car, park.puzzleDifficult.transform, typeof(Rigidbody2D), typeof(BoxCollider2D)).AddComponent<MoveCarPuzzle_Level16>().isHorizontal = car == "PlayerCar";
            Make("Exit", park.puzzleDifficult.transform, typeof(BoxCollider2D), typeof(CarReachedPuzzle_Level16));
        }));
        // The minimap is made after Begin with its three parts. Once the puzzle is solved its
        // controller's Instance follows the player's car.
        var map = Make("MiniMap", null, typeof(RectTransform));
        foreach (Type part in new[] { typeof(InnerMap), typeof(MarkerGroup), typeof(MapArrow) }) Make(part.Name, map.transform, typeof(RectTransform), part);
        map.AddComponent<MapCanvasController>();
        var park = G("Parking(Clone)").GetComponent<Level16_Parking>();
        // Begin has already removed or hidden DadCar.
        Assert.Null(G("DadCar"));
        Enter("ParkingSpot");
        Assert.False(refs.GamePlayUI.activeSelf);
        Engine.Run(2.1f);
        Assert.True(park.puzzleDifficult.activeSelf);

        MoveCarPuzzle_Level16 blocker = G("Blocker").GetComponent<MoveCarPuzzle_Level16>(), car = G("PlayerCar").GetComponent<MoveCarPuzzle_Level16>();
        Engine.MousePosition(Vector3.zero);
        blocker.ImageMouseDown();
        // The mouse moves from (0, 0) to (10, 50). The vertical blocker keeps only the y change,
        // giving velocity (0, 50).
        Engine.MousePosition(new Vector3(10, 50, 0));
        blocker.ImageMouseDrag();
        Assert.Equal(new Vector2(0, 50), blocker.GetComponent<Rigidbody2D>().velocity);
        blocker.ImageMouseUp();
        // Releasing the blocker makes its body kinematic and shows the horizontal swipe hint,
        // which pressing the player's car hides.
        Assert.True(blocker.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(park.DiffSwipeTutHorizontal.activeSelf);
        car.ImageMouseDown();
        Assert.False(park.DiffSwipeTutHorizontal.activeSelf);
        // The car is pressed at (10, 50) and dragged to (90, 60). As a horizontal car it keeps
        // only x: 90 - 10 = 80, so the velocity is (80, 0).
        Engine.MousePosition(new Vector3(90, 60, 0));
        car.ImageMouseDrag();
        Assert.Equal(new Vector2(80, 0), car.GetComponent<Rigidbody2D>().velocity);
        // Physics: only the player's car counts at the exit.
        G("Exit").SendMessage("OnTriggerEnter2D", blocker.GetComponent<Collider2D>());
        // The blocker reaching the exit leaves isReached false.
        Assert.False(blocker.isReached);
        G("Exit").SendMessage("OnTriggerEnter2D", car.GetComponent<Collider2D>());
        Assert.True(car.isReached && park.difficult.isPlaying);
        // Reaching the exit plays the difficult sound and stops the car.
        Assert.Equal(Vector2.zero, car.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(6.1f);
        Assert.False(park.puzzleDifficult.activeSelf || G("BlockingCar"));
        // After 6.1 s the puzzle and the blocking car are gone, and driving starts with the car's
        // controls, the CarUI and the home trigger.
        Assert.True(park.carControls.enabled && refs.CarUI.activeSelf && park.reachHome.activeSelf);
        Assert.Same(park.carCam, Follows);
        Assert.Same(park.carControls.transform, MapCanvasController.Instance.playerTransform);

        // The home trigger is sent the car's collider, the same way physics would.
        park.reachHome.SendMessage("OnTriggerEnter", park.carControls.GetComponent<Collider>());
        Assert.False(park.carControls.enabled || refs.CarUI.activeSelf);
        Engine.Run(4.1f);
        Ends(true);
    }

    // L18: the bus brings Mom to the licence office, the driving test, the arrival.
    static Func<GameObject> DrivingTest()
    {
        return Task("DrivingTest", t =>
        {
            var test = t.AddComponent<Level18Manager>();
            // The prefab is registered as "CarUI", and the level spawns "CarUI(Clone)" from it.
            // The bus Fact then asserts reverseSelected is active, with startDriveDirection at -1.
            test.showCarUI = true;
            test.startDriveDirection = -1;
            test.camFollow = Make("DriveCam", t.transform).transform;
            test.CarUI_Prefab = Make("CarUI");
            Wire(test.CarUI_Prefab.AddComponent<CarDriveUI>());
            Engine.RegisterResource("CarUI", test.CarUI_Prefab);
        });
    }

    [Fact]
    public void TheBusBringsMomToTheOfficeThenTheDrivingTestEndsTheLevel()
    {
        Begin(17, Task("BusToOffice", t =>
        {
            var ride = t.AddComponent<Level18Manager>();
            Set(ride, "CarUI", null); // a fresh game: no car UI made yet
            ride.isMomInBus = ride.showDialog = ride.enableBusAtStart = ride.hideCarUI = true;
            ride.bus = Make("Bus", t.transform);
            var bus = ride.bus.AddComponent<BusController>();
            bus.speed = 1;
            // A linear curve from 0 to 1. Stop stays at the origin, and the bus is asserted there
            // (z ≈ 0) 1.5 s in, between From at z = -10 and To at z = 20.
            bus.curve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
            bus.tyres = new Transform[0];
            bus.StartPosition = Make("From", t.transform).transform;
            bus.StartPosition.position = new Vector3(0, 0, -10);
            bus.MidPositionPosition = Make("Stop", t.transform).transform;
            bus.EndPosition = Make("To", t.transform).transform;
            bus.EndPosition.position = new Vector3(0, 0, 20);
            ride.bus.SetActive(false);
            // Mom starts as a child of the bus. By 1.5 s she has been moved under the task object
            // to walk to the office at (3, 0, 0).
            ride.NpcMom = Make("Mom", ride.bus.transform, typeof(Animator));
            var walk = ride.NpcMom.AddComponent<MoveAtPath>();
            walk.speed = 2;
            walk.path = new[] { Make("Office", t.transform).transform };
            walk.path[0].position = new Vector3(3, 0, 0);
            ride.lookatCam = Make("LookCam", t.transform).AddComponent<UnityStandardAssets.Cameras.LookatTarget>();
            ride.lookatCam.enabled = false;
            ride.HidePosition = Make("Hide", t.transform).transform;
            // While the bus runs, the player is parked at (0, -50, 0) with PlayerController
            // disabled and the menu bar hidden.
            ride.HidePosition.position = Vector3.down * 50;
        }), DrivingTest(), Task("Arrival", t => t.AddComponent<Level18Manager>().CompleteLevelonStart = true));
        Assert.False(GameObject.FindWithTag("MenuBar"));
        // ShowTaskFailPanel stays true through the bus task and the driving task.
        Assert.True(quest.ShowTaskFailPanel);
        Assert.False(Me.GetComponent<PlayerController>().enabled);
        Assert.Equal(Vector3.down * 50, Me.transform.position);
        var bubble = Hints.Dialog.transform.GetChild(0);
        Vector3 at = bubble.localPosition;
        Engine.Run(1.5f);
        Assert.Equal(0f, G("Bus").transform.position.z, 0.01f);
        Assert.Equal("BusToOffice(Clone)", G("Mom").transform.parent.name);
        Engine.Run(2f);
        Assert.Equal("How can I get driving licence?", Said);
        Engine.Run(2.5f);
        Assert.Equal("You need to prove your driving skills.", Said);
        // The bubble moves away from its start position during the dialog and is back there when
        // the task completes.
        Assert.NotEqual(at, bubble.localPosition);
        Engine.Run(3f);
        Assert.Equal(at, bubble.localPosition);
        Assert.Equal(1, TaskNumber);

        Engine.Run(7.2f);
        Assert.True(G("CarUI(Clone)").GetComponent<CarDriveUI>().reverseSelected.activeSelf);
        Assert.True(quest.ShowTaskFailPanel);
        // The driving course's end calls the manager, as its event in the scene does.
        G("DrivingTest(Clone)").GetComponent<Level18Manager>().TaskComplete();
        // Completing the driving task removes the spawned CarUI and moves the mission to task 2.
        // Arrival completes on start, so 7.1 s later the level is won.
        Assert.False(G("CarUI(Clone)"));
        Assert.Equal(2, TaskNumber);
        Engine.Run(7.1f);
        Ends(true);
    }

    [Fact]
    public void AFailedDrivingTestLosesTheLevel()
    {
        Begin(17, DrivingTest());
        Engine.Run(4.1f);
        Assert.True(G("CarUI(Clone)").activeSelf);
        // A failed test also removes the CarUI, and the level is lost.
        G("DrivingTest(Clone)").GetComponent<Level18Manager>().TaskFail();
        Assert.False(G("CarUI(Clone)"));
        Ends(false);
    }
}
