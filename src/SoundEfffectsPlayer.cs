/*
 * Gives UI and scene objects entry points that forward clips to the shared sound effects
 * controller on Architect.Instance. Playback can be gated on a target object being active, or can
 * mute background music while a clip plays.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AudioClipTarget
{
    public AudioClip AudioClip;
    public GameObject Target;
}
public class SoundEffectsPlayer : MonoBehaviour
{
    public bool PlayOnActive;
    public AudioClipTarget[] AudioClipTargets;

    void Start()
    {
    }

    public void PlaySoundEffect(AudioClip audioClip)
    {
        Architect.Instance.SoundEffectsController.PlaySoundEffect(audioClip);
    }

    public void PlaySoundEffectVolumeScale(SoundEffect soundEffect)
    {
        Architect.Instance.SoundEffectsController.PlaySoundEffect(soundEffect.AudioClip, soundEffect.VolumeScale);
    }

    public void PlaySoundEffectOnActive(int index)
    {
        AudioClipTarget target = AudioClipTargets[index];

        // With PlayOnActive off the clip always plays; with it on, the clip plays only while the
        // indexed target is itself active. An out-of-range index throws.
        if (PlayOnActive && !target.Target.activeSelf)
            return;
        else
            Architect.Instance.SoundEffectsController.PlaySoundEffect(target.AudioClip);
    }

    public void PlaySoundEffectWithFadeBackground(AudioClip audioClip)
    {
        Architect.Instance.BackgroundMusicController.Mute(true);
        Architect.Instance.SoundEffectsController.PlaySoundEffect(audioClip);
        StartCoroutine(FadeInBackground(audioClip));
    }

    IEnumerator FadeInBackground(AudioClip audioClip)
    {
        // The wait runs in real time, so the music returns after the clip's length even when
        // Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(audioClip.length);
        Architect.Instance.BackgroundMusicController.Mute(false);
    }

}
