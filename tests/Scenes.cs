// Shared scene-building helpers: each test builds its job's scene in code, as the scene file would.
using System;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Engine.Reset();
        Constants.selectedLevel = 0;
        Constants.newLevelOrder = 0;
        UserPrefs.LevelsStars = new int[19];
    }

    public void Dispose() { }

    /// <summary>Builds objects as a scene file would: their Awake and OnEnable run once build returns.</summary>
    protected static void Build(Action build) { Engine.Build(build); }

    /// <summary>A new object with the given components, at the root or under parent.</summary>
    protected static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>A prefab: an asset that Resources.Load(path) returns and that is not in the scene.</summary>
    protected static GameObject Prefab(string path, params Type[] components)
    {
        var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), components);
        Engine.RegisterResource(path, go);
        return go;
    }

    /// <summary>Sets an Inspector field, private ones included.</summary>
    protected static void Set(object target, string field, object value)
    {
        Field(target.GetType(), field).SetValue(target, value);
    }

    protected static T Get<T>(object target, string field)
    {
        return (T)Field(target.GetType(), field).GetValue(target);
    }

    static FieldInfo Field(Type type, string field)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new MissingFieldException(type.Name, field);
    }

    /// <summary>Sends a message as Unity or an animation event would (private handlers included).</summary>
    protected static void Send(Component target, string message, object arg = null)
    {
        target.gameObject.SendMessage(message, arg, SendMessageOptions.RequireReceiver);
    }
}
