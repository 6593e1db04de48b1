// Stand-in for Unity's animation: there is no controller graph and no clip is sampled. An Animator
// keeps its parameters (a trigger is a bool that stays set until ResetTrigger, as nothing consumes
// it) and the state each layer plays, set by Play; no transition runs and the state time stays
// where Play put it. The host attaches StateMachineBehaviours with AddBehaviour (to one state or to
// all): Play calls OnStateExit for the old state and OnStateEnter for the new one, and each frame
// (after Update) OnStateUpdate runs for the current states, and OnAnimatorIK when the host sets
// ikPass (the layer's IK Pass). IK goals and look-at are kept, with no
// solver. AnimationCurve evaluates its keys (Hermite between keys, clamped outside them).
using System;
using System.Collections.Generic;
using System.Text;
using StandIn;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

    public class Avatar : Object { }

    public class RuntimeAnimatorController : Object { }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimationClip this[string name]
        {
            get { return overrides.TryGetValue(name, out AnimationClip clip) ? clip : null; }
            set { overrides[name] = value; }
        }
        public AnimationClip this[AnimationClip clip] { get { return this[clip.name]; } set { this[clip.name] = value; } }
    }

    public struct AnimatorStateInfo
    {
        readonly int hash;
        readonly float time;

        internal AnimatorStateInfo(int hash, float normalizedTime) { this.hash = hash; time = normalizedTime; }
        public int fullPathHash { get { return hash; } }
        public int shortNameHash { get { return hash; } }
        public int nameHash { get { return hash; } }
        public float normalizedTime { get { return time; } }
        public float length { get { return 0f; } }
        // A name with a layer path ("Base Layer.Walk") matches by its last part, as layer names are unknown.
        public bool IsName(string name)
        {
            if (Animator.StringToHash(name) == hash) return true;
            int dot = name.LastIndexOf('.');
            return dot >= 0 && Animator.StringToHash(name.Substring(dot + 1)) == hash;
        }
    }

    public class Animator : Behaviour, IFrameStep
    {
        public bool applyRootMotion;
        public Avatar avatar;
        public float speed = 1f;
        // Host side (not Unity's API): the controller's layer has IK Pass on, as the asset would set;
        // each frame the animator then calls OnAnimatorIK(0) on its object's enabled scripts.
        public bool ikPass;
        RuntimeAnimatorController controller;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();
        readonly List<KeyValuePair<string, StateMachineBehaviour>> behaviours = new List<KeyValuePair<string, StateMachineBehaviour>>();
        readonly Vector3[] ikPositions = new Vector3[4];
        readonly Quaternion[] ikRotations = { Quaternion.identity, Quaternion.identity, Quaternion.identity, Quaternion.identity };
        readonly float[] ikPositionWeights = new float[4], ikRotationWeights = new float[4];
        Vector3 lookAtPosition;
        float lookAtWeight;
        static readonly Dictionary<int, string> hashedNames = new Dictionary<int, string>();
        static uint[] crcTable;

        // A new controller starts over: its parameters at their defaults and no state played yet.
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                if (ReferenceEquals(value, controller)) return;
                controller = value;
                parameters.Clear();
                states.Clear();
            }
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
        }
        // Playing the state a layer already plays only moves its time (when one is given).
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (hashedNames.TryGetValue(stateNameHash, out string name) && name.LastIndexOf('.') >= 0)
                stateNameHash = StringToHash(name.Substring(name.LastIndexOf('.') + 1));
            if (layer < 0) layer = 0;
            bool timed = !float.IsNegativeInfinity(normalizedTime);
            var now = new AnimatorStateInfo(stateNameHash, timed ? normalizedTime : 0f);
            if (states.TryGetValue(layer, out AnimatorStateInfo old))
            {
                if (old.fullPathHash == stateNameHash) { if (timed) states[layer] = now; return; }
                Notify(old, layer, (b, i, l) => b.OnStateExit(this, i, l));
            }
            states[layer] = now;
            Notify(now, layer, (b, i, l) => b.OnStateEnter(this, i, l));
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return states.TryGetValue(layerIndex, out AnimatorStateInfo info) ? info : default(AnimatorStateInfo);
        }
        public bool IsInTransition(int layerIndex) { return false; }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[(int)goal] = goalPosition; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return ikPositions[(int)goal]; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikPositionWeights[(int)goal] = Mathf.Clamp01(value); }
        public float GetIKPositionWeight(AvatarIKGoal goal) { return ikPositionWeights[(int)goal]; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikRotations[(int)goal] = goalRotation; }
        public Quaternion GetIKRotation(AvatarIKGoal goal) { return ikRotations[(int)goal]; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ikRotationWeights[(int)goal] = Mathf.Clamp01(value); }
        public float GetIKRotationWeight(AvatarIKGoal goal) { return ikRotationWeights[(int)goal]; }
        public void SetLookAtPosition(Vector3 lookAtPosition) { this.lookAtPosition = lookAtPosition; }
        public void SetLookAtWeight(float weight) { lookAtWeight = Mathf.Clamp01(weight); }

        // Host side (not Unity's API): attaches a behaviour to the named state, or to every state when null,
        // as the controller asset would.
        public void AddBehaviour(StateMachineBehaviour behaviour, string stateName = null)
        {
            behaviours.Add(new KeyValuePair<string, StateMachineBehaviour>(stateName, behaviour));
        }

        void Notify(AnimatorStateInfo info, int layer, Action<StateMachineBehaviour, AnimatorStateInfo, int> call)
        {
            foreach (var b in behaviours.ToArray())
                if (b.Key == null || info.IsName(b.Key))
                {
                    try { call(b.Value, info, layer); }
                    catch (Exception e) { Engine.Report(e); }
                }
        }

        void IFrameStep.EngineUpdate()
        {
            if (ikPass)
                foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                    if (mb.isActiveAndEnabled) Engine.CallMessage(mb, "OnAnimatorIK", 0, true);
            if (behaviours.Count == 0) return;
            foreach (var s in new List<KeyValuePair<int, AnimatorStateInfo>>(states))
                Notify(s.Value, s.Key, (b, i, l) => b.OnStateUpdate(this, i, l));
        }

        // Unity's hash: the CRC-32 of the name.
        public static int StringToHash(string name)
        {
            if (crcTable == null)
            {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                crcTable = table;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? "")) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            int hash = (int)~crc;
            lock (hashedNames) hashedNames[hash] = name;
            return hash;
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set
            {
                m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
            }
        }
        public int length { get { return m_Keys.Length; } }
        public Keyframe this[int index] { get { return m_Keys[index]; } }

        // Hermite between the two keys around time (a straight line when the tangents follow the slope,
        // a step when one is infinite); the end values hold outside the keys.
        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            int last = m_Keys.Length - 1;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            if (time >= m_Keys[last].time) return m_Keys[last].value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe a = m_Keys[i - 1], b = m_Keys[i];
            float dt = b.time - a.time;
            if (dt <= 0f || float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
                 + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }
}
