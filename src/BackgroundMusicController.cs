/*
 * Plays background music through one AudioSource and keeps its volume in PlayerPrefs. Initialize
 * takes the main camera's clip as the fallback that ChangeBackgroundMusic uses when given null,
 * then applies the saved volume.
 */
using UnityEngine;
using UnityEngine.UI;


public class BackgroundMusicController : Controller
{
    private const float backgroundMusicMaxVolume = 0.5f;
    private const string bgmVolumeTag = "Background Music Tag";

    public Slider Slider;
    public AudioSource AudioSource;

    public AudioClip DefaultAudioClip;

    public override void Initialize()
    {
        DefaultAudioClip = Camera.main.GetComponent<AudioSource>().clip;
        SetVolume();
    }

    public void ChangeBackgroundMusic(AudioClip audioClip)
    {
        if (audioClip == null)
        {
            AudioSource.clip = DefaultAudioClip;
        }
        else
        {
            AudioSource.clip = audioClip;
        }
        AudioSource.Play();
    }

    public void SetVolumeFromSlider()
    {
        PlayerPrefs.SetFloat(bgmVolumeTag, Slider.value);
        SetVolume();
    }

    public void SetVolume()
    {
        float volume = PlayerPrefs.GetFloat(bgmVolumeTag, 1.0f);
        // The value is stored on the slider's 0–1 scale and halved for playback: a saved 0.6 plays
        // at 0.3, and the 1.0 default plays at 0.5.
        AudioSource.volume = volume * backgroundMusicMaxVolume;
        if (Slider != null)
        {
            Slider.value = volume;
        }
    }

    public void StopAudioClip()
    {
        AudioSource.Stop();
    }

    public void Mute(bool mute)
    {
        AudioSource.mute = mute;
    }
}
