/*
 * Shows a character's name, level, hit points and damage on text labels, and animates the two stat
 * labels when a character was already shown. Initialize stores the new character, then either
 * writes the stats directly or starts one counting coroutine for each stat that changed. Each
 * coroutine tints its label up or down, counts for half a second, then writes the exact value and
 * restores the default colour. The stat labels double as the only record of the previous values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuCharacterDetailsPanel : MonoBehaviour 
{
	/// <summary>
	/// Pause between counting steps; WaitForSeconds resumes on a later frame, so the real step rate
	/// follows the frame rate.
	/// </summary>
	private const float animationDelay = 0.01f;
	private const float animationDuration = 0.5f;

	public Text NameValueLabel;
	public Text LevelValueLabel;
	public Text DamageValueLabel;
	public Text HpValueLabel;
	public Color StatDefaultColor;
	public Color DownColor;
	public Color UpColor;

	public PlayerCharacter CurrentPlayerCharacter;

	public void Initialize(PlayerCharacter playerCharacter)
	{
		PlayerCharacter previousCharacter = CurrentPlayerCharacter; 
		CurrentPlayerCharacter = playerCharacter;
		NameValueLabel.text = playerCharacter.GetCurrentCharacterName();
		LevelValueLabel.text = playerCharacter.Level.ToString();
		CheckIfSameCharacter (previousCharacter);
	}

	void CheckIfSameCharacter(PlayerCharacter previousCharacter)
	{
		if (previousCharacter == null) {
			InitializeStatLabels ();
		} else {
			AnimateStats();
		}
	}

	void InitializeStatLabels()
	{
		HpValueLabel.text = ((int)CurrentPlayerCharacter.HitPoint.CurrentLife).ToString();
		DamageValueLabel.text = ((int)CurrentPlayerCharacter.DefaultAction.ActionValue).ToString();
	}

	void AnimateStats()
	{
		CheckIfAnimatingHp();
		CheckIfAnimatingDamage();
	}

	void CheckIfAnimatingHp()
	{
		// Parses the shown text, so the label must already hold a whole number, which the first
		// Initialize call guarantees through InitializeStatLabels.
		int previousHp = int.Parse (HpValueLabel.text.ToString()); 

		// Equal values start no coroutine and leave the label as it is.
		if (previousHp < (int)CurrentPlayerCharacter.HitPoint.CurrentLife) {
			StartCoroutine(AnimateUp(HpValueLabel, previousHp, CurrentPlayerCharacter.HitPoint.CurrentLife));
		} else if (previousHp > CurrentPlayerCharacter.HitPoint.CurrentLife) {
			StartCoroutine(AnimateDown(HpValueLabel, previousHp, CurrentPlayerCharacter.HitPoint.CurrentLife));
		}
	}

	void CheckIfAnimatingDamage()
	{
		int previousValue = int.Parse (DamageValueLabel.text.ToString());

		if (previousValue < (int)CurrentPlayerCharacter.DefaultAction.ActionValue) {
			StartCoroutine(AnimateUp(DamageValueLabel, previousValue, CurrentPlayerCharacter.DefaultAction.ActionValue));
		} else if (previousValue > CurrentPlayerCharacter.DefaultAction.ActionValue) {
			StartCoroutine(AnimateDown(DamageValueLabel, previousValue, CurrentPlayerCharacter.DefaultAction.ActionValue));
		}
	}


	IEnumerator AnimateDown(Text valueLabel, float previousValue, float currentValue)
	{
		valueLabel.color = DownColor;

		float value = previousValue;
		float startTime = Time.time;

		// The loop is bounded by time, not by the target: at 60 fps it takes about 30 one-point
		// steps whatever the gap, so the counter can overshoot or stop short until the final
		// write.
		while(Time.time < startTime + animationDuration)
		{
			value--;
			valueLabel.text = value.ToString();
			yield return new WaitForSeconds(animationDelay);
		}

		SetDefaultValueLabel(valueLabel, currentValue);
	}

	void SetDefaultValueLabel(Text valueLabel, float value)
	{
		valueLabel.text = ((int)value).ToString();
		valueLabel.color = StatDefaultColor;
	}

	IEnumerator AnimateUp(Text valueLabel, float previousValue, float currentValue)
	{
		valueLabel.color = UpColor;

		float value = previousValue;

		float startTime = Time.time;

		while(Time.time < startTime + animationDuration)
		{
			value++;
			valueLabel.text = value.ToString();
			yield return new WaitForSeconds(animationDelay);
		}

		SetDefaultValueLabel(valueLabel, currentValue);
	}
}
