// Shared helpers for the jobs that run inside a level: the level's managers and the player, built
// in code as the level's scene and the player prefab would hold them.
using System;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class LevelTest : SceneTest
{
    protected QuestSystem quest;
    protected References refs;

    /// <summary>
    /// Fills the component's unassigned Inspector fields as the scene does: a GameObject field gets
    /// a hidden child object, an engine component field a child holding that component, a Sprite
    /// field a blank sprite.
    /// </summary>
    protected static T Wire<T>(T c) where T : Component
    {
        for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) as UnityEngine.Object) continue;
                if (f.FieldType == typeof(GameObject))
                {
                    var go = Make(f.Name, c.transform);
                    go.SetActive(false);
                    f.SetValue(c, go);
                }
                else if (f.FieldType == typeof(Transform)) f.SetValue(c, Make(f.Name, c.transform).transform);
                else if (f.FieldType == typeof(Sprite)) f.SetValue(c, Blank());
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(GameObject).Assembly)
                    f.SetValue(c, Make(f.Name, c.transform).AddComponent(f.FieldType));
            }
        return c;
    }

    protected static Sprite Blank() { return Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f)); }

    /// <summary>An action button's press as the UI makes it: the button is selected, then its
    /// onClick calls MenuItemInteraction.OnButtonPress.</summary>
    protected static void Press(string action, GameObject button)
    {
        EventSystem.current.SetSelectedGameObject(button);
        UnityEngine.Object.FindObjectOfType<MenuItemInteraction>().OnButtonPress(action);
    }

    /// <summary>A finger drags the item to (x, 0) on the screen and lets go.</summary>
    protected static void Drag(TouchDragListener item, float x)
    {
        var e = new PointerEventData(null) { position = new Vector2(x, 0) };
        item.OnBeginDrag(e); item.OnDrag(e); item.OnEndDrag(e);
    }

    /// <summary>
    /// The player prefab: the three character models, hand slots, animator, controller and the
    /// interaction scripts.
    /// </summary>
    protected static GameObject PlayerPrefab()
    {
        var p = new GameObject("Player", typeof(CharacterController), typeof(Animator)) { tag = "Player" };
        var pc = p.AddComponent<PlayerController>();
        var hands = p.AddComponent<HandPosition>();
        p.AddComponent<InteractionManager>();
        p.AddComponent<CharacterIK>();
        Wire(p.AddComponent<PlayerParticleSystem>());
        pc.players = Enumerable.Range(0, 3).Select(i => Make("Model" + i, p.transform)).ToArray();
        foreach (GameObject m in pc.players) m.SetActive(false);
        pc.playerAvatar = new Avatar[3];
        pc.handPos = Enumerable.Range(0, 6).Select(i => Make("Hand" + i, p.transform).transform).ToArray();
        hands.PositionforBowl = Make("PositionforBowl", pc.handPos[1]).transform;
        pc.CamFollow = Make("CamFollow", p.transform).transform;
        pc.handArrow = Make("HandArrow", p.transform);
        Engine.RegisterResource("Player", p);
        return p;
    }

    /// <summary>
    /// A level whose mission runs the given task prefabs: QuestSystem, References with the player
    /// prefab and its start position, the tutorial and objective managers, the cameras, the menu
    /// bar and the managers kept across scenes. Awake runs when it returns; the mission starts
    /// 0.1 s later.
    /// </summary>
    protected void Level(int level, params GameObject[] tasks)
    {
        Constants.selectedLevel = level;
        Build(() =>
        {
            GameObject player = PlayerPrefab();
            for (int i = 0; i < tasks.Length; i++)
            {
                if (!tasks[i].transform.Find("CamPosition1")) Make("CamPosition1", tasks[i].transform);
                Engine.RegisterResource("Task" + i, tasks[i]);
            }
            Make("EventSystem", null, typeof(EventSystem));
            Make("Camshow", null, typeof(Camera));
            var cam = Make("Main Camera", null, typeof(Camera), typeof(SmoothFollow));
            cam.tag = "MainCamera";
            Make("MenuBar", null, typeof(CanvasGroup)).tag = "MenuBar";
            var game = Wire(Make("GameManager").AddComponent<GameManager>());
            Make("SoundManager").AddComponent<SoundManager>().gamePlayEffectsSource = game.gameObject.AddComponent<AudioSource>();
            refs = Wire(Make("References").AddComponent<References>());
            refs.players = new[] { player };
            refs.playerPositions = new[] { Make("Start").transform };
            var hints = Make("TutorialManager").AddComponent<TutorialManager>();
            hints.Dialog = Make("Dialog", hints.transform);
            Make("Bubble", hints.Dialog.transform).SetActive(false);
            Wire(hints);
            var objectives = Make("ObjectiveManager", null, typeof(RectTransform), typeof(ITweenMagic)).AddComponent<ObjectiveManager>();
            objectives.closeButton = Make("Close", objectives.transform, typeof(RectTransform), typeof(Image), typeof(Animator));
            Wire(objectives);
            objectives.Objective.SetActive(true);
            Make("Menu").AddComponent<MenuItemInteraction>();
            quest = Wire(Make("QuestSystem").AddComponent<QuestSystem>());
            quest.currentTask = null;
            var description = Make("MissionTypeWriter", null, typeof(Canvas));
            Set(Wire(description.AddComponent<MissionTypeWriterController>()), "levelPrintText", Make("Text").AddComponent<Text>());
            Engine.RegisterResource("Description", description);
            quest.MissionDiscription = description;
            quest.AllLevels = new[] { new QuestSystem.Mission { LevelTask = tasks.Select(t => new QuestSystem.Task { TaskPrefab = t, TaskText = t.name, CamPosition = new System.Collections.Generic.List<Transform>() }).ToArray() } };
        });
    }

    protected GameObject Player { get { return GameObject.FindWithTag("Player"); } }
    protected int TaskNumber { get { return Get<int>(quest, "taskNumber"); } }
    protected GameManager Game { get { return SingeltonBase<GameManager>.Instance; } }
}
