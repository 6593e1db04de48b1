using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class PeopleTests : LevelTest
{
    ChatManager chat;

    Dialouges.Data Lines { get { return chat.GetComponent<Dialouges>().Game_Dialouges; } }
    InteractionManager Im { get { return Player.GetComponent<InteractionManager>(); } }

    /// <summary>A character the player can talk to: collider, animator, agent, chat and look.</summary>
    static GameObject Person(string name, string tag, Vector3 at, params System.Type[] more)
    {
        var go = Make(name, null, typeof(CapsuleCollider), typeof(Animator), typeof(NavMeshAgent), typeof(ChatBehaviour), typeof(LookBehaviour));
        foreach (var t in more) go.AddComponent(t);
        go.tag = tag;
        go.transform.position = at;
        return go;
    }

    static Text Label(Transform parent) { return Make("Text", parent, typeof(RectTransform)).AddComponent<Text>(); }

    /// <summary>A running level whose player can talk, with the chat manager, its bubble and question prefabs.</summary>
    GameObject ChatLevel(int level, string name, string tag)
    {
        GameObject task = null, speaker = null;
        Build(() => { task = Make("Task"); Engine.RegisterResource("ChatTask", task); });
        Level(level, task);
        refs.players[0].AddComponent<TalkingBehaviour>();
        Build(() =>
        {
            chat = Make("ChatManager").AddComponent<ChatManager>();
            chat.gameObject.AddComponent<Dialouges>();
            chat.Dialog = Make("Bubble", null, typeof(RectTransform), typeof(Canvas));
            ((RectTransform)chat.Dialog.transform).sizeDelta = new Vector2(800, 600);
            var panel = Make("Panel", chat.Dialog.transform, typeof(RectTransform)).AddComponent<ChatPanel>();
            panel.distanceY = 0.1f;
            panel._text = Label(panel.transform);
            Engine.RegisterResource("Bubble", chat.Dialog);
            chat.SelectDialog = Make("Questions", null, typeof(RectTransform), typeof(Canvas));
            var select = Make("Panel", chat.SelectDialog.transform, typeof(RectTransform)).AddComponent<ChatSelectionPannel>();
            select.dailogText = Enumerable.Range(0, 3).Select(i => Label(select.transform)).ToArray();
            Engine.RegisterResource("Questions", chat.SelectDialog);
            speaker = Person(name, tag, new Vector3(1, 0, 4));
        });
        Engine.Run(0.2f);
        return speaker;
    }

    static ChatPanel Bubble(GameObject speaker)
    {
        return Object.FindObjectsOfType<ChatPanel>().LastOrDefault(p => p._object == speaker.transform);
    }

    [Fact]
    public void TalkButtonGreetsAnNpcWhoRepliesInABubbleOverHim()
    {
        GameObject npc = ChatLevel(3, "Neighbour", "NPC");
        Send(Im, "OnTriggerEnter", npc.GetComponent<Collider>());
        Assert.True(refs.Talk.activeSelf);

        Press("talk", refs.Talk);
        Assert.False(refs.Talk.activeSelf);
        Assert.True(Im.talking);
        Engine.Frame();
        int greeting = Lines.Greetings.FindIndex(d => d.my_Dialouge == Bubble(Player)._text.text);
        Assert.Equal(3, Lines.Greetings.Count);
        Assert.True(greeting >= 0);
        Assert.True(npc.GetComponent<ChatBehaviour>().isBusy);

        Engine.Run(3f);
        ChatPanel reply = Bubble(npc);
        Assert.True(reply._text.text == Lines.Greet_Positive_Replies[greeting].my_Dialouge
            || Lines.Greet_Negative_Replies.Any(d => d.my_Dialouge == reply._text.text));
        Vector3 view = Camera.main.WorldToViewportPoint(npc.transform.position);
        Vector2 at = ((RectTransform)reply.transform).anchoredPosition;
        Assert.Equal((view.x + 0.1f) * 800 - 400, at.x, 2);
        Assert.Equal(view.y * 600 - 300, at.y, 2);

        Engine.Run(5.1f);
        Assert.False(npc.GetComponent<ChatBehaviour>().isBusy);
        Assert.False(Im.talking);
        Assert.Empty(Object.FindObjectsOfType<ChatPanel>());
    }

    [Fact]
    public void HelpButtonAsksTheLevelsQuestionAndTheNpcAnswersIt()
    {
        GameObject npc = ChatLevel(1, "Gardener", "NPC");
        Send(Im, "OnTriggerEnter", npc.GetComponent<Collider>());
        refs.HelpButton.SetActive(true);

        Press("help", refs.HelpButton);
        Assert.False(refs.HelpButton.activeSelf);
        Engine.Frame();
        Assert.Equal("Where can I find some clovers?", Bubble(Player)._text.text);
        Engine.Run(3f);
        Assert.Equal("Look near the plants. Clovers grow there.", Bubble(npc)._text.text);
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
        Assert.True(girl.GetComponent<ChatBehaviour>().isBusy);
        Engine.Frame();
        var questions = Object.FindObjectOfType<ChatSelectionPannel>();
        Assert.Equal(Lines.Girl_Ques.Take(3).Select(q => q.girl_Questions), questions.dailogText.Select(t => t.text));

        questions.OnDailogClick(2);
        Engine.Frame();
        Assert.Null(Object.FindObjectOfType<ChatSelectionPannel>());
        Assert.Equal(Lines.Girl_Ques[2].girl_Questions, Bubble(Player)._text.text);
        Engine.Run(3f);
        Assert.Equal(Lines.Girl_Ans2[2].girl_Questions, Bubble(girl)._text.text);
        Assert.Equal(Player.transform.position.x, girl.GetComponent<LookBehaviour>().target.position.x);
        Engine.Run(5.1f);
        Assert.False(girl.GetComponent<ChatBehaviour>().isBusy);
        Assert.False(Im.talking);
    }

    [Fact]
    public void ABullyGetsNoTalkButton()
    {
        GameObject bully = ChatLevel(3, "Bully", "NPC");
        bully.GetComponent<ChatBehaviour>().isBully = true;
        Send(Im, "OnTriggerEnter", bully.GetComponent<Collider>());
        Assert.False(refs.Talk.activeSelf);
        Assert.Null(Im.ToTalk);
    }
}
