/*
 * Plays voice clips and keeps IsPlayingVoice true for three seconds after each one, through a
 * coroutine that then clears it.
 */
using System.Collections;
using UnityEngine;

public class BattleSceneSoundEffectsController : SoundEffectsController
{
	public const float VoiceDelay = 3f;

	public bool IsPlayingVoice;

	public void PlayVoice(AudioClip audioClip)
	{
		IsPlayingVoice = true;
		PlaySoundEffect(audioClip);

		StartCoroutine(ResetVoiceDelayed());
	}

	private IEnumerator ResetVoiceDelayed()
	{
		// Waits the fixed VoiceDelay, not the clip's length.
		yield return new WaitForSeconds(VoiceDelay);

		IsPlayingVoice = false;
	}
}
