/*
 * Activation plays the amp cannon sound, makes the caster skill-invulnerable, shows the cannon
 * animation and starts a damage loop. The delayed effect lifts the invulnerability. The loop waits
 * 2 seconds, then every 0.2 seconds for 3 seconds hits each HitPoint whose collider overlaps the
 * box of Size around CenterPoint. Each hit deals Value times the caster's action value. A battle
 * cutscene stops the sound, lifts the invulnerability, hides the animation and stops the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeadGuitaristSkill5 : PlayerSkill
{
    private const float damageDuration = 3f;
    private const float damageDelay = 0.2f;
    private const float damagePercentage = 0.3f;
    public GameObject CenterPoint;
    public Vector2 Size;
    public GameObject AmpCanonAnimation;
    public AudioClip AmpCanonAudioClip;
    private readonly Vector2 instantiationPostion = new Vector2(-2f, -5f);
    /// <summary>
    /// Kept so a cutscene can stop the same enumerator that was started.
    /// </summary>
    private IEnumerator currentDamageCoroutine;

    public override void Activate()
    {
        base.Activate();

        BattleCharacter.BattleArchitect.SoundEffectsController.Play(AmpCanonAudioClip);
        BattleCharacter.HitPoint.SetSkillInvulnerable(true);
        InstantiateAmpCanon();
        currentDamageCoroutine = DamageCoroutine();
        StartCoroutine(currentDamageCoroutine);
    }

    public override void OnBattleSegmentCutScene()
    {
        base.OnBattleSegmentCutScene();

        BattleCharacter.BattleArchitect.SoundEffectsController.Stop();
        BattleCharacter.HitPoint.SetSkillInvulnerable(false);
        AmpCanonAnimation.SetActive(false);
        if (currentDamageCoroutine != null)
        {
            StopCoroutine(currentDamageCoroutine);
        }
    }

    public override void EndEffect()
    {
        base.EndEffect();

    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();
        BattleCharacter.HitPoint.SetSkillInvulnerable(false);
    }

    private void InstantiateAmpCanon()
    {
        AmpCanonAnimation.SetActive(true);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireCube(CenterPoint.transform.position, Size);
    }

    private IEnumerator DamageCoroutine()
    {
        yield return new WaitForSeconds(2f);

        float startTime = Time.time;

        // The time is checked before each hit, so 3 seconds at 0.2-second steps gives about 15
        // hits, depending on frame timing.
        while (Time.time < startTime + damageDuration)
        {
            DamageArea();
            yield return new WaitForSeconds(damageDelay);
        }
    }

    protected virtual void DamageArea()
    {
        RaycastHit2D[] hit
           = Physics2D.BoxCastAll(CenterPoint.transform.position, Size, 0, Vector2.zero, 0, TargetLayerMask);

        for (int i = 0; i < hit.Length; i++)
        {
            DamageTarget(hit[i].collider.GetComponent<HitPoint>());
        }
    }

    protected virtual void DamageTarget(HitPoint hitPoint)
    {
        hitPoint.Damage(Value * BattleCharacter.DefaultAction.ActionValue);
    }
}
