/*
 * Activation grows the caster from scale 5 to 7.5, and EndEffect shrinks it back. Each change
 * waits 2.08 seconds, then interpolates over 0.25 seconds and finally snaps to the end scale. The
 * delayed effect gives the caster the damage reduction and damage multiplier buffs. A battle
 * cutscene calls ForceEndEffect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrummerSkill5 : PlayerSkill
{
    private const float scaleMultiplier = 1.5f;
    private const float scaleDuration = 0.25f;
    private const float delay = 2.08f;

    public DamageReductionExternalEffect DamageReductionExternalEffect;
    public DamageMultiplierExternalEffect DamageMultiplierExternalEffect;

    /// <summary>
    /// Scales are absolute rather than relative to the current scale, so a shrink ends on 5 by 5.
    /// </summary>
    private readonly Vector2 defaultScale = new Vector2(5f, 5f);

    public override void Activate()
    {
        base.Activate();
        StartCoroutine(ScaleCoroutine(defaultScale, defaultScale * scaleMultiplier));
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();
        BattleCharacter.ExternalEffectsController.AddBuff(DamageReductionExternalEffect);
        BattleCharacter.ExternalEffectsController.AddBuff(DamageMultiplierExternalEffect);
    }

    public override void OnBattleSegmentCutScene()
    {
        base.OnBattleSegmentCutScene();
        ForceEndEffect();
    }

    public override void EndEffect()
    {
        base.EndEffect();
        StartCoroutine(ScaleCoroutine(defaultScale * scaleMultiplier, defaultScale));
    }

    private IEnumerator ScaleCoroutine(Vector2 startScale, Vector2 endScale)
    {
        yield return new WaitForSeconds(delay);
        float startTime = Time.time;

        while (Time.time < startTime + scaleDuration)
        {
            BattleCharacter.gameObject.transform.localScale = Vector2.Lerp(startScale, endScale, (Time.time - startTime) / scaleDuration);
            yield return null;
        }
        BattleCharacter.gameObject.transform.localScale = endScale;
    }
}
