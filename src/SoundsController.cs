/*
 * Plays game sound effects and music through two AudioSources, one shared by every effect and one
 * for music, with two stored volumes kept in step with UI sliders. Effects go through PlaySound,
 * which stops whatever effect is playing, so a new effect cuts off the previous one. Mute zeroes
 * both sources but leaves the stored volumes, so unmuting restores them.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundsController : MonoBehaviour
{
    public AudioClip paintSound;
    public AudioClip partChangeSound;
    public AudioClip buildingChangeSound;
    public AudioClip tapOnGroundSound;
    public AudioClip UIButtonSound;

    public AudioClip[] clickSounds;

    public AudioSource soundsAudioSource;
    public AudioSource musicAudioSource;

    public float musicVolume;
    public float soundsVolume;

    public Slider soundsSlider;
    public Slider musicSlider;

    private static SoundsController _instance;

    public static SoundsController Instance
    {
        get
        {
            // The lookup runs on first access and again if the cached controller was destroyed.
            if (!_instance)
            {
                _instance = FindObjectOfType<SoundsController>();
            }

            return _instance;
        }
    }

    public void Mute(bool mute)
    {
        // Only the sources change here, so PlaySound still plays effects while muted, just at
        // volume zero.
        if (mute)
        {
            soundsAudioSource.volume = 0;
            musicAudioSource.volume = 0;
        }
        else
        {
            soundsAudioSource.volume = soundsVolume;
            musicAudioSource.volume = musicVolume;
        }
    }

    public void SoundSliderHandle(float volume)
    {
        soundsAudioSource.volume = volume;
        soundsVolume = volume;
    }

    public void MusicSliderHandle(float volume)
    {
        musicAudioSource.volume = volume;
        musicVolume = volume;
    }

    /// <summary>
    /// Stored value, source and slider are set together so all three agree, for example when
    /// applying saved settings.
    /// </summary>
    public void SetSounds(float musicV, float soundsV)
    {
        musicVolume = musicV;
        musicAudioSource.volume = musicV;
        musicSlider.value = musicV;

        soundsVolume = soundsV;
        soundsAudioSource.volume = soundsV;
        soundsSlider.value = soundsV;
    }

    public void PlayPaintSound()
    {
        // The pitch falls anywhere from 0.7 to 1.2, so repeated paint strokes sound slightly
        // different.
        var pitch = Random.Range(0.7f, 1.2f);
        PlaySound(paintSound, pitch);
    }

    public void PlayBuildingChangeSound()
    {
        PlaySound(buildingChangeSound, 1);
    }

    public void PlayPartChangeSound()
    {
        PlaySound(partChangeSound, 1);
    }

    public void PlayTapOnGroundSound()
    {
        PlaySound(tapOnGroundSound, 1);
    }

    public void PlayUIButtonSound()
    {
        PlaySound(UIButtonSound, 1);
    }

    public void PlayClickSound()
    {
        // The integer Range excludes its maximum, so the index runs 0 to Length-1; clickSounds
        // needs at least one clip.
        var sound = clickSounds[Random.Range(0, clickSounds.Length)];
        PlaySound(sound, 0.8f);
    }

    private void UpdateUI()
    {
        soundsSlider.value = soundsVolume;
        musicSlider.value = musicVolume;
    }

    private void PlaySound(AudioClip sound, float pitch = 1)
    {
        // A stored sounds volume of 0 from the slider skips playback entirely.
        if (soundsVolume > 0)
        {
            soundsAudioSource.Stop();
            soundsAudioSource.pitch = pitch;
            soundsAudioSource.clip = sound;
            soundsAudioSource.Play();
        }
    }
}
