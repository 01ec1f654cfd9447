/// <summary>
/// Plays the sound effects (by SoundName or by name) and the music, with the music and sound
/// volumes of the settings.
/// </summary>
public class AudioManager : MonoSingletonBase<AudioManager>
{
    public float MusicVolume { get; set; }

    public float SoundVolume { get; set; }

    public void PlaySound(SoundName soundName, float volume = 1)
    {
        throw new System.NotImplementedException();
    }

    public void PlaySoundByName(string soundName, float volume = 1)
    {
        throw new System.NotImplementedException();
    }

    public void StopSoundByName(string soundName)
    {
        throw new System.NotImplementedException();
    }

    public void PauseSound()
    {
        throw new System.NotImplementedException();
    }

    public void UnPauseSound()
    {
        throw new System.NotImplementedException();
    }

    public void StopMusic()
    {
        throw new System.NotImplementedException();
    }
}
