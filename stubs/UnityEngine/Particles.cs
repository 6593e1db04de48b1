// Stand-in for Unity's ParticleSystem: no particles are made; it keeps whether it plays (from the
// start when playOnAwake, until stopped or, when not looping, until duration plus the particles'
// lifetime has passed), and Play, Stop and Pause reach its child systems as in Unity.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        enum State { Awake, Playing, Paused, Stopped }
        readonly float awakeTime = Time.time; // readonly: a copy made by Instantiate keeps its own
        State state;
        float playTime;

        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; } = true;
        public float duration { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;

        bool Running { get { return state == State.Playing || (state == State.Awake && playOnAwake); } }
        float Started { get { return state == State.Awake ? awakeTime : playTime; } }
        public bool isPlaying
        {
            get { return Running && gameObject.activeInHierarchy && (loop || Time.time - Started < duration + startLifetime); }
        }
        public bool isPaused { get { return state == State.Paused; } }
        public bool isStopped { get { return !isPlaying && !isPaused; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.playTime = ps.isPlaying || ps.isPaused ? ps.Started : Time.time;
                ps.state = State.Playing;
            }
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) ps.state = State.Stopped; }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) if (ps.isPlaying) ps.state = State.Paused; }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }
}
