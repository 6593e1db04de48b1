// Chores: laundry, TV, painting, posters, kitchen mixes, the neighbour's toolbox and the
// scavenger hunt, each run from the player's acts inside a level.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class ChoresCTests : LevelTest
{
    /// <summary>The level running the task prefabs, with the player's hand slots, the dialog's
    /// bubble, the shown gameplay UI and the mini-map's canvas group as the scene holds them.</summary>
    void Begin(int level, params Func<GameObject>[] tasks)
    {
        // Each task factory is invoked exactly once here, so every prefab is made and filled while
        // the level is being built.
        Build(() => Level(level, tasks.Select(f => f()).ToArray()));
        refs.GamePlayUI.SetActive(true);
        // Gives the mini-map UI a CanvasGroup component alongside its other components.
        refs.MiniMapUI.AddComponent<CanvasGroup>();
        Engine.Run(0.2f);
        var hand = Player.GetComponent<HandPosition>();
        Transform[] slots = Player.GetComponent<PlayerController>().handPos;
        // Slot order matters: index 0 is the main hand, 1 the right, 2 the left and 3 the bowl
        // position; a shorter handPos array throws here.
        hand.Hand = slots[0]; hand.RightHand = slots[1]; hand.LeftHand = slots[2]; hand.PositionforBowl = slots[3];
    }

    /// <summary>The player walks into (or out of) g's enabled trigger: physics tells both sides.</summary>
    void Enter(string name, string message = "OnTriggerEnter")
    {
        var c = G(name).GetComponent<Collider>();
        // Entering a disabled trigger fails the test, so each Enter also proves that the previous
        // step enabled that item.
        Assert.True(c.enabled, name);
        // The player gets the item's collider first and the item then gets the player's;
        // DontRequireReceiver keeps items that have no such handler from raising an error.
        Player.SendMessage(message, c);
        c.SendMessage(message, Player.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The pickup button, then (for the items whose pick is animated) the animation's
    /// PickInHand event.</summary>
    void Pick(bool animated = true)
    {
        // Fails unless the last trigger enter showed the pickup button.
        Assert.True(refs.PickUp.activeSelf);
        Press("pickup", refs.PickUp);
        // Sends the PickInHand message to HandPosition, standing in for the pick animation's
        // event; items picked without that animation pass false.
        if (animated) Send(Player.GetComponent<HandPosition>(), "PickInHand");
    }

    void Use()
    {
        Assert.True(refs.Use.activeSelf);
        Press("use", refs.Use);
    }

    /// <summary>A task prefab as the asset holds it (built while the level loads, so it is never
    /// awake).</summary>
    static Func<GameObject> Task(string name, Action<GameObject> fill)
    {
        // Make and fill are deferred until Begin invokes the factory.
        return () => { var task = Make(name); fill(task); return task; };
    }

    static GameObject G(string name) { return GameObject.Find(name); }

    static GameObject Item(string name, GameObject parent, string tag = "PickupItem", params Type[] types)
    {
        // Every item gets a BoxCollider appended to its other types, so Enter can always find a
        // Collider on it.
        var g = Make(name, parent.transform, types.Append(typeof(BoxCollider)).ToArray());
        g.tag = tag;
        return g;
    }

    /// <summary>A carried item that DropTask puts down at place.</summary>
    static GameObject Carried(string name, GameObject parent, GameObject place, bool pickable = true)
    {
        var g = Item(name, parent);
        // DropTask is given the place where the item is put down.
        g.AddComponent<DropTask>().DropPosition = place.transform;
        // With pickable false, the item stays unreachable until a task step enables its collider.
        g.GetComponent<BoxCollider>().enabled = pickable;
        return g;
    }

    /// <summary>
    /// Both properties read the current dialog and objective text from their singleton managers.
    /// </summary>
    static string Said { get { return SingletonForScripts<TutorialManager>.Instance.Dialog_Text.text; } }
    static string Objective { get { return SingletonForScripts<ObjectiveManager>.Instance.ObjectiveText.text; } }

    void Done(int tasks = 1)
    {
        // Checks the counted tasks and that no exception was recorded, joining all recorded
        // exceptions into the failure message.
        Assert.Equal(tasks, TaskNumber);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    /// <summary>Clicks (or taps) where g shows on the main camera's screen.</summary>
    static void Click(string name)
    {
        // Projects the object's world position to screen space, then presses button 0 and runs one
        // frame so handlers see the click.
        Engine.MousePosition(Camera.main.WorldToScreenPoint(G(name).transform.position));
        Engine.MouseDown(0);
        Engine.Frame();
    }

    [Fact]
    public void ClothsInTheMachineThenUseWashesAndCompletes()
    {
        Begin(4, Task("LaundryTask", t =>
        {
            var machine = Item("WashingMachine", t, "UseItem", typeof(AudioSource), typeof(WashTask));
            Carried("cloths", t, Item("ClothsPosition", machine, "dropPlace"));
        }));

        Enter("WashingMachine");
        // Using the machine before the cloths are in gives the placing instruction asserted below.
        Use();
        Assert.Equal("place Cloths in side Machine", Said);
        Enter("cloths");
        Pick();
        Enter("ClothsPosition");
        // The second Pick, made at the drop place, puts the carried cloths down inside the
        // machine.
        Pick();
        Use();
        // Lets 3.1 s of frames run before the completed task is counted.
        Engine.Run(3.1f);
        Done();
    }

    [Fact]
    public void TheRightBottleForTheStainThenUseStartsTheMachine()
    {
        string[] bottles = { "WaterBottle", "VinegarBottle", "DetergentBottle" };
        Begin(4, Task("StainTask", t =>
        {
            var machine = Item("WashingMachine", t, "UseItem", typeof(AudioSource));
            var stain = Wire(machine.AddComponent<StainTask>());
            Carried("cloths", t, Item("ClothsPosition", machine, "dropPlace"));
            stain.bottleCam.transform.position = new Vector3(0, 1, 0);
            GameObject[] b = bottles.Select((n, i) => Item(n, t, "Untagged", typeof(Animator))).ToArray();
            // Bottles sit at x = -1, 0 and 1 so each projects to its own screen point for Click;
            // their colliders are off, so only clicks reach them.
            for (int i = 0; i < 3; i++) { b[i].transform.position = new Vector3(i - 1, 1, 2); b[i].GetComponent<BoxCollider>().enabled = false; }
            stain.aa = b[0]; stain.bb = b[1]; stain.cc = b[2];
            stain.touch = Make("Touch", t.transform).AddComponent<TouchListener>();
            stain.touch.machine = machine;
        }));
        var stainTask = G("WashingMachine").GetComponent<StainTask>();

        Enter("WashingMachine");
        Use();
        Assert.Equal("place Cloths in side Machine", Said);
        Engine.Run(3.1f);
        Enter("cloths");
        Pick();
        Enter("WashingMachine");
        Enter("ClothsPosition");
        Pick();
        Assert.Equal("add appropriate Material inside Machine. ", Said);
        Engine.Run(1f);
        // For stainType 1 to 3, index stainType % 3 is never stainType - 1: with stainType 2 it
        // clicks DetergentBottle (index 2), while the right one is VinegarBottle (index 1).
        Click(bottles[stainTask.stainType % 3]);
        Engine.Run(5f);
        Assert.Equal("Wrong material, Choose another one...", Said);
        Click(bottles[stainTask.stainType - 1]);
        Engine.Run(5f);
        Assert.True(stainTask.hasMaterial);
        // After the right material, the camera's SmoothFollow targets the player again.
        Assert.Equal(Player.transform, Camera.main.GetComponent<SmoothFollow>().target);
        Use();
        Engine.Run(3.1f);
        Done();
    }

    [Fact]
    public void SocksGivenToMomCompleteTheTask()
    {
        Begin(4, Task("SocksTask", t =>
            Carried("Socks", t, Item("MomHand", Make("Mom", t.transform, typeof(Animator), typeof(SocksTask)), "dropPlace"))));

        Enter("Socks");
        Pick();
        Enter("MomHand");
        Pick();
        Assert.Equal("Thanks Honey!", Said);
        Engine.Run(2.1f);
        Done();
    }

    [Fact]
    public void SittingWithTheTvOffAsksToSwitchItOnThenTheShowIsWatched()
    {
        Begin(4, Task("TvTask", t =>
        {
            Wire(Item("TV", t, "UseItem", typeof(AudioSource), typeof(TvTask)).GetComponent<TvTask>());
            Wire(Item("Sofa", t, "UseItem", typeof(WatchTask)).GetComponent<WatchTask>());
        }));

        Enter("Sofa");
        Use();
        Assert.Equal("Switch on Tv", Said);
        Engine.Run(8.1f);
        // After the refusal and 8.1 s, the player is no longer busy and can walk to the TV.
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Enter("TV");
        Use();
        Assert.True(G("TV").GetComponent<TvTask>().TvImage.activeSelf);
        Enter("Sofa");
        Use();
        // With the TV on, using the sofa keeps the player busy while the show plays.
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Engine.Run(8.1f);
        Done();
    }

    [Fact]
    public void TheTvShowCallsTheFamilyAndTheFirstGiftCanBeTaken()
    {
        Begin(8, Task("PresentsTask", t =>
        {
            var tv = Wire(Item("TV", t, "UseItem", typeof(TVTurnOn)).GetComponent<TVTurnOn>());
            PresentsTaskNPC[] family = Enumerable.Range(0, 3).Select(i =>
            {
                // The three family members start at z = 5, and each one's seat is at z = 0 with
                // the same x.
                var npc = Make("Family" + i, t.transform, typeof(Animator), typeof(UnityEngine.AI.NavMeshAgent)).AddComponent<PresentsTaskNPC>();
                npc.transform.position = new Vector3(i, 0, 5);
                npc.target = Make("Seat" + i, t.transform).transform;
                npc.target.position = new Vector3(i, 0, 0);
                return npc;
            }).ToArray();
            tv.Dad = family[0]; tv.Boy = family[1]; tv.Girl = family[2];
            var gifts = Make("Gifts", t.transform).AddComponent<Level9Manager>();
            gifts.Gifts = Enumerable.Range(0, 4).Select(i => Item("Gift_" + i, t)).ToArray();
            gifts.GiftDropPos = Enumerable.Range(0, 4).Select(i => Make("GiftDropPos" + i, t.transform)).ToArray();
            // Gifts start with their colliders off and drop positions inactive, so the asserts
            // below show what the TV show switched on.
            foreach (GameObject g in gifts.Gifts) g.GetComponent<BoxCollider>().enabled = false;
            foreach (GameObject g in gifts.GiftDropPos) g.SetActive(false);
        }));

        Enter("TV");
        Use();
        Engine.Run(4f);
        Assert.StartsWith("Hey everyone", Said);
        Assert.True(G("Family0").GetComponent<PresentsTaskNPC>().reached);
        // Family2 ends exactly on its seat at (2, 0, 0).
        Assert.Equal(new Vector3(2, 0, 0), G("Family2").transform.position);
        Assert.True(G("Gift_0").GetComponent<BoxCollider>().enabled);
        // GameObject.Find only returns active objects, so a non-null result means the show
        // activated GiftDropPos0.
        Assert.NotNull(G("GiftDropPos0"));
        // No task is counted yet; only the first gift has become available.
        Done(0);
    }

    [Fact]
    public void MixedPaintAndTwoCoatsPaintTheWall()
    {
        Begin(4, Task("PaintTask", t =>
        {
            var paint = Wire(Item("PaintStation", t, "UseItem", typeof(PaintTask)).GetComponent<PaintTask>());
            paint.camPos.transform.position = new Vector3(0, 1, 0);
            foreach (string colour in new[] { "Blue", "Yellow" })
            {
                var bucket = Item("PaintBucket" + colour, t, "Untagged", typeof(Animator));
                // Blue sits at x = -0.5 and yellow at x = 0.5, so the two clicks land on different
                // buckets.
                bucket.transform.position = new Vector3(colour == "Blue" ? -0.5f : 0.5f, 1, 2);
                Make("Pour", bucket.transform, typeof(ParticleSystem)).SetActive(false);
                if (colour == "Blue") paint.blueBucket = bucket; else paint.yellowBucket = bucket;
            }
            // The green bucket starts with its collider off; entering it later proves that mixing
            // enabled it.
            paint.greenBucket = Carried("PaintBucketGreen", t, Item("BucketPlace", t, "dropPlace"), false);
            Make("Paint", paint.greenBucket.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>().material = new Material((Shader)null);
            // Child 0 (Paint) has no texture and child 1 (Mixed) has one; the assert after mixing
            // checks child 0's mainTexture.
            Make("Mixed", paint.greenBucket.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>().material = new Material((Shader)null) { mainTexture = new Texture2D(2, 2) };
            Item("PaintBrush", t, "PickupItem", typeof(PaintBrushBehavior)).GetComponent<BoxCollider>().enabled = false;
            var wall = Item("Wall", t, "UseItem", typeof(MeshRenderer), typeof(WallBehavior));
            wall.GetComponent<BoxCollider>().enabled = false;
            // The wall starts fully transparent, so its alpha measures how much paint has been
            // applied.
            wall.GetComponent<MeshRenderer>().material = new Material((Shader)null) { color = new Color(1, 1, 1, 0) };
            Make("PlayerStandingPosition", t.transform);
        }));

        Enter("PaintStation");
        Use();
        Click("PaintBucketBlue");
        Click("PaintBucketYellow");
        Engine.Run(3.1f);
        Assert.NotNull(G("PaintBucketGreen").transform.GetChild(0).GetComponent<MeshRenderer>().material.mainTexture);
        Enter("PaintBucketGreen");
        Pick();
        Enter("BucketPlace");
        // Putting the bucket down is not animated, so no PickInHand event is sent.
        Pick(false);
        Enter("PaintBrush");
        Pick();
        Enter("Wall");
        Use();
        Engine.Run(6.1f);
        // One coat is not enough: the task count is still zero.
        Assert.Equal(0, TaskNumber);
        Use();
        Engine.Run(6.1f);
        // After the second coat, the wall's alpha lies between 0.3 and 0.33.
        Assert.InRange(G("Wall").GetComponent<Renderer>().material.color.a, 0.3f, 0.33f);
        Done();
    }

    [Fact]
    public void PostersOnAllThreePostsCompleteTheTask()
    {
        Begin(4, Task("PosterTask", t =>
        {
            var poster = Make("Poster", t.transform);
            PostTask[] posts = Enumerable.Range(1, 3).Select(i => Wire(Item("Post" + i, t, "UseItem", typeof(PostTask)).GetComponent<PostTask>())).ToArray();
            for (int i = 0; i < 3; i++)
            {
                posts[i].poster = poster;
                // Each post's drop1 and drop2 are the other two posts in turn: post 0 gets 1 and
                // 2, post 1 gets 2 and 0, post 2 gets 0 and 1.
                posts[i].drop1 = posts[(i + 1) % 3];
                posts[i].drop2 = posts[(i + 2) % 3];
            }
        }));

        var hand = Player.GetComponent<HandPosition>();
        for (int i = 1; i <= 3; i++)
        {
            Enter("Post" + i);
            Use();
            // StickPoster and EndPoster stand in for the sticking animation's events.
            Send(hand, "StickPoster");
            Send(hand, "EndPoster");
            // Unity names instantiated copies "(Clone)", so each post must hold its own copy of
            // the poster.
            Assert.NotNull(G("Post" + i).transform.Find("Poster(Clone)"));
        }
        Engine.Run(3.1f);
        Done();
    }

    /// <summary>The soup: water from the bottle, then chicken and egg into the pan, the stove on
    /// for the given seconds and off, and the soup served at the table.</summary>
    void CookSoup(float seconds)
    {
        Begin(4, Task("SoupTask", t =>
        {
            var pan = Make("Pan", t.transform, typeof(BoxCollider));
            var food = Wire(pan.AddComponent<MakeFoodTask>());
            var place = Item("PanPlace", pan, "dropPlace");
            Wire(Item("WaterBottle", t, "UseItem", typeof(Animator), typeof(UseBottle)).GetComponent<UseBottle>());
            // Chicken and egg start with their colliders off, so entering them proves the water
            // step enabled them.
            food.chicken = Carried("ChickenBowl", t, place, false).GetComponent<BoxCollider>();
            food.egg = Carried("Egg", t, place, false).GetComponent<BoxCollider>();
            food.cook = Item("Cook", pan, "UseItem");
            // The cook trigger starts inactive; G only finds it once adding the ingredients has
            // activated it.
            food.cook.SetActive(false);
            food.Table = Item("Table", t, "dropPlace", typeof(ServeDesert));
            food.Table.GetComponent<BoxCollider>().enabled = false;
            Wire(food.Table.GetComponent<ServeDesert>());
            food.soupBowl = Carried("SoupBowl", t, food.Table);
            // The soup bowl stays inactive until the stove is switched off.
            food.soupBowl.SetActive(false);
        }));

        Enter("WaterBottle");
        Use();
        Engine.Run(4.6f);
        Enter("ChickenBowl");
        Pick(false);
        Enter("PanPlace");
        Pick(false);
        Enter("Egg");
        Pick();
        Enter("PanPlace");
        Pick();
        Enter("Cook");
        Use();
        // The seconds on the stove decide how the soup is judged: 30 s is eaten, while 5 s leaves
        // it undercooked.
        Engine.Run(seconds);
        // The player leaves and re-enters the cook trigger so that Use switches the stove off.
        Enter("Cook", "OnTriggerExit");
        Enter("Cook");
        Use();
        Enter("SoupBowl");
        Pick(false);
        Enter("Table");
        Pick(false);
    }

    [Fact]
    public void SoupFromWaterChickenAndEggCookedRightIsEaten()
    {
        CookSoup(30f);
        Assert.Equal("Yumm...  :D ", Said);
        Engine.Run(2.1f);
        Done();
        // Index 4 is the level passed to Begin; a finished level here records three stars.
        Assert.Equal(3, UserPrefs.LevelsStars[4]);
    }

    [Fact]
    public void UndercookedSoupIsRefusedAndTheLevelFails()
    {
        CookSoup(5f);
        // A cookedStatus of -1 marks the soup as undercooked after 5 s on the stove.
        Assert.Equal(-1, G("Pan").GetComponent<MakeFoodTask>().cookedStatus);
        Assert.StartsWith("It's undercooked!", Said);
        Engine.Run(6.1f);
        // 6.1 s after the refusal, the level-fail panel is shown.
        Assert.True(Game.levelFailPanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BowlWaterPlateAndIceMakeTheRain()
    {
        Begin(5, Task("RainTask", t =>
        {
            var cake = Wire(Make("Experiment", t.transform).AddComponent<MakeCake>());
            var jar = Item("Jar", t, "dropPlace");
            Carried("DoughBowl", t, jar);
            cake.pizaSouce = Carried("pizaSouce", t, jar, false);
            cake.choco = Carried("cheese", t, jar, false);
            cake.ICE = Carried("Ice", t, jar, false);
            foreach (GameObject g in new[] { cake.pizaSouce, cake.choco, cake.ICE }) Make("glow", g.transform).SetActive(false);
            cake.Rain = Make("Rain", t.transform, typeof(ParticleSystem));
            cake.Rain.SetActive(false);
            cake.Child = Make("Child", t.transform, typeof(Animator));
        }));

        foreach (string item in new[] { "DoughBowl", "pizaSouce", "cheese", "Ice" })
        {
            Enter(item);
            // Every item except DoughBowl has an animated pick, so those get the PickInHand event.
            Pick(item != "DoughBowl");
            Engine.Run(1f);
            Enter("Jar");
            Pick(item != "DoughBowl");
            Engine.Run(2.1f);
        }
        Assert.True(G("Rain").GetComponent<ParticleSystem>().isPlaying);
        // Unity's object-to-bool conversion is false here, so no main camera is found while it
        // rains.
        Assert.False(Camera.main);
        Engine.Run(4f);
        Assert.Equal("Rain is ready .", Objective);
        Done();
    }

    [Fact]
    public void WaterBoiledAndThrownOnTheScreenStartsTheWindowCleaning()
    {
        Begin(6, Task("BoilTask", t =>
        {
            var boil = Wire(Item("Stove", t, "UseItem", typeof(BoilWater)).GetComponent<BoilWater>());
            boil.jug = Item("Jug", t);
            Make("glow", boil.jug.transform).SetActive(false);
            Make("HandPostion", boil.jug.transform);
            Make("Effect", boil.jug.transform).SetActive(false);
            Wire(Item("WaterBottle", t, "UseItem", typeof(Animator), typeof(UseBottle)).GetComponent<UseBottle>());
            Item("Screen", t, "dropPlace");
            Item("DoorOpenerGarage", t, "Untagged");
            var lvl = Make("Level7", t.transform);
            // An empty target array is set for Level7.
            lvl.AddComponent<LevelTargets>().targets = new Transform[0];
            var manager = lvl.AddComponent<Level7Manager>();
            manager.toolObjects = new[] { Make("Scraper", lvl.transform) };
            Wire(manager).paintingScript = Wire(Make("Cleaner", lvl.transform).AddComponent<CleanerTool>());
            manager.paintingScript.fillRenderer.sprite = Blank();
            manager.paintingScript.enabled = false;
        }));

        Enter("Stove");
        Use();
        Assert.Equal("Add water in pan. ", Said);
        Engine.Run(2.1f);
        Enter("WaterBottle");
        Use();
        Engine.Run(4.6f);
        Enter("Stove");
        Use();
        Engine.Run(5.1f);
        Enter("Jug");
        // The jug's pick is not animated; after 1.6 s it must hang from the right-hand slot.
        Pick(false);
        Engine.Run(1.6f);
        Assert.Equal(Player.GetComponent<HandPosition>().RightHand, G("Jug").transform.parent);
        Enter("Screen");
        Pick(false);
        var hand = Player.GetComponent<HandPosition>();
        // The first WaterThrow leaves the Effect child active.
        Send(hand, "WaterThrow");
        Assert.NotNull(G("Effect"));
        // The second throw ends the boiling task: the jug is destroyed, the cleaning UI shows and
        // the gameplay UI hides.
        Send(hand, "WaterThrow");
        Engine.Run(3.1f);
        Assert.Null(G("Jug"));
        Assert.True(G("Level7").GetComponent<Level7Manager>().CleanUI.activeSelf);
        Assert.False(refs.GamePlayUI.activeSelf);
        // No task is counted when the cleaning starts.
        Done(0);
    }

    static Func<GameObject> Toolbox(string name, params Type[] parts)
    {
        return Task(name, t =>
        {
            // The task types come first, followed by the Animator, NavMeshAgent and AudioSource
            // the NPC also needs.
            var npc = Item(name + "NPC", t, "Untagged", parts.Concat(new[] { typeof(Animator), typeof(UnityEngine.AI.NavMeshAgent), typeof(AudioSource) }).ToArray());
            // The ToolPlacement child goes to the component of the first type in parts, so the
            // task type must be listed first.
            Set(npc.GetComponent(parts[0]), "ToolPlacement", Make("ToolPlacement", npc.transform).transform);
            // An NpcWalk is given its own transform as its only position.
            if (npc.GetComponent<NpcWalk>()) npc.GetComponent<NpcWalk>().Positions = new[] { npc.transform };
            // Each Toolbox call builds its own Toolbox, Shoe and ShoeRack, so the scene holds two
            // of each name and G returns whichever GameObject.Find reaches.
            Item("Toolbox", t).transform.position = Vector3.right;
            Item("Shoe", t, "wrongItem").transform.position = Vector3.left;
            Item("ShoeRack", t, "dropPlace");
        });
    }

    [Fact]
    public void TheToolboxHandedToTheNeighbourAndToTheOldMan()
    {
        Begin(4, Toolbox("Neighbour", typeof(NeighbourTask), typeof(NpcWalk)), Toolbox("OldMan", typeof(OldManStuff)));

        Enter("Shoe");
        Pick();
        Enter("NeighbourNPC");
        // Carrying the shoe, tagged wrongItem, to the neighbour is refused.
        Assert.Equal("No ! that's not what i want!", Said);
        Enter("ShoeRack");
        Pick();
        // A shoe dropped on the rack is left with no parent.
        Assert.Null(G("Shoe").transform.parent);
        foreach (string npc in new[] { "NeighbourNPC", "OldManNPC" })
        {
            Enter("Toolbox");
            Pick();
            Engine.Run(1f);
            // Leaving and re-entering the NPC's trigger makes it react to the toolbox now in hand.
            Enter(npc, "OnTriggerExit");
            Enter(npc);
            Assert.StartsWith("Thanks", Said);
            // A handed-over toolbox is parented under the NPC's ToolPlacement child.
            Assert.Equal("ToolPlacement", G("Toolbox").transform.parent.name);
            Engine.Run(6.2f);
        }
        // Both hand-overs count, making two tasks.
        Done(2);
        Assert.Equal(3, UserPrefs.LevelsStars[4]);
    }

    [Fact]
    public void BaseballKeyCupboardAndFlagEndTheScavengerHunt()
    {
        Begin(0, Task("HuntTask", t =>
        {
            var hunt = Wire(Make("Hunt", t.transform).AddComponent<ScavengerHunt>());
            hunt.levelCanvas = Make("LevelCanvas", t.transform, typeof(Canvas), typeof(CanvasGroup)).GetComponent<Canvas>();
            hunt.levelCanvas.gameObject.SetActive(false);
            hunt.baseball = Item("BaseBall", t, "UseItem");
            hunt.cupboardTrigger = Item("CupboardTrigger", t, "UseItem");
            hunt.cupboardKey = Item("CupboardKey", t);
            hunt.countryFlag = Item("CountryFlag", t, "UseItem");
            // The cupboard, key and flag start unreachable with their glow off; only the baseball
            // can be used at first.
            foreach (GameObject g in new[] { hunt.cupboardTrigger, hunt.cupboardKey, hunt.countryFlag })
            {
                g.GetComponent<BoxCollider>().enabled = false;
                Make("glow", g.transform).SetActive(false);
            }
        }));
        var hunt = G("Hunt").GetComponent<ScavengerHunt>();

        Enter("BaseBall");
        Use();
        Assert.Equal("Baseball found!", Said);
        Enter("CupboardTrigger");
        Use();
        // Using the cupboard without the key sets the objective to find it.
        Assert.StartsWith("You have to find the cupboard key", Objective);
        Enter("CupboardKey");
        Pick();
        Engine.Run(1f);
        Enter("CupboardTrigger");
        Use();
        Assert.Equal("Chocolate Box found!", Said);
        Assert.True(hunt.task2.activeSelf);
        Enter("CountryFlag");
        Use();
        Assert.Equal("Scavenger Hunt Completed!", Said);
        // Finishing the hunt leaves the level canvas's CanvasGroup at zero alpha.
        Assert.Equal(0, hunt.levelCanvas.GetComponent<CanvasGroup>().alpha);
        Done();
    }
}
