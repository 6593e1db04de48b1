// The host side of the engine stand-in (not part of Unity's API): the scene's objects, the
// frame loop that sends Unity's messages, coroutines, Invoke, Destroy and scene loading. The
// example and the tests drive it; nothing in src/ calls it. After Update, the frame also steps the
// engine's own components that act by themselves (IFrameStep: NavMeshAgent, Animator), when their
// object is active and they are enabled, as Unity's animation and navigation updates run before
// LateUpdate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    // An engine component that acts each frame by itself (not a MonoBehaviour message).
    internal interface IFrameStep { void EngineUpdate(); }

    public static class Engine
    {
        /// <summary>
        /// Each Frame passes this one step to Time.Advance and, while timeScale is above zero,
        /// sends FixedUpdate exactly once. Unity sizes frames by real time and runs FixedUpdate
        /// zero or several times per frame to keep up with fixedDeltaTime.
        /// </summary>
        public const float Step = 0.02f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static int loading;
        internal static string activeScene = "";

        /// <summary>Everything the game logged, in order ("Error: ..." and "Warning: ..." marked).</summary>
        public static readonly List<string> Logs = new List<string>();
        /// <summary>Exceptions thrown by the game's messages; as in Unity, they are logged and play goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Called with each line the game logs.</summary>
        public static Action<string> OnLog;

        class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }
        enum Phase { Fixed, Update, EndOfFrame }
        static Phase phase = Phase.Update;

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            // What the teardown's OnDestroy spawned is cleaned up too, as Unity does on closing a scene.
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); loads.Clear();
            scenes.Clear(); resources.Clear(); Logs.Clear(); Exceptions.Clear();
            loading = 0; activeScene = "";
            Time.ResetClock();
            PlayerPrefs.DeleteAll();
            Input.Clear(true);
            // InitState(0) makes every Reset replay the same random sequence. Unity seeds its
            // generator differently at each start.
            Physics.Reset(); Screen.Reset(); QualitySettings.Reset(); UnityEngine.Random.InitState(0);
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Makes obj what Resources.Load(path) returns. A GameObject becomes an asset (a prefab):
        /// it leaves the scene, gets no messages and is found by no lookup.</summary>
        public static void RegisterResource(string path, Object obj)
        {
            resources[path] = obj;
            if (obj is GameObject go) MakeAsset(go);
        }
        internal static void MakeAsset(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (Transform c in go.transform) MakeAsset(c.gameObject);
        }

        /// <summary>Loads a registered scene now, as Unity opens the first scene.</summary>
        public static void Load(string scene) { LoadNow(scene); }

        /// <summary>Builds objects as a scene file would: Awake and OnEnable run once build returns.</summary>
        public static void Build(Action build)
        {
            loading++;
            try { build(); }
            finally { loading--; }
            if (loading == 0) foreach (GameObject go in objects.ToArray()) Started(go);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - Step / 2; t += Step) Frame();
        }

        public static void Frame()
        {
            Time.Advance(Step);
            if (Time.timeScale > 0f)
            {
                phase = Phase.Fixed;
                RunStarts();
                Send("FixedUpdate");
                ResumeCoroutines();
            }
            phase = Phase.Update;
            RunStarts();
            Send("Update");
            ResumeCoroutines();
            RunInvokes();
            StepComponents();
            Send("LateUpdate");
            phase = Phase.EndOfFrame;
            ResumeCoroutines();
            phase = Phase.Update;
            RunDestroys();
            RunLoads();
            Input.Clear(false);
        }

        // Input setters, read by UnityEngine.Input this frame.
        public static void KeyDown(KeyCode key) { Input.keysDown.Add(key); Input.keysHeld.Add(key); }
        public static void KeyHeld(KeyCode key, bool held) { if (held) Input.keysHeld.Add(key); else Input.keysHeld.Remove(key); }
        public static void KeyUp(KeyCode key) { Input.keysUp.Add(key); Input.keysHeld.Remove(key); }
        public static void MousePosition(Vector3 position) { Input.mousePositionField = position; }
        public static void MouseDown(int button) { Input.mouseDown.Add(button); Input.mouseHeld.Add(button); }
        public static void MouseUp(int button) { Input.mouseUp.Add(button); Input.mouseHeld.Remove(button); }
        public static void Axis(string name, float value) { Input.axes[name] = value; }
        public static void ButtonDown(string name) { Input.buttonsDown.Add(name); Input.buttonsHeld.Add(name); }
        public static void ButtonHeld(string name, bool held) { if (held) Input.buttonsHeld.Add(name); else Input.buttonsHeld.Remove(name); }
        public static void ButtonUp(string name) { Input.buttonsUp.Add(name); Input.buttonsHeld.Remove(name); }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed); }

        internal static void Log(string line)
        {
            Logs.Add(line);
            OnLog?.Invoke(line);
        }
        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Exceptions.Add(e);
            // Only the exception's type name and message reach the log, without the stack trace
            // that Unity's console shows.
            Log("Exception: " + e.GetType().Name + ": " + e.Message);
        }

        // Lifecycle ---------------------------------------------------------------------------

        internal static void Started(GameObject go)
        {
            if (loading > 0 || go.isAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Awaken(c);
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) Started(child.gameObject);
        }
        internal static void Started(Component c)
        {
            if (loading == 0 && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) Awaken(c);
        }
        static void Awaken(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            if (c is AudioSource a && a.enabled) a.EnabledChanged(true);
            if (!(c is MonoBehaviour mb)) return;
            CallMessage(mb, "Awake", null, false);
            if (mb.enabledField && !mb.destroyed && mb.gameObject.activeInHierarchy) CallMessage(mb, "OnEnable", null, false);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (loading > 0 || go.isAsset) return;
            foreach (Component c in go.components.ToArray())
            {
                if (nowActive && !c.awoken) Awaken(c);
                else if (c is AudioSource a && c.awoken && a.enabled) a.EnabledChanged(nowActive);
                else if (c is MonoBehaviour mb && c.awoken && mb.enabledField)
                {
                    if (!nowActive) StopCoroutines(mb, co => true);
                    CallMessage(mb, nowActive ? "OnEnable" : "OnDisable", null, false);
                }
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (b is MonoBehaviour mb && !b.gameObject.isAsset) CallMessage(mb, value ? "OnEnable" : "OnDisable", null, false);
            if (b is AudioSource a && !b.gameObject.isAsset) a.EnabledChanged(value);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Live())
                if (!mb.started)
                {
                    mb.started = true;
                    CallMessage(mb, "Start", null, false);
                }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed && mb.enabledField && go.activeInHierarchy) yield return mb;
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.started) CallMessage(mb, message, null, false);
        }

        static void StepComponents()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is IFrameStep s && c.awoken && !c.destroyed && !(c is Behaviour b && !b.enabledField) && go.activeInHierarchy)
                    {
                        try { s.EngineUpdate(); }
                        catch (Exception e) { Report(e); }
                    }
            }
        }

        internal static MethodInfo FindMessage(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            if (messages.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= args)
                    .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            return messages[key] = found;
        }

        /// <summary>Calls the message as Unity does: found by name, private ones included; an
        /// IEnumerator result starts a coroutine. Returns whether the receiver has it.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            MethodInfo m = FindMessage(mb.GetType(), name, 1);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
            catch (Exception e) { Report(e); }
            return true;
        }

        // Coroutines and Invoke -----------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        static void Resume(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { Finish(co); return; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); Finish(co); return; }
                if (!moved) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y; co.waitTime = Time.time; co.waitRealtime = Time.unscaledTime;
                co.waitFrame = Time.frameCount; co.waitPhase = (int)phase;
                return;
            }
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        static bool Ready(Coroutine co)
        {
            bool later = Time.frameCount > co.waitFrame;
            switch (co.wait)
            {
                case WaitForEndOfFrame _: return phase == Phase.EndOfFrame && (later || co.waitPhase != (int)Phase.EndOfFrame);
                case WaitForFixedUpdate _: return phase == Phase.Fixed && later;
                case WaitForSeconds w: return phase == Phase.Update && later && Time.time - co.waitTime >= w.seconds - 1e-4f;
                case WaitForSecondsRealtime r: return phase == Phase.Update && later && Time.unscaledTime - co.waitRealtime >= r.time - 1e-4f;
                case Coroutine c: return phase == Phase.Update && c.done;
                case AsyncOperation op: return phase == Phase.Update && op.isDone;
                default: return phase == Phase.Update && later;
            }
        }

        static void ResumeCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co)) Resume(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)owner && which(co)) Finish(co);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));
        }
        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.time - 1e-4f) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.repeat < 0f) invokes.Remove(i);
                else i.time += Math.Max(i.repeat, Step);
                if (!CallMessage(i.owner, i.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        // Destroy and scenes ----------------------------------------------------------------

        internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
                if (Time.time >= d.Value - 1e-4f)
                {
                    destroys.Remove(d);
                    if (!d.Key.destroyed) DestroyNow(d.Key);
                }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Subtree(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray()) Retire(c, g.activeInHierarchy);
                go.transform.DetachFromParent();
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                Retire(c, c.gameObject.activeInHierarchy);
                c.destroyed = true;
                c.gameObject.RemoveComponent(c);
            }
            else obj.destroyed = true;
        }

        static void Subtree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform) Subtree(child.gameObject, all);
        }

        static void Retire(Component c, bool active)
        {
            if (!(c is MonoBehaviour mb) || !mb.awoken || mb.destroyed) return;
            if (active && mb.enabledField) CallMessage(mb, "OnDisable", null, false);
            CallMessage(mb, "OnDestroy", null, false);
            StopCoroutines(mb, co => true);
            CancelInvoke(mb, null);
        }

        internal static AsyncOperation QueueLoad(string scene, bool allow)
        {
            var op = new AsyncOperation { scene = scene, allowSceneActivation = allow };
            loads.Add(op);
            return op;
        }

        static void RunLoads()
        {
            foreach (AsyncOperation op in loads.ToArray())
                if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    LoadNow(op.scene);
                    op.Complete();
                }
        }

        static void LoadNow(string scene)
        {
            if (!scenes.TryGetValue(scene, out Action build))
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            activeScene = scene;
            Time.LevelLoaded();
            Build(build);
        }
    }
}
