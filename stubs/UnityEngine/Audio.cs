// Stand-in for Unity's audio: no sound is made; an AudioSource keeps its clip, volume and whether
// it plays (a playOnAwake source with a clip starts when it becomes active and enabled, and stops
// when it is disabled), and AudioClip is a named placeholder.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute, loop, playOnAwake = true;
        public float time;
        bool playing;

        public bool isPlaying { get { return playing && isActiveAndEnabled; } }
        public AudioClip lastPlayed { get; private set; }
        public void Play() { playing = true; lastPlayed = clip; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { lastPlayed = clip; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void UnPause() { playing = true; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        internal void EnabledChanged(bool on) { if (!on) playing = false; else if (playOnAwake && clip != null) Play(); }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
