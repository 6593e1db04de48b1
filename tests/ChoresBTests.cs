// Chores H9-H15: the baby, tidying up, decorating, the clover quiz, groceries, the pipe and the
// piano, each run from its task prefab as the player does it.
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChoresBTests : LevelTest
{
    /// <summary>A task object with a trigger box and a tag.</summary>
    static GameObject Thing(string name, Transform parent, string tag = "Untagged", params Type[] components)
    {
        var go = Make(name, parent, components);
        go.AddComponent<BoxCollider>();
        go.tag = tag;
        return go;
    }

    /// <summary>Runs the level until the first task is out; the player's bowl hold point and the
    /// dialog bubble are there as in the scene.</summary>
    void Play(int level, params GameObject[] tasks)
    {
        Level(level, tasks);
        Begin();
    }

    void Begin()
    {
        Make("Bubble", SingletonForScripts<TutorialManager>.Instance.Dialog.transform);
        Engine.Run(0.2f);
        Player.GetComponent<HandPosition>().PositionforBowl = Make("BowlPoint", Player.transform).transform;
    }

    static GameObject Find(string name) { return GameObject.Find(name); }
    string Objective { get { return SingletonForScripts<ObjectiveManager>.Instance.ObjectiveText.text; } }

    /// <summary>The player walks into o: physics tells both sides.</summary>
    void Touch(GameObject o)
    {
        Player.SendMessage("OnTriggerEnter", o.GetComponent<Collider>());
        o.SendMessage("OnTriggerEnter", Player.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Walks to o and presses pickup; the pick or drop animation then sends PickInHand
    /// unless the script took the item at once.</summary>
    void Pickup(GameObject o, bool animation = true)
    {
        Touch(o);
        Press("pickup", refs.PickUp);
        if (animation) Send(Player.transform, "PickInHand");
    }

    void Carry(GameObject item, GameObject place, bool animation = true)
    {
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

        Carry(Find("MilkBottle"), Find("BabyChair"));
        Engine.Run(1.1f);
        Assert.True(refs.PickUp.activeSelf);
        Assert.Equal("PickupItem", Find("Baby").tag);
        Pickup(Find("Baby"));
        Pickup(Find("Crib"), false);
        Assert.Equal(1, TaskNumber);

        Engine.Run(3.1f);
        string before = Objective;
        Use(Find("Lamp"));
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
            foreach (string item in new[] { "Crisps_C", "Crisps_D", "bag", "book", "ball" })
                Thing(item, task.transform, "PickupItem").AddComponent<DropTask>().DropPosition = (item.StartsWith("Crisps") ? chips.transform : shelf.transform);
        });
        Play(5, task);

        Carry(Find("Crisps_C"), Find("Table"));
        Carry(Find("bag"), Find("Shelf"));
        Carry(Find("Crisps_D"), Find("Table"));
        Carry(Find("book"), Find("Shelf"));
        Engine.Run(2.1f);
        Assert.Equal(0, TaskNumber);
        string before = Objective;
        Carry(Find("ball"), Find("Shelf"));
        Engine.Run(2.1f);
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
            back.GetComponent<Image>().enabled = false;
            Make("Count", back.transform, typeof(Text)).GetComponent<Text>().enabled = false;
            bin = Make("ThrowPaper", null, typeof(DustbinTask));
            var can = Thing("Dustbin", bin.transform, "dropPlace");
            for (int i = 0; i < 6; i++) Thing("paper" + i, bin.transform, "PickupItem").AddComponent<DropTask>().DropPosition = can.transform;

            litter = Make("CollectLitter", null, typeof(CollectGarbageTask), typeof(LevelTargets));
            litter.AddComponent<Level5_CleanPark>().initPos = litter.transform;
            var cleaner = Make("Cleaner", litter.transform, typeof(UnityEngine.AI.NavMeshAgent), typeof(Animator)).AddComponent<CleanerMan_Level5>();
            cleaner.finalPos = litter.transform;
            Thing("Litter", litter.transform).AddComponent<GarbageTriggerScript>().transform.localPosition = Vector3.right;
        });
        Play(12, bin, litter);
        var im = Player.GetComponent<InteractionManager>();
        im.TrashBag = Make("TrashBag", Player.transform);
        im.TrashStick = Make("TrashStick", Player.transform);
        Make("Tip", im.TrashStick.transform);

        for (int i = 0; i < 6; i++) Carry(Find("paper" + i), Find("Dustbin"));
        Engine.Run(3.1f);
        Assert.Equal(1, TaskNumber);
        Assert.Equal("Collect all the Litter/rubbish elements in the park area.", Objective);

        Engine.Run(3.1f);
        Assert.True(Find("Count").GetComponent<Text>().enabled && Find("CountBack").GetComponent<Image>().enabled);
        Touch(Find("Litter"));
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
            room.toys = new[] { Thing("Cake", party.transform, "PickupItem"), place, Thing("CandlePack", party.transform, "UseItem"),
                Thing("BuyPosition", party.transform, "UseItem"), Thing("Gift", party.transform, "PickupItem") };
            foreach (GameObject toy in room.toys) toy.GetComponent<BoxCollider>().enabled = false;
            room.toys[0].AddComponent<DropTask>().DropPosition = place.transform;
            room.toys[4].AddComponent<DropTask>().DropPosition = gift.transform;
            room.cakeCandles = new[] { Make("Candle", place.transform) };
            room.cakeCandles[0].SetActive(false);
        });
        Play(5, party, Make("Next"));
        Assert.True(Find("Cake").GetComponent<BoxCollider>().enabled);

        Carry(Find("Cake"), Find("CakePlace"), false);
        string before = Objective;
        Use(Find("CandlePack"));
        Assert.True(Find("Candle").activeSelf);
        Assert.NotEqual(before, Objective);
        Use(Find("BuyPosition"));
        Assert.Equal("Hello sir, I want to buy a gift.", SingletonForScripts<TutorialManager>.Instance.Dialog_Text.text);
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Engine.Run(8.1f);
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Carry(Find("Gift"), Find("GiftPosition"), false);
        Assert.Equal(1, TaskNumber);
        Engine.Run(3.1f);
        Assert.True(refs.CamPosition.activeSelf);
    }

    [Fact]
    public void DecorateWindowOpensHidesTheMenuAndTimesOut()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("DecorateRoom");
            var main = Make("MainWindow", task.transform, typeof(Canvas), typeof(CanvasGroup));
            main.SetActive(false);
            Wire(task.AddComponent<Level_Start>()).MainWindow = main;
            Wire(main.AddComponent<DecorateRoomMain>());
            var room1 = Make("Room1", main.transform, typeof(Canvas), typeof(CanvasGroup)).AddComponent<DecorateRoom1>();
            room1.Timer = Make("Clock", room1.transform, typeof(Text));
        });
        Play(1, task);
        var bar = GameObject.FindWithTag("MenuBar").transform;
        Make("Top", bar);
        Make("Buttons", bar, typeof(CanvasGroup));

        Engine.Run(3f);
        Assert.False(bar.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, bar.GetChild(1).GetComponent<CanvasGroup>().alpha);
        Assert.False(refs.populationManager.activeSelf);
        var clock = Find("Clock").GetComponent<Text>();
        Assert.Equal("02:00", clock.text);
        Engine.Run(62f);
        Assert.StartsWith("00:5", clock.text);
        Engine.Run(64f);
        Assert.True(Game.levelFailPanel.activeSelf);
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
                window.transform.localScale = Vector3.forward;
                for (int b = 0; b < 3; b++) Make("Flower" + b, window.transform, typeof(Image), typeof(Button));
                Make("Right", window.transform).SetActive(false);
                Make("Wrong", window.transform).SetActive(false);
            }
            quiz = Make("Quiz");
            var math = Wire(Make("MathQuiz", quiz.transform, typeof(CanvasGroup)).AddComponent<MathQuiz>());
            math.quizes = new[] { Make("Q1", math.transform), Make("Q2", math.transform), Make("Q3", math.transform), Make("Q4", math.transform) };
            foreach (GameObject q in math.quizes) q.SetActive(false);
        });
        Level(1, clovers, quiz);
        refs.players[0].name = "DAD";
        refs.Objective.AddComponent<CanvasGroup>();
        refs.HUD.AddComponent<CanvasGroup>();
        refs.Fade.AddComponent<Image>();
        refs.Fade.AddComponent<StartFade>().fadeSpeed = 1;
        Begin();

        var windows = UnityEngine.Object.FindObjectOfType<CleanRoom>().WindowsForCloverCollection;
        Use(Find("Clover1"));
        Engine.Run(1.6f);
        Assert.Equal(Vector3.one, windows[0].transform.localScale);
        Assert.False(Player.GetComponent<PlayerController>().enabled);
        UnityEngine.Object.FindObjectOfType<CleanRoom>().CheckCorrectFlower("No");
        Assert.True(windows[0].transform.Find("Wrong").gameObject.activeSelf);
        Engine.Run(1.6f);
        UnityEngine.Object.FindObjectOfType<CleanRoom>().CheckCorrectFlower("Yes");
        Assert.True(windows[0].transform.Find("Right").gameObject.activeSelf);
        Engine.Run(2.6f);
        Assert.Equal(Vector3.forward, windows[0].transform.localScale);
        Assert.True(Player.GetComponent<PlayerController>().enabled);
        Use(Find("Clover1 (1)"));
        UnityEngine.Object.FindObjectOfType<CleanRoom>().CheckCorrectFlower("Yes");
        Engine.Run(3.1f);
        Assert.Equal(1, TaskNumber);
        Assert.Equal(0, UserPrefs.CounterForCloversWindows);

        Engine.Run(6.1f);
        var math = UnityEngine.Object.FindObjectOfType<MathQuiz>();
        Assert.Equal(1, math.GetComponent<CanvasGroup>().alpha);
        foreach (string answer in new[] { "1", "10", "5", "8" })
        {
            math.OnAnswerClick(answer);
            Engine.Run(2f);
        }
        Assert.Equal("Correct Answers: 3/4", math.answerGivenText.text);
        Engine.Run(2.1f);
        Assert.Equal(3, UserPrefs.LevelsStars[1]);
    }
}
