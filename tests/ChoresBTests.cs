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
}
