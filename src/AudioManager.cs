using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sounds by SoundName or by name at the set volumes, and keeps the list of those
/// playing. It is kept across scenes.
/// </summary>
public class AudioManager : MonoSingletonBase<AudioManager>
{
    public float MusicVolume = 1;

    public float SoundVolume = 1;

    private bool isSoundPaused;

    public List<string> PlayingSounds = new List<string>();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySound(SoundName soundName, float volume = 1)
    {
        PlaySoundByName(soundName.ToString(), volume);
    }

    public void PlaySoundByName(string soundName, float volume = 1)
    {
        if (!isSoundPaused && SoundVolume * volume > 0)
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
        isSoundPaused = true;
    }

    public void UnPauseSound()
    {
        isSoundPaused = false;
    }

    public void StopMusic()
    {
    }
}
