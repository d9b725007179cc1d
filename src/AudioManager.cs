using UnityEngine;

/// <summary>
/// Plays the theme's music and the game's sounds at the volumes saved by the audio options.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public enum SoundType { levelFinished }

    public static AudioManager instance;

    public float musicVolume;
    public float effectsVolume;

    public AudioSource music;
    public AudioSource effects;

    /// <summary>
    /// One clip per SoundType, and one piece of music per LevelManager.Theme.
    /// </summary>
    public AudioClip[] sounds;
    public AudioClip[] themeMusic;

    private void Awake()
    {
        if (AudioManager.instance == null)
        {
            AudioManager.instance = this;
        }

        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1);
        effectsVolume = PlayerPrefs.GetFloat("soundsVolume", 1);
    }

    private void Start()
    {
        LevelManager.instance.ChangeThemeEvent += PlayThemeMusic;
        PlayThemeMusic(LevelManager.instance.gameTheme);
    }

    public void PlaySound(SoundType type)
    {
        effects.PlayOneShot(sounds[(int)type], effectsVolume);
    }

    private void PlayThemeMusic(LevelManager.Theme theme)
    {
        music.clip = themeMusic[(int)theme];
        music.volume = musicVolume;
        music.Play();
    }
}
