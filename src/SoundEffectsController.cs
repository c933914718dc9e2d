/*
 * Plays sound effects on one AudioSource and keeps their volume in PlayerPrefs, mirrored on a
 * slider. Play replaces the source's clip, while the PlaySoundEffect overloads use PlayOneShot so
 * several effects can overlap on the same source.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundEffectsController : Controller
{
    private const string sfxVolumeTag = "SFX Volume";

    public Slider Slider;
    public AudioSource AudioSource;

    public override void Initialize()
    {
        SetVolume();
    }

    public void Play(AudioClip audioClip)
    {
        AudioSource.clip = audioClip;
        AudioSource.Play();
    }

    public void Stop()
    {
        AudioSource.Stop();
    }

    public void PlaySoundEffect(AudioClip audioClip)
    {
        AudioSource.PlayOneShot(audioClip);
    }

    public void PlaySoundEffectDelayed(AudioClip audioClip, float delay)
    {
        StartCoroutine(PlayDelayed(audioClip, delay));
    }

    public void PlaySoundEffect(AudioClip audioClip, float volumeScale)
    {
        AudioSource.PlayOneShot(audioClip, volumeScale);
    }

    private IEnumerator PlayDelayed(AudioClip audioClip, float delay)
    {
        // Uses scaled time, so the delay stretches with Time.timeScale and does not elapse while
        // it is 0.
        yield return new WaitForSeconds(delay);
        AudioSource.PlayOneShot(audioClip);
    }

    public void SetVolumeFromSlider()
    {
        PlayerPrefs.SetFloat(sfxVolumeTag, Slider.value);
        SetVolume();
    }

    public void SetVolume()
    {
        float volume = PlayerPrefs.GetFloat(sfxVolumeTag, 1.0f);
        // Unlike the background music, the stored 0–1 value is used unscaled, and the default is
        // full volume.
        AudioSource.volume = volume;
        Slider.value = volume;
    }
}
