// The chores from breakfast to the pets: each chore's task prefab runs in a level and the player
// does it as in the game.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its task prefab inside Build and starts it with Chore. It then plays the task
/// through Walk, Tap and Pick, waits on Engine.Run for the timed steps and ends with Done.
/// </summary>
public class ChoresATests : LevelTest
{
    /// <summary>Runs the level until the first task is out, with the player's hand slots set as the
    /// player prefab has them. Returns the first task's instance.</summary>
    GameObject Chore(int level, params GameObject[] tasks)
    {
        Level(level, tasks);
        // A hidden bubble is added under the tutorial dialog. Dialog below reads the active state
        // of the dialog's first child and gives null while that child is off.
        Make("Bubble", Tut.Dialog.transform).SetActive(false);
        Engine.Run(0.2f);
        var hand = Player.GetComponent<HandPosition>();
        // One Transform serves the generic hand, right hand, left hand and bowl point, so an item
        // held in any of these slots ends up under the same "Hand" child of the player.
        hand.Hand = hand.RightHand = hand.LeftHand = hand.PositionforBowl = Make("Hand", Player.transform).transform;
        // Unity names an instantiated copy after its source with "(Clone)" appended, so this finds
        // the running copy of the first task. GameObject.Find skips inactive objects and gives
        // null for them.
        return GameObject.Find(tasks[0].name + "(Clone)");
    }

    /// <summary>The player walks into (or out of) an enabled collider: physics tells both objects.</summary>
    void Walk(Component to, string message = "OnTriggerEnter")
    {
        var c = to.GetComponent<Collider>();
        // Walking into a disabled or inactive trigger fails the test here, which is how the tests
        // check that an earlier step has switched the next collider on.
        Assert.True(c.enabled && c.gameObject.activeInHierarchy);
        // Both sides get the message, as physics would send it: the player gets the touched
        // collider, and the touched object gets the player's collider. DontRequireReceiver lets
        // objects with no handler pass.
        Player.SendMessage(message, c, SendMessageOptions.DontRequireReceiver);
        c.gameObject.SendMessage(message, Player.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Presses a shown action button.</summary>
    void Tap(string action)
    {
        // Any action other than "use" presses the pickup button.
        GameObject button = action == "use" ? refs.Use : refs.PickUp;
        // The button must already be shown; pressing a hidden one fails the test.
        Assert.True(button.activeSelf);
        Press(action, button);
    }

    /// <summary>Walks to the item or place, presses Pickup and plays the animation's PickInHand event.</summary>
    void Pick(Component at)
    {
        Walk(at);
        Tap("pickup");
        // PickInHand is sent in place of the pick animation's event, straight after the press,
        // with no time run between them.
        Player.SendMessage("PickInHand");
    }

    /// <summary>
    /// TaskNumber must match exactly, so Done(0) before a timed completion checks that the task has
    /// not finished early. Every call also asserts that no exception reached Engine.Exceptions.
    /// </summary>
    void Done(int tasks = 1)
    {
        Assert.Equal(tasks, TaskNumber);
        Assert.Empty(Engine.Exceptions);
    }

    static GameObject Item(string name, Transform parent, string tag = "PickupItem", bool effect = false)
    {
        // Every item gets a BoxCollider and a tag, "PickupItem" unless told otherwise. With effect
        // set, it also gets an inactive "Effect" child.
        var go = Make(name, parent, typeof(BoxCollider));
        go.tag = tag;
        if (effect) Make("Effect", go.transform).SetActive(false);
        return go;
    }

    static TutorialManager Tut { get { return SingletonForScripts<TutorialManager>.Instance; } }
    static ObjectiveManager Objectives { get { return SingletonForScripts<ObjectiveManager>.Instance; } }
    /// <summary>
    /// The text counts only while the dialog's first child is active, and null is returned
    /// otherwise. Tests can therefore assert both what is said and that nothing is shown.
    /// </summary>
    static string Dialog { get { return Tut.Dialog.transform.GetChild(0).gameObject.activeSelf ? Tut.Dialog_Text.text : null; } }

    [Fact]
    public void BreakfastIsCookedOnTheStoveAndServedOnTheTable()
    {
        GameObject task = null, next = null;
        Build(() =>
        {
            task = Make("Breakfast");
            next = Make("Next");
            var stove = Make("Stove", task.transform, typeof(AudioSource)).AddComponent<CookingTask>();
            // The drop place is a child of the stove: its collider becomes the stove's Drop, and
            // its transform becomes the pan's drop target.
            var drop = Item("DropPosition", stove.transform, "dropPlace");
            stove.Drop = drop.GetComponent<Collider>();
            stove.Cook = Item("Cook", stove.transform, "UseItem").GetComponent<Collider>();
            // Cook starts off, and Walk asserts that it is enabled, so the test needs setting the
            // pan on the stove to switch it on.
            stove.Cook.enabled = false;
            var pan = Make("Deeppan", task.transform, typeof(MeshCollider));
            pan.tag = "PickupItem";
            pan.AddComponent<DropTask>().DropPosition = drop.transform;
            var table = Make("Table", task.transform).AddComponent<PlaceBreakfastOnTable>();
            table.placeItem = Item("Place", table.transform, "UseItem");
            table.placeItem.SetActive(false);
            table.deepPan = pan;
            table.useIteam = stove.Cook.gameObject;
            Wire(table);
            Wire(stove);
        });
        var breakfast = Chore(18, task, next);
        var cooking = breakfast.GetComponentInChildren<CookingTask>();
        var serving = breakfast.GetComponentInChildren<PlaceBreakfastOnTable>();

        // Order of play: take the pan, set it on the stove, use the stove, wait for it to cook,
        // take the pan again and use the table's place.
        Pick(serving.deepPan.transform);
        Pick(cooking.Drop);
        Walk(cooking.Cook);
        Tap("use");
        Engine.Run(5.1f);
        // After 5.1 s the stove must show fire and smoke, and the Cook collider is expected to
        // have lost its UseItem tag.
        Assert.True(cooking.fire.activeSelf && cooking.Smoke.activeSelf);
        Assert.Equal("Untagged", cooking.Cook.tag);
        Pick(serving.deepPan.transform);
        Walk(serving.placeItem.transform);
        Tap("use");
        Engine.Run(3.1f);
        // Serving shows both meat objects on the table and completes the single task.
        Assert.True(serving.meat1.activeSelf && serving.meat2.activeSelf);
        Done();
    }

    [Fact]
    public void TheTableIsSetWithAPlateAtEachPlace()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("SetTable");
            // Five settings are made, each a MakeTableTask on a dropPlace item, and their
            // colliders start off.
            var places = Enumerable.Range(0, 5).Select(i => Wire(Item("Setting" + i, task.transform, "dropPlace").AddComponent<MakeTableTask>())).ToArray();
            foreach (MakeTableTask place in places)
            {
                place.GetComponent<Collider>().enabled = false;
                // Every setting holds references to all five settings, itself included, in sf1 to
                // sf5.
                place.sf1 = places[0]; place.sf2 = places[1]; place.sf3 = places[2]; place.sf4 = places[3]; place.sf5 = places[4];
                var plate = Item("Plate", task.transform);
                // Each plate is bound to its own setting twice: PickPlate.dropPos names the
                // setting, and DropTask drops the plate there.
                plate.AddComponent<PickPlate>().dropPos = place.gameObject;
                plate.AddComponent<DropTask>().DropPosition = place.transform;
            }
        });
        foreach (PickPlate plate in Chore(4, task).GetComponentsInChildren<PickPlate>())
        {
            Pick(plate);
            // Picking a plate must light its setting's glow, and dropping it there must leave the
            // plate parented to that setting.
            Assert.True(plate.dropPos.GetComponent<MakeTableTask>().glow.activeSelf);
            Pick(plate.dropPos.transform);
            Assert.Same(plate.dropPos.transform, plate.transform.parent);
        }
        // Right after the fifth plate nothing is complete yet; the task counts only after 2.1 s
        // more.
        Done(0);
        Engine.Run(2.1f);
        Done();
    }

    /// <summary>A grill (BBQTask or FindPetFood) with its meat in the fridge.</summary>
    static T Grill<T>(GameObject task) where T : Component
    {
        var grill = Item("Grill", task.transform, "UseItem");
        grill.AddComponent<AudioSource>();
        var meat = Item("Meat", task.transform);
        // The meat's drop target is a "MeatPlace" child of the grill, which the Grill playthrough
        // drops at after taking the meat.
        meat.AddComponent<DropTask>().DropPosition = Item("MeatPlace", grill.transform, "dropPlace").transform;
        var fridge = Make("Fridge", task.transform).AddComponent<FridgeTask>();
        fridge.MeatColliderActive = meat.GetComponent<Collider>();
        // The meat's collider starts off and is handed to the fridge as MeatColliderActive. Pick
        // asserts that the collider is on, so the playthrough can take the meat only after opening
        // the fridge door.
        fridge.MeatColliderActive.enabled = false;
        Wire(Item("FridgeDoor", fridge.transform, "OpenItem").AddComponent<OpenBehaviour>());
        var t = grill.AddComponent<T>();
        // Set stores the grill's own collider in the component's member tc by name. The component
        // is returned so that callers can set further fields, as the pet food test does with
        // BBQPlate.
        Set(t, "tc", grill.GetComponent<Collider>());
        return Wire(t);
    }

    /// <summary>Uses the grill with no meat (a hint), then opens the fridge, takes the meat, puts it
    /// on the grill and uses the grill.</summary>
    void Grill(Transform task)
    {
        Walk(task.Find("Grill"));
        Tap("use");
        // With no meat on it, using the grill must show this hint.
        Assert.Equal("place meat on bbq grill", Dialog);
        Walk(task.Find("Fridge/FridgeDoor"));
        // Walking into the door and running 1.1 s opens the fridge; the next Pick needs the meat's
        // collider to be on by then.
        Engine.Run(1.1f);
        Pick(task.Find("Meat"));
        Pick(task.Find("Grill/MeatPlace"));
        Walk(task.Find("Grill"));
        Tap("use");
        // This reads the smoke field of the grill's first MonoBehaviour. That is the T added by
        // Grill<T>, since the BoxCollider and AudioSource are not MonoBehaviours.
        Assert.True(Get<GameObject>(task.Find("Grill").GetComponents<MonoBehaviour>()[0], "smoke").activeSelf);
        // The 3.1 s wait lets the grilling finish before the caller checks the result.
        Engine.Run(3.1f);
    }

    [Fact]
    public void MeatFromTheFridgeIsGrilledOnTheBarbecue()
    {
        GameObject task = null;
        Build(() => Grill<BBQTask>(task = Make("Barbecue")));
        Grill(Chore(5, task).transform);
        Done();
    }

    [Fact]
    public void GrilledMeatIsServedInThePetsBowlsFromThePlate()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("PetFood");
            // Grill<FindPetFood> returns the component, so BBQPlate is set on it, and the plate
            // then starts hidden.
            Grill<FindPetFood>(task).BBQPlate = Item("PlateBBQ", task.transform);
            task.transform.Find("PlateBBQ").gameObject.SetActive(false);
            var bowls = Enumerable.Range(0, 3).Select(i => Item("PetBowl" + i, task.transform, "UseItem").AddComponent<DropMeat>()).ToArray();
            for (int i = 0; i < 3; i++)
            {
                // Each bowl drops its own clone of the MeatPiece prefab and points at the other
                // two bowls: bowl i gets (i+1)%3 and (i+2)%3. For example, bowl 0 links to 1 and
                // 2, and bowl 2 links to 0 and 1.
                bowls[i].meat = Prefab("MeatPiece");
                bowls[i].drop1 = bowls[(i + 1) % 3];
                bowls[i].drop2 = bowls[(i + 2) % 3];
            }
        });
        var food = Chore(5, task).transform;
        var bowls = food.GetComponentsInChildren<DropMeat>();

        Walk(bowls[0]);
        // Before the meat is grilled, standing at a bowl must not offer the use button.
        Assert.False(refs.Use.activeSelf);
        Walk(bowls[0], "OnTriggerExit");
        Grill(food);
        var plate = food.Find("PlateBBQ");
        // The plate is taken with a pickup press alone, with no PickInHand event.
        Walk(plate);
        Tap("pickup");
        foreach (DropMeat bowl in bowls)
        {
            Walk(bowl);
            Tap("use");
            // Each use must leave a "MeatPiece(Clone)" child under the bowl that was used.
            Assert.NotNull(bowl.transform.Find("MeatPiece(Clone)"));
        }
        // Serving all three bowls hides the plate, and the task completes 3.1 s later.
        Assert.False(plate.gameObject.activeSelf);
        Done(0);
        Engine.Run(3.1f);
        Done();
    }

    /// <summary>A child who walks up to a point and speaks.</summary>
    static void Walker<T>(GameObject task, string name, Vector3 target) where T : Component
    {
        var to = Make("Target", task.transform).transform;
        to.position = target;
        // The walker gets a BoxCollider, an Animator, a NavMeshAgent and a T component. The member
        // Target of T is set by name to a new point at the given position.
        Set(Make(name, task.transform, typeof(BoxCollider), typeof(Animator), typeof(NavMeshAgent)).AddComponent<T>(), "Target", to);
    }

    [Fact]
    public void TheBoyWarnsOfTheFireAndTheExtinguisherPutsItOut()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("KitchenFire");
            Walker<BoyFire>(task, "Boy", new Vector3(6, 0, 0));
            var fire = Wire(Item("Fire", task.transform, "UseItem").AddComponent<FireTask>());
            // The fire object starts burning, and the sliding door gets an OpenBehaviour.
            fire.fire.SetActive(true);
            Wire(fire.slidingDoor.AddComponent<OpenBehaviour>());
            Item("fireextinguisher", task.transform, effect: true);
        });
        var fireTask = Chore(6, task).GetComponentInChildren<FireTask>();

        Engine.Run(2f);
        // Two seconds after the start, the boy's warning must be showing and the sliding door must
        // be open.
        Assert.Equal("There is fire in the kitchen", Dialog);
        Assert.True(fireTask.slidingDoor.GetComponent<OpenBehaviour>().open);
        // The extinguisher is a sibling of the fire under the task root.
        Pick(fireTask.transform.parent.Find("fireextinguisher"));
        Walk(fireTask);
        Tap("use");
        // Using the extinguisher at the fire for 6.1 s puts the fire out, and the task is complete
        // 3 s later.
        Engine.Run(6.1f);
        Assert.False(fireTask.fire.activeSelf);
        Engine.Run(3f);
        Done();
    }

    [Fact]
    public void TheDaughterAsksForTheBookAndFindingItEndsTheTask()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("FindBook");
            Walker<BookFind>(task, "Daughter", new Vector3(5, 0, 0));
            Item("HistoryBook", task.transform).AddComponent<FindTask>();
        });
        var book = Chore(6, task).transform.Find("HistoryBook");

        // The daughter speaks after 2 s and the dialog clears 4 s later. Walking up to her then
        // brings the request back.
        Engine.Run(2f);
        Assert.Equal("Can You find me History Book Father", Dialog);
        Engine.Run(4f);
        Assert.Null(Dialog);
        Walk(book.parent.Find("Daughter"));
        Assert.Equal("Can You find me History Book Father", Dialog);
        Pick(book);
        // Picking up the book does not complete the task at once; the count rises after 1.1 s.
        Done(0);
        Engine.Run(1.1f);
        Done();
    }

    [Fact]
    public void TheMowerCutsEachGrassPatch()
    {
        GameObject task = null;
        // The grasscut effect is made available before the build. Each cut patch must leave one
        // grasscut(Clone) in the scene, which is counted below.
        Prefab("Effects/grasscut");
        Build(() =>
        {
            task = Make("Lawn");
            // CuttingGrass is 2, matching the two grass patches made below.
            task.AddComponent<LawnTask>().CuttingGrass = 2;
            var mower = Make("LawnMower", task.transform, typeof(MeshCollider), typeof(AudioSource));
            mower.tag = "UseItem";
            Wire(mower.AddComponent<LawnMowerTask>());
            for (int i = 0; i < 2; i++) Item("Grass" + i, task.transform, "Untagged").AddComponent<CleanTask>().grass = true;
        });
        var lawn = Chore(7, task).transform;
        var mower = lawn.Find("LawnMower");

        // objectiveIndex is read by name before the mower is taken, so the step can be compared
        // afterwards.
        int step = Get<int>(Objectives, "objectiveIndex");
        Walk(mower);
        // The mower is used twice, with a walk out between the uses. Only after the second use and
        // 1.1 s is it expected under the player, with the objective one step on.
        Tap("use");
        Walk(mower, "OnTriggerExit");
        Walk(mower);
        Tap("use");
        Engine.Run(1.1f);
        Assert.Same(Player.transform, mower.parent);
        Assert.Equal(step + 1, Get<int>(Objectives, "objectiveIndex"));
        foreach (CleanTask grass in lawn.GetComponentsInChildren<CleanTask>())
        {
            // The mower's collider is sent straight to each patch, as if the carried mower touched
            // it. The mower's Leaves must then show, and the patch must be gone 0.6 s later.
            Send(grass, "OnTriggerEnter", mower.GetComponent<Collider>());
            Assert.True(mower.GetComponent<LawnMowerTask>().Leaves.activeSelf);
            Engine.Run(0.6f);
            // Unity's == on a destroyed object compares equal to null, so this checks that the
            // patch was destroyed.
            Assert.True(grass == null);
        }
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "grasscut(Clone)"));
        Engine.Run(1.5f);
        Done();
    }

    /// <summary>Walks onto the patch by hand (a hint), then takes the vacuum to it.</summary>
    void Vacuum(GameObject task)
    {
        var patch = Chore(10, task).transform.Find("Patch");
        // Walking onto the patch without the vacuum gives the hint. Walking out and back in with
        // the vacuum held makes the player busy.
        Walk(patch);
        Assert.Equal("clean this dirt patch", Dialog);
        Walk(patch, "OnTriggerExit");
        Pick(patch.parent.Find("vacuum"));
        Walk(patch);
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Engine.Run(1.7f);
        // After 1.7 s of cleaning the patch is destroyed, and the task completes 2 s after that.
        Assert.True(patch == null);
        Done(0);
        Engine.Run(2f);
        Done();
    }

    static GameObject Dirt<T>(string name) where T : Component
    {
        var task = Make(name);
        Item("vacuum", task.transform, effect: true);
        // The patch is untagged and carries T, the cleaning script for that chore; the vacuum item
        // has an inactive Effect child.
        Item("Patch", task.transform, "Untagged").AddComponent<T>();
        return task;
    }

    [Fact]
    public void TheVacuumCleansTheDirtPatch()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Dirt<CleanTask>("Dirt");
            // There is one patch, so CuttingGrass is 1, and the CleanTask is marked as dirt rather
            // than grass.
            task.AddComponent<LawnTask>().CuttingGrass = 1;
            task.GetComponentInChildren<CleanTask>().dirt = true;
        });
        Vacuum(task);
    }

    [Fact]
    public void TheVacuumCleansTheJunkPile()
    {
        GameObject task = null;
        // The Level11aClean on the root counts one junk pile, matching the single patch.
        Build(() => (task = Dirt<JunkPile>("Junk")).AddComponent<Level11aClean>().junk = 1);
        Vacuum(task);
    }

    [Fact]
    public void TheBugSprayKillsThreeAntNests()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("Ants", null, typeof(AntInfestation));
            for (int i = 0; i < 3; i++)
            {
                var nest = Make("AntsPosition" + i, task.transform, typeof(SphereCollider));
                nest.tag = "UseItem";
                // Each nest has four children, and only the fourth carries a ParticleSystem, whose
                // start colour the test later expects to be red.
                for (int j = 0; j < 4; j++) Make("Part" + j, nest.transform, j == 3 ? typeof(ParticleSystem) : typeof(Transform));
            }
            var ant = Make("Ant", task.transform, typeof(NavMeshAgent)).AddComponent<AntAI>();
            ant.startPoint = task.transform;
            ant.endPoint = Make("End", task.transform).transform;
            ant.endPoint.position = new Vector3(4, 0, 0);
            Item("BugKillerSpray", task.transform);
        });
        var ants = Chore(3, task);
        var nests = ants.GetComponentsInChildren<SphereCollider>();
        var ant = ants.GetComponentInChildren<AntAI>();
        Engine.Run(1f);
        // After 1 s the ant's agent is headed for its start point, which is the task root.
        Assert.Equal(ant.startPoint.position, ant.GetComponent<NavMeshAgent>().destination);

        Walk(nests[0]);
        Tap("use");
        // Using a nest empty-handed gives this hint.
        Assert.Equal("Find the bug spray first.", Dialog);
        Walk(nests[0], "OnTriggerExit");
        Pick(ants.transform.Find("BugKillerSpray"));
        Walk(nests[0]);
        // This first spray use is made at nests[0], and the loop below then sprays nests[0] again
        // along with the other two.
        Tap("use");
        Walk(nests[0], "OnTriggerExit");
        foreach (SphereCollider nest in nests)
        {
            // Done(0) before each nest checks that the task is not complete until all three nests
            // have been sprayed.
            Done(0);
            Walk(nest);
            Tap("use");
            Assert.Equal(Color.red, nest.GetComponentInChildren<ParticleSystem>().startColor);
        }
        Done();
        Engine.Run(2.1f);
        // 2.1 s after the last nest, all three nests are destroyed.
        Assert.True(nests.All(n => n == null));
        Send(ant, "OnParticleCollision", Player);
        // Destroy takes effect at the end of a frame, so one frame runs before the ant is checked.
        Engine.Frame();
        Assert.True(ant == null);
        Done();
    }

    [Fact]
    public void TheIxnofenSprayClearsTheFliesAndCockroaches()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("Insects");
            Make("FillBarFlies", task.transform, typeof(RectTransform), typeof(Image));
            Item("SprayPoint", task.transform, "SprayPoint");
            var spray = Item("Spray", task.transform).AddComponent<IxnofenController>();
            spray.spray = Make("Mist", spray.transform).AddComponent<ParticleSystem>();
            spray.spray.playOnAwake = false;
            // Two rooms are made, each a KillInsects whose Insects points to the other room
            // (rooms[1 - i]) and whose glow starts on.
            var rooms = new[] { "Kitchen", "Bathroom" }.Select(n => Make(n, task.transform).AddComponent<KillInsects>()).ToArray();
            for (int i = 0; i < 2; i++)
            {
                Wire(rooms[i]).glow.SetActive(true);
                rooms[i].ixnofen = spray;
                rooms[i].Insects = rooms[1 - i];
            }
        });
        var insects = Chore(3, task);
        var spray = insects.GetComponentInChildren<IxnofenController>();

        // Starting the task shows the tutorial's insects panel.
        Assert.True(Tut.Insects.activeSelf);
        Pick(spray);
        Walk(insects.transform.Find("SprayPoint"));
        Tap("use");
        // Using the spray at the SprayPoint starts the mist.
        Assert.True(spray.spray.isPlaying);
        foreach (KillInsects room in insects.GetComponentsInChildren<KillInsects>())
        {
            // 300 particle hits are sent to each room. After them, the room's glow must be off and
            // its flies and cockroaches must have stopped.
            for (int i = 0; i < 300; i++) Send(room, "OnParticleCollision", spray.spray.gameObject);
            Assert.False(room.glow.activeSelf || room.fly.isPlaying || room.cockroch.isPlaying);
        }
        // With both rooms cleared, the fill bar is full.
        Assert.Equal(1f, insects.GetComponentInChildren<Image>().fillAmount);
        // Sending SetPosition with "Spray2" must stop the mist. The panel then hides after 3.1 s
        // and the task completes.
        Player.SendMessage("SetPosition", "Spray2");
        Assert.False(spray.spray.isPlaying);
        Engine.Run(3.1f);
        Assert.False(Tut.Insects.activeSelf);
        Done();
    }

    [Fact]
    public void TheDogFoodIsPutInTheDogsBowl()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("DogFood");
            var bowl = Item("DogBowl", task.transform, "dropPlace").AddComponent<DogFoodTask>();
            bowl.dog = Make("Dog", task.transform, typeof(Animator));
            Make("Food", bowl.transform).SetActive(false);
            Item("DogFood", task.transform);
            task.AddComponent<ArrowsController>().Arrows = new[] { Make("Arrow0", task.transform), Make("Arrow1", task.transform) };
            // Only the first of the two arrows starts shown.
            task.transform.Find("Arrow1").gameObject.SetActive(false);
        });
        var food = Chore(2, task);
        var bowl = food.GetComponentInChildren<DogFoodTask>();

        Pick(food.transform.Find("DogFood"));
        // Picking up the food shows the second arrow.
        Assert.True(food.GetComponent<ArrowsController>().Arrows[1].activeSelf);
        Pick(bowl);
        // Dropping the food at the bowl must set dogEat and show the food in the bowl, which
        // completes the task.
        Assert.True(bowl.dog.GetComponent<Animator>().GetBool("dogEat"));
        Assert.True(bowl.transform.Find("Food").gameObject.activeSelf);
        Done();
    }

    [Fact]
    public void TheDogIsFoundThenWalkedToThePetShowAndJumpsTheRings()
    {
        GameObject find = null, show = null;
        Build(() =>
        {
            find = Make("FindDog");
            // The FindDog root is at x = 10 and its dog at x = 20, and meat is the root itself.
            find.transform.position = new Vector3(10, 0, 0);
            var task = find.AddComponent<FindDogTask>();
            task.Dog = Make("Dog", find.transform, typeof(Animator), typeof(NavMeshAgent));
            task.Dog.transform.position = new Vector3(20, 0, 0);
            task.meat = find.transform;

            show = Make("PetShow");
            var pet = Wire(Make("Show", show.transform, typeof(BoxCollider)).AddComponent<PetShowTask>());
            // The show is at x = 20 and its dog at x = 14. The dog has a CapsuleCollider, which
            // the rings receive later.
            pet.transform.position = new Vector3(20, 0, 0);
            pet.Dog = Item("Dog", show.transform, "UseItem");
            pet.Dog.transform.position = new Vector3(14, 0, 0);
            pet.Dog.AddComponent<Animator>();
            pet.Dog.AddComponent<NavMeshAgent>();
            pet.Dog.AddComponent<CapsuleCollider>();
            Wire(pet.Dog.AddComponent<DogWalk>());
            foreach (string ring in new[] { "Ring", "RingEnd" })
            {
                var jump = Item(ring, show.transform, "Untagged").AddComponent<RingJump>();
                jump.Dog = pet.Dog;
                jump.pet = pet;
            }
        });
        // The level has two tasks, so the test ends with Done(2).
        Chore(17, find, show);
        Make("DogFollowPoint", Player.transform);
        // The pause button gets its tag and is shown before play goes on.
        refs.PauseButton.tag = "PauseButton";
        refs.PauseButton.SetActive(true);

        Assert.Equal("Hello, there!", Dialog);
        Assert.Equal("Dog is in TV lounge. ", Objectives.ObjectiveText.text);
        Engine.Run(3f);
        // The player is put at x = 8, two units from the FindDog root, and 3.1 s later the first
        // task is complete.
        Player.transform.position = new Vector3(8, 0, 0);
        Engine.Run(3.1f);
        Done();
        Engine.Run(3.1f);

        // After a further 3.1 s the show task is out and is found by its clone name.
        var pet = GameObject.Find("PetShow(Clone)").GetComponentInChildren<PetShowTask>();
        Assert.Equal("Take it to the Pet Show, Backside of your house. ", Objectives.ObjectiveText.text);
        Walk(pet.Dog.transform);
        Tap("use");
        // Using the dog hides the objective panel.
        Assert.False(Objectives.Objective.activeSelf);
        Player.transform.position = new Vector3(18, 0, 0);
        Engine.Run(3f);
        // With the player moved to x = 18, the dog must be within 0.5 units of the player after 3
        // s.
        Assert.True(Vector3.Distance(pet.Dog.transform.position, Player.transform.position) < 0.5f);
        Walk(pet);
        // Entering the show turns the main camera's SmoothFollow onto the dog camera.
        Assert.Same(pet.DogCamNew, Camera.main.GetComponent<SmoothFollow>().target);
        Engine.Run(3.1f);
        // Each ring is given the dog's capsule as its trigger. The dog must then jump, and 1.6 s
        // later level 17 must have three stars.
        foreach (RingJump ring in pet.transform.parent.GetComponentsInChildren<RingJump>())
            Send(ring, "OnTriggerEnter", pet.Dog.GetComponent<CapsuleCollider>());
        Assert.True(pet.Dog.GetComponent<Animator>().GetBool("dogJump"));
        Engine.Run(1.6f);
        Assert.Equal(3, UserPrefs.LevelsStars[17]);
        Done(2);
    }

    [Fact]
    public void TheBallIsThrownAndTheCatBringsItBack()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("PlayCat");
            var play = task.AddComponent<PlayTask>();
            play.direction = Make("Direction", task.transform).transform;
            play.direction.position = Vector3.forward;
            // The direction sits at (0,0,1) and is turned 90° about y, so its forward is (1,0,0).
            play.direction.localEulerAngles = new Vector3(0, 90, 0);
            play.cat = Make("Cat", task.transform, typeof(Animator), typeof(NavMeshAgent));
            play.cat.transform.position = new Vector3(5, 0, 0);
            play.cat.AddComponent<CatBallTask>().mouth = Make("Mouth", play.cat.transform).transform;
            var ball = Item("ball", task.transform);
            // The ball has a kinematic rigidbody and a ThrowBall with Force 2 along that
            // direction.
            ball.AddComponent<Rigidbody>().isKinematic = true;
            var thrower = ball.AddComponent<ThrowBall>();
            thrower.Force = 2;
            thrower.Direction = play.direction;
        });
        var play = Chore(8, task).GetComponent<PlayTask>();
        var ball = play.transform.Find("ball");

        Pick(ball);
        Engine.Run(2.1f);
        Assert.True(Player.GetComponent<Animator>().GetBool("throw"));
        Assert.Null(ball.parent);
        // The ball is expected to have no parent and a velocity of (2,0,0), which is Force 2 times
        // the direction's forward, (1,0,0).
        Assert.True(ball.GetComponent<Rigidbody>().velocity == new Vector3(2, 0, 0));
        Engine.Run(3f);
        // 3 s later the ball must be in the cat's mouth, with BallBroughtBack set.
        Assert.Same(play.cat.GetComponent<CatBallTask>().mouth, ball.parent);
        Assert.True(play.BallBroughtBack);
        Engine.Run(2f);
        Done();
    }

    [Fact]
    public void OneRandomAnimalIsPickedUpAndFedOnce()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("Feed");
            task.AddComponent<FeedRandomAnimal>().Animals = new[] { "RABBIT", "CHICKEN", "Cat" }.Select(n => Item(n, task.transform)).ToArray();
            foreach (GameObject animal in task.GetComponent<FeedRandomAnimal>().Animals)
            {
                animal.AddComponent<FeedTask>();
                animal.AddComponent<Animator>();
                animal.AddComponent<NavMeshAgent>();
                animal.AddComponent<WanderingAI>().enableNavmesh = true;
                animal.SetActive(false);
            }
            Item("Pen", task.transform, "dropPlace");
            Item("Carrot", task.transform);
            Engine.RegisterResource("Feed", task); // a prefab: no OnEnable before it is instantiated
        });
        var feed = Chore(8, task).transform;
        // Only the active animals are kept, and Assert.Single below requires exactly one of the
        // three.
        var animals = feed.GetComponent<FeedRandomAnimal>().Animals.Where(a => a.activeSelf).ToArray();
        var animator = Player.GetComponent<Animator>();
        // A pickpet behaviour is attached to the player's PetPick state, so that playing the state
        // runs it.
        animator.AddBehaviour(ScriptableObject.CreateInstance<pickpet>(), "PetPick");

        Assert.Single(animals);
        Pick(animals[0].transform);
        Assert.True(animator.GetBool("petpick"));
        // Playing PetPick and then PetHold must leave petstill set.
        animator.Play("PetPick");
        animator.Play("PetHold");
        Assert.True(animator.GetBool("petstill"));
        Pick(feed.Find("Pen"));
        // Dropping the animal at the pen must set petdrop, turn the animal's agent on and unparent
        // the animal.
        Assert.True(animator.GetBool("petdrop") && animals[0].GetComponent<NavMeshAgent>().enabled);
        Assert.Null(animals[0].transform.parent);
        Walk(feed.Find("Carrot"));
        Walk(feed.Find("Carrot"), "OnTriggerExit");
        // Walking past the carrot and out again leaves the pickup button hidden.
        Assert.False(refs.PickUp.activeSelf);
        animals[0].GetComponent<FeedTask>().Feed();
        // Feed is called twice while Done still expects exactly one task, so the second feed must
        // not count.
        animals[0].GetComponent<FeedTask>().Feed();
        Done();
    }

    [Fact]
    public void TheCarIsWashedWithTheSpongeOnly()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("CarWash", null, typeof(MeshCollider));
            task.tag = "UseItem";
            var wash = Wire(task.AddComponent<CleanCarTask>());
            wash.Car.AddComponent<MeshRenderer>();
            wash.CleanMaterial = new Material(Shader.Find("Standard"));
            Item("Sponge", task.transform, effect: true);
        });
        var car = Chore(4, task).GetComponent<CleanCarTask>();

        Walk(car);
        Tap("use");
        // Using the car empty-handed gives this hint.
        Assert.Equal("Use Sponge to clean", Dialog);
        Walk(car, "OnTriggerExit");
        Pick(car.transform.Find("Sponge"));
        Walk(car);
        Tap("use");
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Engine.Run(6.1f);
        // After 6.1 s of washing, the car's renderer must hold the very same CleanMaterial
        // instance.
        Assert.Same(car.CleanMaterial, car.Car.GetComponent<MeshRenderer>().sharedMaterial);
        Done();
    }
}
