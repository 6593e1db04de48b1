/*
 * Runs xUnit scenarios for the game's characters: conversations with neighbours and family, family
 * and town spawning, followers, path walkers, an animal and the bus scene. Each test builds
 * objects inside Build and registers them with Engine under the names the game loads. Where needed
 * it then starts a level and advances simulated time with Engine.Run or Engine.Frame. Finally it
 * asserts on positions, animator parameters and UI text. The chat scenarios share ChatLevel, which
 * stores the created ChatManager in the chat field; Lines reads dialogue through that field, so it
 * is only usable after ChatLevel has run.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class PeopleTests : LevelTest
{
    /// <summary>
    /// Set by ChatLevel; tests that never call it leave it null.
    /// </summary>
    ChatManager chat;

    /// <summary>
    /// Dialogue tables held on the chat manager's Dialouges component. The conversation tests
    /// compare bubble text against these entries; only the help test checks literal strings.
    /// </summary>
    Dialouges.Data Lines { get { return chat.GetComponent<Dialouges>().Game_Dialouges; } }
    /// <summary>
    /// Fetched from the player again on every access.
    /// </summary>
    InteractionManager Im { get { return Player.GetComponent<InteractionManager>(); } }

    /// <summary>A character the player can talk to: collider, animator, agent, chat and look.</summary>
    static GameObject Person(string name, string tag, Vector3 at, params System.Type[] more)
    {
        // Every person gets the five components that the conversation, look and spawning code
        // reads; extra behaviours come in through more.
        var go = Make(name, null, typeof(CapsuleCollider), typeof(Animator), typeof(NavMeshAgent), typeof(ChatBehaviour), typeof(LookBehaviour));
        foreach (var t in more) go.AddComponent(t);
        go.tag = tag;
        go.transform.position = at;
        return go;
    }

    /// <summary>
    /// Creates a Text under parent; ChatLevel uses it for the bubble's text and for each question
    /// line.
    /// </summary>
    static Text Label(Transform parent) { return Make("Text", parent, typeof(RectTransform)).AddComponent<Text>(); }

    /// <summary>A running level whose player can talk, with the chat manager, its bubble and question prefabs.</summary>
    GameObject ChatLevel(int level, string name, string tag)
    {
        // speaker is assigned inside the second Build callback and returned only after the engine
        // has run.
        GameObject task = null, speaker = null;
        // The task object is registered as "ChatTask" before Level starts the level with it.
        Build(() => { task = Make("Task"); Engine.RegisterResource("ChatTask", task); });
        Level(level, task);
        // Added after Level so that the level's player can talk.
        refs.players[0].AddComponent<TalkingBehaviour>();
        Build(() =>
        {
            chat = Make("ChatManager").AddComponent<ChatManager>();
            chat.gameObject.AddComponent<Dialouges>();
            // The bubble is sized 800 by 600; the anchored-position check in the greeting test is
            // built on these two numbers.
            chat.Dialog = Make("Bubble", null, typeof(RectTransform), typeof(Canvas));
            ((RectTransform)chat.Dialog.transform).sizeDelta = new Vector2(800, 600);
            var panel = Make("Panel", chat.Dialog.transform, typeof(RectTransform)).AddComponent<ChatPanel>();
            // This 0.1 reappears as the +0.1 viewport offset in the greeting test's expected x.
            panel.distanceY = 0.1f;
            panel._text = Label(panel.transform);
            Engine.RegisterResource("Bubble", chat.Dialog);
            chat.SelectDialog = Make("Questions", null, typeof(RectTransform), typeof(Canvas));
            var select = Make("Panel", chat.SelectDialog.transform, typeof(RectTransform)).AddComponent<ChatSelectionPannel>();
            // Exactly three labels, matching the three questions the family test expects to be
            // offered.
            select.dailogText = Enumerable.Range(0, 3).Select(i => Label(select.transform)).ToArray();
            Engine.RegisterResource("Questions", chat.SelectDialog);
            speaker = Person(name, tag, new Vector3(1, 0, 4));
        });
        Engine.Run(0.2f);
        return speaker;
    }

    static ChatPanel Bubble(GameObject speaker)
    {
        // Matches panels by the transform they are attached to and takes the last one
        // FindObjectsOfType returns; gives null when the speaker has no bubble.
        return Object.FindObjectsOfType<ChatPanel>().LastOrDefault(p => p._object == speaker.transform);
    }

    [Fact]
    public void TalkButtonGreetsAnNpcWhoRepliesInABubbleOverHim()
    {
        GameObject npc = ChatLevel(3, "Neighbour", "NPC");
        // Entering the NPC's trigger makes the talk button appear.
        Send(Im, "OnTriggerEnter", npc.GetComponent<Collider>());
        Assert.True(refs.Talk.activeSelf);

        Press("talk", refs.Talk);
        Assert.False(refs.Talk.activeSelf);
        Assert.True(Im.talking);
        Engine.Frame();
        // Finds the greeting the player said by its text; that index picks the matching positive
        // reply below.
        int greeting = Lines.Greetings.FindIndex(d => d.my_Dialouge == Bubble(Player)._text.text);
        Assert.Equal(3, Lines.Greetings.Count);
        Assert.True(greeting >= 0);
        Assert.True(npc.GetComponent<ChatBehaviour>().isBusy);

        // After 3 s the NPC has answered, either with the positive reply at the greeting's index
        // or with any one of the negative replies.
        Engine.Run(3f);
        ChatPanel reply = Bubble(npc);
        Assert.True(reply._text.text == Lines.Greet_Positive_Replies[greeting].my_Dialouge
            || Lines.Greet_Negative_Replies.Any(d => d.my_Dialouge == reply._text.text));
        Vector3 view = Camera.main.WorldToViewportPoint(npc.transform.position);
        Vector2 at = ((RectTransform)reply.transform).anchoredPosition;
        // Expected bubble x is the viewport x plus 0.1, scaled by the 800-wide bubble and shifted
        // by half its width. For example, view.x 0.5 gives 0.6 * 800 - 400 = 80. For y, view.y 0.5
        // gives 0.5 * 600 - 300 = 0, with no offset.
        Assert.Equal((view.x + 0.1f) * 800 - 400, at.x, 2);
        Assert.Equal(view.y * 600 - 300, at.y, 2);

        // 5.1 s more ends the conversation: the NPC is no longer busy, the player is no longer
        // talking and no bubbles are left.
        Engine.Run(5.1f);
        Assert.False(npc.GetComponent<ChatBehaviour>().isBusy);
        Assert.False(Im.talking);
        Assert.Empty(Object.FindObjectsOfType<ChatPanel>());
    }

    [Fact]
    public void HelpButtonAsksTheLevelsQuestionAndTheNpcAnswersIt()
    {
        GameObject npc = ChatLevel(18, "Gardener", "NPC");
        Send(Im, "OnTriggerEnter", npc.GetComponent<Collider>());
        // The help button is switched on by hand before being pressed.
        refs.HelpButton.SetActive(true);

        Press("help", refs.HelpButton);
        Assert.False(refs.HelpButton.activeSelf);
        Engine.Frame();
        Assert.Equal("I want to make breakfast for the family. Where do I start?", Bubble(Player)._text.text);
        Engine.Run(3f);
        Assert.Equal("Put the pan on the stove and cook, then take the breakfast to the table.", Bubble(npc)._text.text);
        Engine.Run(5.1f);
        Assert.False(Im.talking);
    }

    [Fact]
    public void FamilyButtonOffersQuestionsAndTheChosenOneIsAnswered()
    {
        GameObject girl = ChatLevel(6, "VirtualKidsGirl", "Family");
        Send(Im, "OnTriggerEnter", girl.GetComponent<Collider>());
        Assert.True(refs.TalkFamily.activeSelf);

        Press("talkFamily", refs.TalkFamily);
        Assert.False(refs.TalkFamily.activeSelf);
        // The girl is marked busy as soon as the family button is pressed, before the questions
        // appear.
        Assert.True(girl.GetComponent<ChatBehaviour>().isBusy);
        Engine.Frame();
        var questions = Object.FindObjectOfType<ChatSelectionPannel>();
        // The offered questions are the first three entries of Girl_Ques, in order.
        Assert.Equal(Lines.Girl_Ques.Take(3).Select(q => q.girl_Questions), questions.dailogText.Select(t => t.text));

        // Choosing index 2 closes the question panel; the player then says Girl_Ques[2] and the
        // girl answers with Girl_Ans2[2].
        questions.OnDailogClick(2);
        Engine.Frame();
        Assert.Null(Object.FindObjectOfType<ChatSelectionPannel>());
        Assert.Equal(Lines.Girl_Ques[2].girl_Questions, Bubble(Player)._text.text);
        Engine.Run(3f);
        Assert.Equal(Lines.Girl_Ans2[2].girl_Questions, Bubble(girl)._text.text);
        // While answering, the girl looks at the player.
        Assert.Equal(Player.transform, girl.GetComponent<LookBehaviour>().target);
        Engine.Run(5.1f);
        Assert.False(girl.GetComponent<ChatBehaviour>().isBusy);
        Assert.False(Im.talking);
    }

    [Fact]
    public void ABullyGetsNoTalkButton()
    {
        GameObject bully = ChatLevel(3, "Bully", "NPC");
        // isBully is set after the level has started but before the trigger, so the interaction
        // manager sees it when the bully enters.
        bully.GetComponent<ChatBehaviour>().isBully = true;
        Send(Im, "OnTriggerEnter", bully.GetComponent<Collider>());
        Assert.False(refs.Talk.activeSelf);
        // The bully gets no button, and no conversation partner is recorded.
        Assert.Null(Im.ToTalk);
    }

    [Fact]
    public void FamilySpawnsAtItsPointsWithoutTheCharacterPlayed()
    {
        GameObject task = null;
        FamilyManager family = null;
        Build(() =>
        {
            task = Make("Task");
            // The task is registered as "FamilyTask" and each member under its short name.
            Engine.RegisterResource("FamilyTask", task);
            family = Make("FamilyManager").AddComponent<FamilyManager>();
            // There are four members, each with frequency 1; the "VirtualKids" prefix is what
            // appears in the clone names asserted below.
            family.populationObject = new[] { "Boy", "Girl", "Dad", "Mom" }.Select(n =>
            {
                var npc = Make("VirtualKids" + n);
                Engine.RegisterResource(n, npc);
                return new PopulationObject { NPC = npc, Frequency = 1 };
            }).ToArray();
            // Three spawn points at x 0, 1 and 2, z 5, which is one fewer than the members.
            family.spawnPositions = Enumerable.Range(0, 3).Select(i => Make("Spawn" + i).transform).ToList();
            for (int i = 0; i < 3; i++) family.spawnPositions[i].position = new Vector3(i, 0, 5);
        });
        Level(2, task);
        // The played character is set to Dad after the level has started.
        quest.AllLevels[0].current_player = PlayerTypes.Dad;
        // Nothing spawns in the first 2.9 s; by 3.1 s the family is there.
        Engine.Run(2.9f);
        Assert.Empty(family.family);

        Engine.Run(0.2f);
        // The played character is stored in PlayerPrefs under "PlayerChar", here as 2.
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerChar"));
        // Dad is skipped, so the remaining three members fill the three points. The points list is
        // emptied as they are used.
        Assert.Equal(new[] { "VirtualKidsBoy(Clone)", "VirtualKidsGirl(Clone)", "VirtualKidsMom(Clone)" }, family.family.Select(m => m.name));
        // The positions are sorted because the test does not fix which member takes which point.
        Assert.Equal(new float[] { 0, 1, 2 }, family.family.Select(m => m.transform.position.x).OrderBy(x => x));
        Assert.Empty(family.spawnPositions);
    }

    [Fact]
    public void TownPeopleSpawnWanderAndStopAwayFromThePlayer()
    {
        PopulationManager town = null;
        GameObject area = null, point = null;
        Build(() =>
        {
            // The townsman gets a "Flag" child and limits of 20 to 30 on both axes; these bound
            // where the flag is placed.
            var townsman = Person("Townsman", "NPC", Vector3.zero, typeof(NPCPopulation));
            Make("Flag", townsman.transform);
            townsman.GetComponent<NPCPopulation>().xLimmits = townsman.GetComponent<NPCPopulation>().yLimmits = new Vector2(20, 30);
            // The walker wanders on a navmesh within radius 10.
            var walker = Person("Walker", "NPC", Vector3.zero, typeof(WanderingAI), typeof(TriggerEnterScript));
            walker.GetComponent<WanderingAI>().enableNavmesh = true;
            walker.GetComponent<WanderingAI>().wanderRadius = 10;
            Engine.RegisterResource("Townsman", townsman);
            Engine.RegisterResource("Walker", walker);
            var spawner = Make("Spawner").AddComponent<PopulationSpawner>();
            spawner.targetPositions = Enumerable.Range(0, 3).Select(i => Make("Point" + i).transform).ToList();
            // Three spawn points at x 0, 5 and 10.
            for (int i = 0; i < 3; i++) spawner.targetPositions[i].position = new Vector3(5 * i, 0, 0);
            town = Make("Population").AddComponent<PopulationManager>();
            // Frequency 2 yields two townsmen and frequency 1 yields one walker, three people for
            // three points.
            town.populationObject = new[] { new PopulationObject { NPC = townsman, Frequency = 2 }, new PopulationObject { NPC = walker, Frequency = 1 } };
            // area stands in for the player's surroundings; point is a plain box trigger that the
            // walker runs into.
            area = Make("PlayerArea", null, typeof(SphereCollider), typeof(NPCSpawner));
            point = Make("PointAndTrigger", null, typeof(BoxCollider));
        });
        // One frame is enough to spawn everyone under the PopulationManager and use up all spawn
        // points.
        Engine.Frame();
        var people = town.GetComponentsInChildren<NPCPopulation>();
        var wanderer = town.GetComponentInChildren<WanderingAI>();
        Assert.Equal(2, people.Length);
        Assert.Empty(Object.FindObjectOfType<PopulationSpawner>().targetPositions);
        // The townsmen stand on distinct spawn points.
        Assert.Subset(new[] { 0f, 5f, 10f }.ToHashSet(), people.Select(p => p.transform.position.x).ToHashSet());
        Assert.NotEqual(people[0].transform.position, people[1].transform.position);

        // The player's area meets one townsman: he walks to a point within the town's limits.
        Send(area.GetComponent<NPCSpawner>(), "OnTriggerEnter", people[0].GetComponent<Collider>());
        // Records the other townsman's position and the walker's current newPos before time
        // advances.
        Vector3 start = people[1].transform.position, goal = Get<Vector3>(wanderer, "newPos");
        Engine.Run(3.1f);
        // The flag is found by name: "Townsman(Clone)" in the townsman's name is replaced with
        // "Flag".
        Vector3 flag = GameObject.Find(people[0].name.Replace("Townsman(Clone)", "Flag")).transform.position;
        Assert.InRange(flag.x, 20, 30);
        Assert.InRange(flag.z, 20, 30);
        // After 13 s more, the townsman in the area has reached his flag and the one outside has
        // not moved. The walker has also picked a new goal.
        Engine.Run(13f);
        Assert.True(Vector3.Distance(people[0].transform.position, flag) < 0.1f);
        Assert.Equal(start, people[1].transform.position);
        Assert.NotEqual(goal, Get<Vector3>(wanderer, "newPos"));

        // Leaving the area stops him; a walker reaching its point stands idle.
        Send(area.GetComponent<NPCSpawner>(), "OnTriggerExit", people[0].GetComponent<Collider>());
        // Leaving the area disables both his agent and his animator.
        Assert.False(people[0].GetComponent<NavMeshAgent>().enabled);
        Assert.False(people[0].GetComponent<Animator>().enabled);
        // Hitting the point trigger keeps the walker in place for at least the next second, with
        // Idle set.
        Send(wanderer, "OnTriggerEnter", point.GetComponent<Collider>());
        Vector3 stood = wanderer.transform.position;
        Engine.Run(1f);
        Assert.Equal(stood, wanderer.transform.position);
        Assert.True(wanderer.GetComponent<Animator>().GetBool("Idle"));

        // A townsman turns to look at another one entering his trigger.
        Send(people[1].GetComponent<LookBehaviour>(), "OnTriggerEnter", people[0].GetComponent<Collider>());
        Assert.Equal(people[0].transform, people[1].GetComponent<LookBehaviour>().target);
    }

    /// <summary>
    /// Like Person, but without a tag, position, chat or look, and with an optional parent.
    /// </summary>
    static GameObject Walker(string name, Transform parent, params System.Type[] more)
    {
        var go = Make(name, parent, typeof(Animator), typeof(NavMeshAgent), typeof(CapsuleCollider));
        foreach (var t in more) go.AddComponent(t);
        return go;
    }

    [Fact]
    public void TheGirlWalksToHerStartThenFollowsThePlayer()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("WinterTask");
            var girl = Walker("Girl", task.transform, typeof(NPCFollow));
            // The girl starts at z 8 and her start point is at z 3, 5 units away.
            girl.transform.position = new Vector3(0, 0, 8);
            Make("CamPosition", girl.transform);
            girl.GetComponent<NPCFollow>().startTarget = Make("StartPoint", task.transform, typeof(BoxCollider)).transform;
            girl.GetComponent<NPCFollow>().startTarget.position = new Vector3(0, 0, 3);
            Engine.RegisterResource("WinterTask", task);
        });
        Level(0, task);
        // The follow point sits 1 unit to the player's left in local space; the girl ends up
        // exactly there.
        Make("GirlFollowPoint", refs.players[0].transform).transform.localPosition = new Vector3(-1, 0, 0);
        Engine.RegisterResource("Player", refs.players[0]);
        var tutorial = SingletonForScripts<TutorialManager>.Instance;
        // Adds a Box child under the tutorial's dialog before the level runs.
        Make("Box", tutorial.Dialog.transform);
        Engine.Run(0.2f);
        var girlFollow = Object.FindObjectOfType<NPCFollow>();
        Transform girlT = girlFollow.transform;
        // While the girl walks to her start point, the camera follows her CamPosition child.
        Assert.Equal(girlT.Find("CamPosition"), Camera.main.GetComponent<SmoothFollow>().target);

        Engine.Run(1.5f);
        // 1.5 s is enough for her to cover the 5 units to the start point.
        Assert.Equal(new Vector3(0, 0, 3), girlT.position);
        Send(girlFollow, "OnTriggerEnter", GameObject.Find("StartPoint").GetComponent<Collider>());
        // Reaching the start point shows her line in the tutorial dialog, and 4.1 s later
        // startTarget is cleared.
        Assert.Equal("Mom its cold outside. Get me some warm clothes", tutorial.Dialog_Text.text);
        Engine.Run(4.1f);
        Assert.Null(girlFollow.startTarget);

        // Moving the player 10 units away makes her follow. Measured over one second each, she
        // covers 1.4 units walking and 3.5 units running.
        Player.transform.position = new Vector3(10, 0, 3);
        Engine.Run(0.5f);
        Vector3 was = girlT.position;
        Engine.Run(1f);
        Assert.True(girlT.GetComponent<Animator>().GetBool("ToWalking"));
        Assert.Equal(1.4f, Vector3.Distance(was, girlT.position), 3);
        Player.GetComponent<PlayerController>().isRun = true;
        was = girlT.position;
        Engine.Run(1f);
        Assert.True(girlT.GetComponent<Animator>().GetBool("ToRunning"));
        Assert.Equal(3.5f, Vector3.Distance(was, girlT.position), 3);
        // After 2 s more she stands exactly on the follow point and running is switched off.
        Engine.Run(2f);
        Assert.Equal(Player.transform.Find("GirlFollowPoint").position, girlT.position);
        Assert.False(girlT.GetComponent<Animator>().GetBool("ToRunning"));
    }

    [Fact]
    public void AParkNeighbourFollowsWalkingOrRunningAsThePlayerDoes()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("ParkTask");
            // The neighbour's target, ParkPos, is placed at x 10.
            Walker("Neighbour", task.transform, typeof(NPC_Follow_Level5)).GetComponent<NPC_Follow_Level5>().target = Make("ParkPos", task.transform).transform;
            task.transform.Find("ParkPos").position = new Vector3(10, 0, 0);
            Engine.RegisterResource("ParkTask", task);
        });
        Level(4, task);
        Engine.Run(0.2f);
        var neighbour = Object.FindObjectOfType<NPC_Follow_Level5>();
        var anim = neighbour.GetComponent<Animator>();
        // Following starts only once follow is set.
        neighbour.follow = true;
        Engine.Run(1f);
        Assert.True(anim.GetBool("Walk"));
        // Walking covers 2 units in the first second.
        Assert.Equal(2f, neighbour.transform.position.x, 2);

        Player.GetComponent<PlayerController>().isRun = true;
        Engine.Run(1f);
        Assert.True(anim.GetBool("Run"));
        // Running adds 3.5 units in the next second, so 2 + 3.5 = 5.5.
        Assert.Equal(5.5f, neighbour.transform.position.x, 2);
        Engine.Run(2f);
        Assert.False(anim.GetBool("Run"));
        // Within 2 more seconds he stops between x 9.5 and 10, near ParkPos, with Run switched
        // off.
        Assert.InRange(neighbour.transform.position.x, 9.5f, 10f);
    }

    [Fact]
    public void ANeighbourWalksHisPointsAndCallsOutAtTheLast()
    {
        NpcWalk walker = null;
        Build(() =>
        {
            walker = Walker("OldMan", null, typeof(AudioSource), typeof(NpcWalk)).GetComponent<NpcWalk>();
            var path = Make("Path").transform;
            // The path parent is moved to x 1, but the points are placed by world position, so
            // they stay at (0,0,2) and (4,0,2).
            path.position = new Vector3(1, 0, 0);
            walker.Positions = new[] { new Vector3(0, 0, 2), new Vector3(4, 0, 2) }.Select(p => { var t = Make("Point", path).transform; t.position = p; return t; }).ToArray();
        });
        Engine.Run(0.5f);
        // While walking, motion is 1; at the last point it drops to 0 and the audio plays.
        Assert.Equal(1f, walker.GetComponent<Animator>().GetFloat("motion"));
        Engine.Run(3f);
        Assert.InRange(Vector3.Distance(walker.transform.position, new Vector3(4, 0, 2)), 0, 0.3f);
        Assert.Equal(0f, walker.GetComponent<Animator>().GetFloat("motion"));
        Assert.True(walker.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AnAnimalWalksToARandomPointNearItWaitsThenWalksOn()
    {
        GameObject cat = null;
        Build(() => cat = Walker("Cat", null, typeof(AnimalsWalk)));
        Engine.Frame();
        var anim = cat.GetComponent<Animator>();
        // The first destination is read after one frame and must be 0.5 to 10 units from the
        // origin.
        Vector3 goal = cat.GetComponent<NavMeshAgent>().destination;
        Assert.Equal(1f, anim.GetFloat("motion"));
        Assert.InRange(goal.magnitude, 0.5f, 10f);
        // This is the time to reach the goal at 3.5 units per second plus a 0.1 s margin; for
        // example, a goal 7 units away gives 2.1 s.
        Engine.Run(goal.magnitude / 3.5f + 0.1f);
        Assert.Equal(goal, cat.transform.position);
        Assert.Equal(0f, anim.GetFloat("motion"));
        // After waiting up to 5 s, the cat heads for a different point.
        Engine.Run(5f);
        Assert.NotEqual(goal, cat.GetComponent<NavMeshAgent>().destination);
    }

    [Fact]
    public void MomWalksHerPathIntoTheBusWhichLeavesAndEndsTheTask()
    {
        GameObject task = null;
        Build(() =>
        {
            task = Make("BusTask");
            var manager = Make("Level18Manager", task.transform).AddComponent<Level18Manager>();
            manager.lookatCam = Make("LookCam", task.transform).AddComponent<UnityStandardAssets.Cameras.LookatTarget>();
            manager.bus = Make("Bus", task.transform);
            var bus = manager.bus.AddComponent<BusController>();
            bus.speed = 1;
            // Keys at (0,0) and (1,1), each with tangents of 1, make the curve a straight line.
            bus.curve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
            bus.tyres = new Transform[0];
            bus.StartPosition = Make("BusStart", task.transform).transform;
            bus.MidPositionPosition = Make("BusStop", task.transform).transform;
            bus.EndPosition = Make("BusEnd", task.transform).transform;
            bus.StartPosition.position = new Vector3(-10, 0, 0);
            bus.EndPosition.position = new Vector3(20, 0, 0);
            manager.NpcMom = Make("Mom", task.transform, typeof(Animator));
            var path = manager.NpcMom.AddComponent<MoveAtPath>();
            path.speed = 2;
            path.path = new[] { new Vector3(0, 0, 4), new Vector3(0, 0, 0) }.Select(p => { var t = Make("Path", task.transform).transform; t.position = p; return t; }).ToArray();
            // Mom starts at (4,0,4). The path runs 4 units to (0,0,4) and then 4 more to (0,0,0),
            // 8 units in all, taking about 4 s at speed 2.
            manager.NpcMom.transform.position = new Vector3(4, 0, 4);
            Engine.RegisterResource("BusTask", task);
        });
        Level(17, task);
        // After 1.3 s she is walking along the path.
        Engine.Run(1.3f);
        var mom = Object.FindObjectOfType<MoveAtPath>();
        Assert.True(mom.enableMove);
        Assert.True(mom.GetComponent<Animator>().GetBool("Walk"));

        // By then she has stopped, is parented to the bus, and the task counter is still 0.
        Engine.Run(4f);
        Assert.False(mom.enableMove);
        Assert.Equal(GameObject.Find("Bus").transform, mom.transform.parent);
        Assert.Equal(0, TaskNumber);
        // Within 3 more seconds the bus has carried her past x 5 and the task counter reaches 1.
        Engine.Run(3f);
        Assert.Equal(1, TaskNumber);
        Assert.True(mom.transform.position.x > 5);
    }
}
