// Chores: the baby, tidying up, decorating, the clover quiz, groceries, the pipe and the
// piano, each run from its task prefab as the player does it.
using System;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests here drive the player through Touch, Pickup, Carry and Use and find scene objects by name.
/// Play starts a level, while tests that must add scene objects first call Level and Begin
/// separately.
/// </summary>
public class ChoresBTests : LevelTest
{
    /// <summary>A task object with a trigger box and a tag.</summary>
    static GameObject Thing(string name, Transform parent, string tag = "Untagged", params Type[] components)
    {
        // Make builds the object with the listed components, and then a BoxCollider and the tag
        // are added.
        var go = Make(name, parent, components);
        go.AddComponent<BoxCollider>();
        go.tag = tag;
        return go;
    }

    /// <summary>Runs the level until the first task is out; the player's bowl hold point and the
    /// dialog bubble are there as in the scene.</summary>
    void Play(int level, params GameObject[] tasks)
    {
        // Play is Level followed by Begin. A test that must set up objects after the level is
        // made, but before time runs, calls the two itself.
        Level(level, tasks);
        Begin();
    }

    void Begin()
    {
        // 0.2 s of play brings out the first task.
        Engine.Run(0.2f);
    }

    /// <summary>
    /// GameObject.Find only sees active objects, so Find gives null for an object that is inactive
    /// or destroyed.
    /// </summary>
    static GameObject Find(string name) { return GameObject.Find(name); }
    /// <summary>
    /// One returns the first loaded object of type T, or null if there is none.
    /// </summary>
    static T One<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    /// <summary>
    /// Tests read this before and after a step and compare the two, to check that the objective
    /// moved on.
    /// </summary>
    string Objective { get { return SingletonForScripts<ObjectiveManager>.Instance.ObjectiveText.text; } }

    /// <summary>The player walks into o: physics tells both sides.</summary>
    void Touch(GameObject o)
    {
        // The player's message uses the default options, under which Unity reports an error if
        // nothing handles it. Nothing here checks that the collider is enabled.
        Player.SendMessage("OnTriggerEnter", o.GetComponent<Collider>());
        o.SendMessage("OnTriggerEnter", Player.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Walks to o and presses pickup; the pick or drop animation then sends PickInHand
    /// unless the script took the item at once.</summary>
    void Pickup(GameObject o, bool animation = true)
    {
        Touch(o);
        Press("pickup", refs.PickUp);
        // PickInHand is sent to the player's Transform with no time run after the press.
        if (animation) Send(Player.transform, "PickInHand");
    }

    void Carry(GameObject item, GameObject place, bool animation = true)
    {
        // The same animation flag applies to both the pickup and the drop.
        Pickup(item, animation);
        Pickup(place, animation);
    }

    void Use(GameObject o)
    {
        Touch(o);
        Press("use", refs.Use);
    }

    [Fact]
    public void BabyIsFedCarriedToTheCribAndPutToSleep()
    {
        GameObject feed = null, sleep = null, crib = null, baby = null;
        Build(() =>
        {
            feed = Make("FeedBaby");
            crib = Thing("Crib", feed.transform, "dropPlace");
            // The crib's collider and the baby's DropTask start off. The test expects the baby to
            // become a pickup item only after the milk is given.
            crib.GetComponent<BoxCollider>().enabled = false;
            baby = Thing("Baby", feed.transform, "Untagged", typeof(Animator));
            baby.AddComponent<BabyBehavior>().endTask = crib;
            var drop = baby.AddComponent<DropTask>();
            drop.DropPosition = crib.transform;
            drop.enabled = false;
            Thing("MilkBottle", feed.transform, "PickupItem").AddComponent<DropTask>().DropPosition = Thing("BabyChair", feed.transform, "dropPlace").transform;

            sleep = Make("SleepBaby");
            var tv = Make("TV", sleep.transform, typeof(AudioSource)).AddComponent<TvTask>();
            tv.TvImage = Make("Screen", tv.transform);
            Thing("Lamp", sleep.transform, "UseItem").AddComponent<GetKidToSleepTask>().baby = Make("Kid", sleep.transform, typeof(Animator));
        });
        Play(5, feed, sleep);

        // The bottle is carried to the baby chair, and 1.1 s later the pickup button must show and
        // the baby must be tagged PickupItem.
        Carry(Find("MilkBottle"), Find("BabyChair"));
        Engine.Run(1.1f);
        Assert.True(refs.PickUp.activeSelf);
        Assert.Equal("PickupItem", Find("Baby").tag);
        Pickup(Find("Baby"));
        // The drop at the crib runs without PickInHand, and the feeding task then counts as done.
        Pickup(Find("Crib"), false);
        Assert.Equal(1, TaskNumber);

        // 3.1 s brings out the sleep task.
        Engine.Run(3.1f);
        string before = Objective;
        Use(Find("Lamp"));
        // Using the lamp must remove the TV screen and put the kid to sleep. Find gives null here,
        // and Unity's bool conversion of null is false.
        Assert.False(Find("Screen"));
        Assert.True(Find("Kid").GetComponent<Animator>().GetBool("toSleeping"));
        Assert.NotEqual(before, Objective);
    }

    [Fact]
    public void ChipsAndTheBagBookAndBallArePutAway()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("TidyUp");
            var chips = Thing("Table", task.transform, "dropPlace").AddComponent<ChipsPlace>();
            var shelf = Thing("Shelf", task.transform, "dropPlace").AddComponent<BagBookBallDrop>();
            chips.bDrop = shelf;
            shelf.chips = chips;
            // Crisps drop at the table's ChipsPlace, and the bag, book and ball drop at the
            // shelf's BagBookBallDrop; the two places refer to each other.
            foreach (string item in new[] { "Crisps_C", "Crisps_D", "bag", "book", "ball" })
                Thing(item, task.transform, "PickupItem").AddComponent<DropTask>().DropPosition = (item.StartsWith("Crisps") ? chips.transform : shelf.transform);
        });
        Play(5, task);

        Carry(Find("Crisps_C"), Find("Table"));
        Carry(Find("bag"), Find("Shelf"));
        Carry(Find("Crisps_D"), Find("Table"));
        Carry(Find("book"), Find("Shelf"));
        Engine.Run(2.1f);
        // With the ball still out, four placed items are not enough to complete the task.
        Assert.Equal(0, TaskNumber);
        string before = Objective;
        Carry(Find("ball"), Find("Shelf"));
        Engine.Run(2.1f);
        // The fifth item completes the task and moves the objective on.
        Assert.Equal(1, TaskNumber);
        Assert.NotEqual(before, Objective);
    }

    [Fact]
    public void PaperBallsGoInTheBinThenTheLitterIsPicked()
    {
        GameObject bin = null, litter = null;
        Build(() =>
        {
            var back = Make("CountBack", null, typeof(Image));
            // The count panel's image and text start hidden, and the second task is expected to
            // show them.
            back.GetComponent<Image>().enabled = false;
            Make("Count", back.transform, typeof(Text)).GetComponent<Text>().enabled = false;
            bin = Make("ThrowPaper", null, typeof(DustbinTask));
            var can = Thing("Dustbin", bin.transform, "dropPlace");
            // Six papers each drop at the dustbin.
            for (int i = 0; i < 6; i++) Thing("paper" + i, bin.transform, "PickupItem").AddComponent<DropTask>().DropPosition = can.transform;

            litter = Make("CollectLitter", null, typeof(CollectGarbageTask), typeof(LevelTargets));
            litter.AddComponent<Level5_CleanPark>().initPos = litter.transform;
            var cleaner = Make("Cleaner", litter.transform, typeof(NavMeshAgent), typeof(Animator)).AddComponent<CleanerMan_Level5>();
            cleaner.finalPos = litter.transform;
            // The litter sits one unit right of the CollectLitter root, which is also the
            // cleaner's final position and the park script's initial position.
            Thing("Litter", litter.transform).AddComponent<GarbageTriggerScript>().transform.localPosition = Vector3.right;
        });
        Play(12, bin, litter);
        var im = Player.GetComponent<InteractionManager>();
        // The trash bag, the stick and its Tip child are fitted to the player after the level
        // starts.
        im.TrashBag = Make("TrashBag", Player.transform);
        im.TrashStick = Make("TrashStick", Player.transform);
        Make("Tip", im.TrashStick.transform);

        for (int i = 0; i < 6; i++) Carry(Find("paper" + i), Find("Dustbin"));
        Engine.Run(3.1f);
        // After the six papers and 3.1 s, the first task is done and the litter objective shows.
        Assert.Equal(1, TaskNumber);
        Assert.Equal("Collect all the Litter/rubbish elements in the park area.", Objective);

        Engine.Run(3.1f);
        // 3.1 s later the count text and its background must both be enabled.
        Assert.True(Find("Count").GetComponent<Text>().enabled && Find("CountBack").GetComponent<Image>().enabled);
        Touch(Find("Litter"));
        // OnStick and ThrowTrash are sent to the player by hand. 2.5 s later the litter must be
        // gone and level 12 must have three stars.
        Send(Player.transform, "OnStick");
        Send(Player.transform, "ThrowTrash");
        Engine.Run(2.5f);
        Assert.Null(Find("Litter"));
        Assert.Equal(3, UserPrefs.LevelsStars[12]);
    }

    [Fact]
    public void TwoPlantsDecorateTheHome()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("Plants", null, typeof(DropPlantTask));
            // Each plant drops at its own vase, which is named after the plant with " Vase" added.
            foreach (string plant in new[] { "Tulip Plant", "Daffodil Plant" })
                Thing(plant, task.transform, "PickupItem").AddComponent<DropTask>().DropPosition = Thing(plant + " Vase", task.transform, "dropPlace").transform;
        });
        Play(4, task);

        Carry(Find("Tulip Plant"), Find("Tulip Plant Vase"));
        Carry(Find("Daffodil Plant"), Find("Daffodil Plant Vase"));
        Engine.Run(3.1f);
        Assert.Equal(1, TaskNumber);
    }

    [Fact]
    public void PartyRoomIsDecoratedItemByItemAndTheGiftEndsIt()
    {
        GameObject party = null;
        Build(() =>
        {
            party = Make("Party", null, typeof(GoToDecorateRoom1));
            var room = party.AddComponent<DecorateRoom>();
            var place = Thing("CakePlace", party.transform, "dropPlace");
            var gift = Thing("GiftPosition", party.transform, "dropPlace");
            // The five toys in order are the cake, the cake place, the candle pack, the buy
            // position and the gift. All their colliders start off, and the test expects the
            // cake's collider to be on once play starts.
            room.toys = new[] { Thing("Cake", party.transform, "PickupItem"), place, Thing("CandlePack", party.transform, "UseItem"),
                Thing("BuyPosition", party.transform, "UseItem"), Thing("Gift", party.transform, "PickupItem") };
            foreach (GameObject toy in room.toys) toy.GetComponent<BoxCollider>().enabled = false;
            room.toys[0].AddComponent<DropTask>().DropPosition = place.transform;
            room.toys[4].AddComponent<DropTask>().DropPosition = gift.transform;
            room.cakeCandles = new[] { Make("Candle", place.transform) };
            room.cakeCandles[0].SetActive(false);
        });
        // A second, empty task follows the party.
        Play(5, party, Make("Next"));
        Assert.True(Find("Cake").GetComponent<BoxCollider>().enabled);

        // The cake goes to its place with no PickInHand event.
        Carry(Find("Cake"), Find("CakePlace"), false);
        string before = Objective;
        Use(Find("CandlePack"));
        Assert.True(Find("Candle").activeSelf);
        // Lighting the candles must show the candle and move the objective on.
        Assert.NotEqual(before, Objective);
        Use(Find("BuyPosition"));
        Assert.Equal("Hello sir, I want to buy a gift.", SingletonForScripts<TutorialManager>.Instance.Dialog_Text.text);
        // Buying the gift keeps the player busy, and after 8.1 s the player is free again.
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Engine.Run(8.1f);
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Carry(Find("Gift"), Find("GiftPosition"), false);
        // Placing the gift completes the task, and 3.1 s later the camera position object must be
        // shown.
        Assert.Equal(1, TaskNumber);
        Engine.Run(3.1f);
        Assert.True(refs.CamPosition.activeSelf);
    }

    /// <summary>The decorating window's task: the window, its clock and fifteen decorations, each
    /// with its place 100 px to the right.</summary>
    void DecorateWindow()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("DecorateRoom");
            var main = Make("MainWindow", task.transform, typeof(Canvas), typeof(CanvasGroup));
            // The main window starts hidden and is handed to Level_Start.
            main.SetActive(false);
            Wire(task.AddComponent<Level_Start>()).MainWindow = main;
            Wire(main.AddComponent<DecorateRoomMain>());
            var room1 = Make("Room1", main.transform, typeof(Canvas), typeof(CanvasGroup)).AddComponent<DecorateRoom1>();
            room1.Timer = Make("Clock", room1.transform, typeof(Text));
            for (int i = 0; i < 15; i++)
            {
                var item = Make("Decoration" + i, room1.transform).AddComponent<TouchDragListener>();
                item.target = Make("Place" + i, room1.transform).transform;
                // Every decoration's target sits at world x = 100.
                item.target.position = new Vector3(100, 0, 0);
            }
        });
        Play(1, task);
        var bar = GameObject.FindWithTag("MenuBar").transform;
        // Two children are added to the menu bar after the level starts, and the tests read the
        // bar's children 0 and 1.
        Make("Top", bar);
        Make("Buttons", bar, typeof(CanvasGroup));
    }

    [Fact]
    public void DecorateWindowOpensHidesTheMenuAndTimesOut()
    {
        DecorateWindow();
        Engine.Run(3f);
        var bar = GameObject.FindWithTag("MenuBar").transform;
        Assert.False(bar.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, bar.GetChild(1).GetComponent<CanvasGroup>().alpha);
        Assert.False(refs.populationManager.activeSelf);
        var clock = Find("Clock").GetComponent<Text>();
        // After 3 s the top bar is hidden, the buttons are faded to alpha 0 and the population
        // manager is hidden, while the clock reads two minutes.
        Assert.Equal("02:00", clock.text);
        Engine.Run(62f);
        // Taking 62 s off two minutes leaves 58, so the clock reads about "00:58" and starts with
        // "00:5".
        Assert.StartsWith("00:5", clock.text);
        Engine.Run(64f);
        // 64 s more runs past the two minutes, and the fail panel shows.
        Assert.True(Game.levelFailPanel.activeSelf);
    }

    [Fact]
    public void DecorateWindowIsWonWhenFifteenDecorationsArePlaced()
    {
        DecorateWindow();
        Engine.Run(3f);
        var items = UnityEngine.Object.FindObjectsOfType<TouchDragListener>();
        // A drag of 20 leaves the decoration unplaced, after which every decoration is dragged by
        // 90.
        Drag(items[0], 20);
        Assert.False(items[0].placed);
        foreach (var item in items) Drag(item, 90);
        // 130 s is past the two-minute clock, so the test also checks that the win holds, with no
        // fail panel and no exception.
        Engine.Run(130f);
        Assert.False(Find("Room1").GetComponent<Canvas>().enabled);
        Assert.True(Game.levelCompletePanel.activeSelf);
        Assert.False(Game.levelFailPanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CloversAreFoundThenTheQuizIsPassed()
    {
        GameObject clovers = null, quiz = null;
        Build(() =>
        {
            clovers = Make("Clovers");
            var room = Wire(clovers.AddComponent<CleanRoom>());
            room.toys = new[] { Thing("Clover1", clovers.transform, "UseItem"), Thing("Clover1 (1)", clovers.transform, "UseItem") };
            room.WindowsForCloverCollection = new GameObject[2];
            for (int w = 0; w < 2; w++)
            {
                var window = room.WindowsForCloverCollection[w] = Make("Window" + w, clovers.transform);
                // A window scaled to (0,0,1) is flat, and a clover must open it to full scale.
                window.transform.localScale = Vector3.forward;
                for (int b = 0; b < 3; b++) Make("Flower" + b, window.transform, typeof(Image), typeof(Button));
                // Each window has three flower buttons and hidden Right and Wrong marks.
                Make("Right", window.transform).SetActive(false);
                Make("Wrong", window.transform).SetActive(false);
            }
            quiz = Quiz();
        });
        Level(1, clovers, quiz);
        // The first player is named DAD, and the objective, HUD and fade get the added components
        // before Begin lets time run.
        refs.players[0].name = "DAD";
        refs.Objective.AddComponent<CanvasGroup>();
        refs.HUD.AddComponent<CanvasGroup>();
        var fade = refs.Fade.AddComponent<StartFade>();
        fade.img = refs.Fade.AddComponent<Image>();
        fade.fadeSpeed = 1;
        Begin();

        var windows = One<CleanRoom>().WindowsForCloverCollection;
        Use(Find("Clover1"));
        Engine.Run(1.6f);
        // 1.6 s after the clover is used, its window is at full scale and the player's controller
        // is off.
        Assert.Equal(Vector3.one, windows[0].transform.localScale);
        Assert.False(Player.GetComponent<PlayerController>().enabled);
        // A wrong answer shows the Wrong mark, and 1.6 s later a right answer shows Right.
        One<CleanRoom>().CheckCorrectFlower("No");
        Assert.True(windows[0].transform.Find("Wrong").gameObject.activeSelf);
        Engine.Run(1.6f);
        One<CleanRoom>().CheckCorrectFlower("Yes");
        Assert.True(windows[0].transform.Find("Right").gameObject.activeSelf);
        Engine.Run(2.6f);
        // 2.6 s after the right answer the window is back to (0,0,1) and the player's controller
        // is on again.
        Assert.Equal(Vector3.forward, windows[0].transform.localScale);
        Assert.True(Player.GetComponent<PlayerController>().enabled);
        Use(Find("Clover1 (1)"));
        One<CleanRoom>().CheckCorrectFlower("Yes");
        Engine.Run(3.1f);
        Assert.Equal(1, TaskNumber);
        // Answering both clovers completes the task and leaves the UserPrefs counter at 0.
        Assert.Equal(0, UserPrefs.CounterForCloversWindows);

        Engine.Run(6.1f);
        var math = One<MathQuiz>();
        // 6.1 s later the quiz is fully shown.
        Assert.Equal(1, math.GetComponent<CanvasGroup>().alpha);
        foreach (string answer in new[] { "1", "10", "5", "8" })
        {
            // The answers are given 2 s apart. The test expects three of the four to be right,
            // giving 3/4 and, 2.1 s later, three stars.
            math.OnAnswerClick(answer);
            Engine.Run(2f);
        }
        Assert.Equal("Correct Answers: 3/4", math.answerGivenText.text);
        Engine.Run(2.1f);
        Assert.Equal(3, UserPrefs.LevelsStars[1]);
    }

    /// <summary>The quiz task: four question panels on the quiz canvas.</summary>
    static GameObject Quiz()
    {
        var quiz = Make("Quiz");
        var math = Wire(Make("MathQuiz", quiz.transform, typeof(CanvasGroup)).AddComponent<MathQuiz>());
        math.quizes = new GameObject[4];
        // Four hidden question panels, Q0 to Q3, are held in quizes.
        for (int q = 0; q < 4; q++) (math.quizes[q] = Make("Q" + q, math.transform)).SetActive(false);
        return quiz;
    }

    [Fact]
    public void QuizWithTooFewRightAnswersFailsTheLevel()
    {
        GameObject quiz = null;
        Build(() => quiz = Quiz());
        Play(1, quiz);
        Engine.Run(3f);
        foreach (string answer in new[] { "2", "9", "5", "1" })
        {
            One<MathQuiz>().OnAnswerClick(answer);
            Engine.Run(2f);
        }
        // With two right answers out of four, the level fails 6.1 s later with zero stars.
        Assert.Equal("Correct Answers: 2/4", One<MathQuiz>().answerGivenText.text);
        Engine.Run(6.1f);
        Assert.True(Game.levelFailPanel.activeSelf);
        Assert.Equal(0, UserPrefs.LevelsStars[1]);
    }

    [Fact]
    public void GroceriesAreAskedForBoughtAndPaidFor()
    {
        GameObject ask = null, shop = null;
        Build(() =>
        {
            ask = Make("AskFamily");
            var family = ask.AddComponent<AskForGroceryTask>();
            // HitDist is 1, and the man, boy and girl stand 5 units from the origin, behind, right
            // and left.
            family.HitDist = 1;
            (family.Man = Make("Man", ask.transform)).transform.position = 5 * Vector3.back;
            (family.boy = Make("Boy", ask.transform)).transform.position = 5 * Vector3.right;
            (family.girl = Make("Girl", ask.transform)).transform.position = 5 * Vector3.left;

            shop = Make("Shop");
            Thing("ShopEntry", shop.transform).AddComponent<PlayerReachedShop>();
            var door = Thing("Doorway", shop.transform).AddComponent<DoorwayScript>();
            var counter = Thing("Counter", shop.transform).AddComponent<GroceryCounter>();
            counter.doorway = door.gameObject;
            counter.GetComponent<BoxCollider>().enabled = false;
            var basket = Thing("shopping_basket", shop.transform, "PickupItem").AddComponent<ShoppingBasket>();
            basket.counter = counter.gameObject;
            basket.Items = Make("Items", basket.transform);
            basket.Items.SetActive(false);
            // The items are Good0 to Good8 and Bad9; all ten are picked up below.
            for (int k = 0; k < 10; k++) Thing(k < 9 ? "Good" + k : "Bad" + k, shop.transform, "PickupItem");
        });
        Play(5, ask, shop);
        foreach (string person in new[] { "Man", "Boy", "Girl" })
        {
            // The player is put exactly on each person for 0.1 s, at distance 0, which is within
            // HitDist 1.
            Player.transform.position = Find(person).transform.position;
            Engine.Run(0.1f);
        }
        Engine.Run(2.1f);
        // Reaching all three people and waiting 2.1 s completes the asking task.
        Assert.Equal(1, TaskNumber);

        Engine.Run(3.1f);
        string before = Objective;
        Touch(Find("ShopEntry"));
        Assert.NotEqual(before, Objective);
        Touch(Find("Doorway"));
        Pickup(Find("shopping_basket"));
        Assert.True(Find("Items").activeSelf);
        // All ten items are picked up with no PickInHand, after which the counter's collider must
        // be on.
        for (int k = 0; k < 10; k++) Pickup(Find(k < 9 ? "Good" + k : "Bad" + k), false);
        Assert.True(Find("Counter").GetComponent<BoxCollider>().enabled);
        Engine.Run(30f);
        Touch(Find("Doorway"));
        Touch(Find("Doorway"));
        // After 30 s, touching the doorway twice without touching the counter gives this reminder.
        Assert.StartsWith("You have either not bought all items or forgot to pay", SingletonForScripts<TutorialManager>.Instance.Dialog_Text.text);
        Touch(Find("Counter"));
        // The counter is touched and then the doorway, and 2.1 s later the second task is done.
        Touch(Find("Doorway"));
        Engine.Run(2.1f);
        Assert.Equal(2, TaskNumber);
    }

    [Fact]
    public void TvIsSwitchedOffAndDadFollowsMomOut()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("GoShopping");
            var tv = Make("TV", task.transform, typeof(AudioSource)).AddComponent<TvTask>();
            tv.TvImage = Make("Screen", tv.transform);
            // The screen starts hidden, and the test expects it to be shown once play starts.
            tv.TvImage.SetActive(false);
            var dad = Make("Dad", task.transform, typeof(Animator), typeof(NavMeshAgent), typeof(NPCFollow));
            // Dad's agent starts off, and the MomBehaviorShoppingTask on the same object refers to
            // Dad as david.
            dad.GetComponent<NavMeshAgent>().enabled = false;
            dad.AddComponent<MomBehaviorShoppingTask>().david = dad;
            var shopping = Thing("ShoppingList", task.transform, "UseItem").AddComponent<ShoppingTask>();
            shopping.Dad = dad;
            shopping.tvSwitch = Thing("TvSwitch", task.transform, "UseItem", typeof(TvSwitch));
            shopping.tvSwitch.GetComponent<BoxCollider>().enabled = false;
            shopping.pos1 = Thing("Pos1", task.transform);
            shopping.pos2 = Thing("Pos2", task.transform);
            shopping.pos1.transform.position = Vector3.right;
            shopping.pos2.transform.position = Vector3.left;
            // Pos1 at x = 1 and Pos2 at x = -1 both start hidden.
            shopping.pos1.SetActive(false);
            shopping.pos2.SetActive(false);
            Thing("EndTask", task.transform);
        });
        Play(5, task);
        Make("GirlFollowPoint", Player.transform);
        GameObject dad = Find("Dad");
        Assert.True(Find("Screen").activeSelf);

        string before = Objective;
        Use(Find("ShoppingList"));
        Assert.NotEqual(before, Objective);
        Engine.Run(1f);
        // One second after the list is used, Dad is exactly at Pos1.
        Assert.Equal(Vector3.right, dad.transform.position);
        // Dad's arrival at Pos1 is sent by hand as a trigger.
        dad.SendMessage("OnTriggerEnter", Find("Pos1").GetComponent<Collider>());
        before = Objective;
        Use(Find("TvSwitch"));
        Assert.NotEqual(before, Objective);
        Engine.Run(4f);
        Assert.Null(Find("Screen"));
        // 4 s after the TV switch is used, the screen is gone and Dad is at Pos2.
        Assert.Equal(Vector3.left, dad.transform.position);
        dad.SendMessage("OnTriggerEnter", Find("Pos2").GetComponent<Collider>());
        Engine.Run(5.1f);
        // 5.1 s after Dad's trigger at Pos2 his follower has started walking, and reaching EndTask
        // completes the task.
        Assert.True(dad.GetComponent<NPCFollow>().startWalking);
        dad.SendMessage("OnTriggerEnter", Find("EndTask").GetComponent<Collider>());
        Assert.Equal(1, TaskNumber);
    }

    [Fact]
    public void LeakIsStoppedWithTheRightToolAndThePipePuzzleIsSolved()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("FixPipe");
            var leak = Thing("LeakPipe", task.transform, "dropPlace", typeof(BoxCollider));
            var fix = leak.AddComponent<FixPipe>();
            fix.leakage = Make("Leak", leak.transform);
            fix.hole = Make("Hole", leak.transform);
            fix.glows = new[] { Make("ToolGlow", leak.transform), Make("PipeGlow", leak.transform) };
            // Of the two glows, only the pipe glow starts hidden.
            fix.glows[1].SetActive(false);
            fix.MiniGame = Make("PipeGame", task.transform);
            Wire(fix.MiniGame.AddComponent<PipeTaskCompletion>());
            var p = Make("Pipe", fix.MiniGame.transform, typeof(Image), typeof(Button)).AddComponent<PipeObject>();
            p.isPartOfPath = true;
            p.type = PipeObject.PipeType.curve;
            p.transform.localEulerAngles = new Vector3(0, 0, -1); // solved just short of 0/360
            fix.MiniGame.SetActive(false);
            // All three items drop at the leak, and the test checks a different outcome for each.
            foreach (string item in new[] { "WrongTool", "CorrectTool", "CorrectPipe" })
                Thing(item, task.transform, "PickupItem").AddComponent<DropTask>().DropPosition = leak.transform;
        });
        Play(5, task);

        Pickup(Find("WrongTool"));
        Pickup(Find("LeakPipe"), false);
        // Bringing the wrong tool gives this message.
        Assert.Equal("Wrong tool...  Bring the right one.. ", SingletonForScripts<TutorialManager>.Instance.Dialog_Text.text);
        Pickup(Find("CorrectTool"));
        Pickup(Find("LeakPipe"), false);
        // Bringing the right tool removes the leak.
        Assert.Null(Find("Leak"));
        Pickup(Find("CorrectPipe"));
        // Taking the right pipe lights its glow, and dropping it at the leak opens the pipe game.
        Assert.True(Find("PipeGlow").activeSelf);
        Pickup(Find("LeakPipe"), false);
        Assert.True(Find("PipeGame").activeSelf);
        // One frame runs before the pipe is found and clicked.
        Engine.Frame();
        var pipe = Find("Pipe").GetComponent<PipeObject>();
        // The pipe is clicked up to four times, stopping once isConnected is true, so the test
        // does not depend on how many turns the start angle needs.
        for (int i = 0; i < 4 && !pipe.isConnected; i++) pipe.GetComponent<Button>().OnPointerClick(null);
        Engine.Run(4.1f);
        // 4.1 s after the pipe connects, the hole is gone and the task is done.
        Assert.Null(Find("Hole"));
        Assert.Equal(1, TaskNumber);
    }

    [Fact]
    public void PianoOpensAfterGrandpaAndTheTuneIsPlayed()
    {
        GameObject task = null, free = null;
        Build(() =>
        {
            task = Make("PianoLesson");
            var piano = Thing("Piano", task.transform, "UseItem", typeof(AudioSource), typeof(PlaySequence));
            Wire(piano.AddComponent<PianoTask>());
            Thing("Grandpa", task.transform).AddComponent<AngryYoungMan>().piano = piano.GetComponent<PlaySequence>();
            free = Make("FreePlay");
            Wire(Thing("Piano", free.transform, "UseItem", typeof(AudioSource)).AddComponent<PlayPiano>());
        });
        Level(5, task, free);
        // The piano UI is made after the level and handed to MenuItemInteraction, with eight clips
        // and a text tagged KeyToPlay, and it is hidden before Begin.
        var ui = One<MenuItemInteraction>().PianoUi = Make("PianoUi");
        var keys = Wire(ui.AddComponent<PianoManager>());
        keys.PianoNodes = new AudioClip[8];
        var display = Make("Key", ui.transform, typeof(Text)).GetComponent<Text>();
        display.tag = "KeyToPlay";
        ui.SetActive(false);
        Begin();

        Touch(Find("Piano"));
        // Until Grandpa has been met, the piano offers no use button.
        Assert.False(refs.Use.activeSelf);
        string before = Objective;
        Touch(Find("Grandpa"));
        Assert.NotEqual(before, Objective);
        Use(Find("Piano"));
        // Using the piano opens the UI and makes the player busy.
        Assert.True(ui.activeSelf && Player.GetComponent<PlayerController>().isBusy);
        var names = new[] { "C", "D", "E", "F", "G", "A", "B" };
        keys.PlayPiano(6);
        keys.BackButton();
        // A key press and then Back during the lesson leave the UI open.
        Assert.True(ui.activeSelf);
        // The shown key name becomes a 1-based index: "E" is index 2 in names, so PlayPiano(3) is
        // called. Three rounds of this must end with "Correct".
        for (int k = 0; k < 3; k++) keys.PlayPiano(Array.IndexOf(names, display.text) + 1);
        Assert.Equal("Correct", display.text);
        Engine.Run(2.1f);
        // 2.1 s later the UI closes and the lesson counts as a completed task.
        Assert.False(ui.activeSelf);
        Assert.Equal(1, TaskNumber);

        Engine.Run(3.1f);
        Use(Find("Piano"));
        Assert.True(ui.activeSelf);
        keys.BackButton();
        // In free play, Back must close the UI and free the player.
        Assert.False(ui.activeSelf || Player.GetComponent<PlayerController>().isBusy);
    }
}
