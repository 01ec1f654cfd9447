using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sounds by SoundName or by name, and the music, at the set volumes. It is kept across
/// scenes. The engine here has no audio device, so the sounds playing are only recorded.
/// </summary>
public class AudioManager : MonoSingletonBase<AudioManager>
{
    public float MusicVolume { get; set; }

    public float SoundVolume { get; set; }

    public bool IsSoundPaused { get; private set; }

    public bool IsMusicPlaying { get; private set; }

    public List<string> PlayingSounds = new List<string>();

    void Awake()
    {
        MusicVolume = 1;
        SoundVolume = 1;
        IsMusicPlaying = true;
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySound(SoundName soundName, float volume = 1)
    {
        PlaySoundByName(soundName.ToString(), volume);
    }

    public void PlaySoundByName(string soundName, float volume = 1)
    {
        if (!IsSoundPaused && SoundVolume * volume > 0)
        {
            PlayingSounds.Add(soundName);
        }
    }

    public void StopSoundByName(string soundName)
    {
        PlayingSounds.RemoveAll(name => name == soundName);
    }

    public void PauseSound()
    {
        IsSoundPaused = true;
    }

    public void UnPauseSound()
    {
        IsSoundPaused = false;
    }

    public void StopMusic()
    {
        IsMusicPlaying = false;
    }
}
