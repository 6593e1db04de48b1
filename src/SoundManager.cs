using System;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by SoundState: looped ones on this object's AudioSource, which
/// StopLoopedSound stops, the others once on gamePlayEffectsSource. Silent while sound is off.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : SingeltonBase<SoundManager>
{
    [Serializable]
    public class Sound
    {
        public GameManager.SoundState state;
        public AudioClip clip;
        public bool loop;
    }

    public Sound[] sounds = new Sound[0];
    public AudioSource gamePlayEffectsSource;

    public void PlaySound(GameManager.SoundState state)
    {
        Sound sound = Array.Find(sounds, s => s.state == state);
        if (!UserPrefs.isSound || sound == null)
        {
            return;
        }
        if (sound.loop)
        {
            AudioSource loopSource = GetComponent<AudioSource>();
            loopSource.clip = sound.clip;
            loopSource.loop = true;
            loopSource.Play();
        }
        else
        {
            gamePlayEffectsSource.PlayOneShot(sound.clip);
        }
    }

    public void StopLoopedSound()
    {
        GetComponent<AudioSource>().Stop();
    }
}
