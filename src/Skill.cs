/*
 * Base for character skills. Activate starts the cooldown, stops movement, sets the animator's
 * performing flag and trigger, and plays the audio clip. Three timers follow: the cooldown counts
 * up CooldownPassed, the animation timer ends the skill animation after the clip's length and then
 * frees movement, and a Duration timer calls EndEffect. Derived skills fill in Initialize,
 * EndEffect and the other virtual steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill : MonoBehaviour
{
    [SerializeField] protected const string SkillPref = "Skill ";

    [HideInInspector] public BattleCharacter BattleCharacter;
    public LayerMask TargetLayerMask;
    public AnimationClip SkillAnimationClip;
    public int Index;
    public string SkillName = "No Name Yet";
    public string Description = "No Description Yet";
    public float Cooldown;
    public float Value;
    public float Duration;
    /// <summary>
    /// Equals Cooldown when ready, and counts from 0 up toward Cooldown while the cooldown runs.
    /// </summary>
    public float CooldownPassed;
    public float AudioClipDelay;
    public bool Chanelling;
    public bool OnCooldown;
    public AudioClip AudioClip;

    private IEnumerator currentAnimationTriggerCoroutine;
    private IEnumerator currentEndEffectCoroutine;

    protected bool isCanceled;

    public virtual void Initialize()
    {
    }

    public void InitializeCooldown()
    {
        CooldownPassed = Cooldown;
    }

    public virtual void Activate()
    {
        InitializeCooldown();
        isCanceled = false;

        BattleCharacter.CurrentSkill = this;
        BattleCharacter.DefaultAction.Movement.DisableMovement();
        BattleCharacter.DefaultAction.IsPerformingSkill = true;

        BattleCharacter.Animator.SetBool("Performing Skill", true);
        // With Index 2 the trigger is "Skill 2".
        BattleCharacter.Animator.SetTrigger(SkillPref + Index);

        CallCoroutines();

        PlayAudioClip();

        BattleCharacter.DefaultAction.CurrentPerformingSkill = this;
    }

    protected void PlayAudioClip()
    {
        if (AudioClip != null)
        {
            BattleCharacter.BattleArchitect.SoundEffectsController.PlaySoundEffectDelayed(AudioClip, AudioClipDelay);

        }
    }

    public virtual void CallCoroutines()
    {
        StartCoroutine(CooldownCoroutine());
        SkillAnimationTriggerCaller();
        currentEndEffectCoroutine = EndEffectCoroutine();
        StartCoroutine(currentEndEffectCoroutine);
    }

    protected virtual void DelayedEffect()
    {
        if (BattleCharacter.HitPoint.IsDead)
        {
            return;
        }

        // Skipped for a dead character, so CurrentSkill stays set and EnableMovement is not
        // called.
        BattleCharacter.CurrentSkill = null;
        BattleCharacter.DefaultAction.Movement.EnableMovement();
    }

    protected virtual void InitializeEndSkillAnimation()
    {
        BattleCharacter.DefaultAction.IsPerformingSkill = false;
        BattleCharacter.DefaultAction.Movement.ForceEnableMovement();
        BattleCharacter.Animator.SetBool("Performing Skill", false);
    }

    protected IEnumerator EndEffectCoroutine()
    {
        yield return new WaitForSeconds(Duration);
        EndEffect();
    }

    public virtual void ForceEndEffect()
    {
        // Stops the pending Duration timer so EndEffect runs now and not a second time later; the
        // check covers a skill that was never activated.
        if (currentEndEffectCoroutine != null)
        {
            StopCoroutine(currentEndEffectCoroutine);
        }
        EndEffect();
    }

    public virtual void EndEffect()
    {
    }

    public virtual void OnCancel()
    {
        isCanceled = true;
    }

    public void CooldownCaller()
    {
        StartCoroutine(CooldownCoroutine());
    }

    protected IEnumerator CooldownCoroutine()
    {
        OnCooldown = true;
        float startTime = Time.time;
        CooldownPassed = 0;
        WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

        // Cooldown 5 with 2 seconds gone gives CooldownPassed 2; Cooldown 0 skips the loop and
        // ends the cooldown in the same frame.
        while (Time.time < startTime + Cooldown)
        {
            CooldownPassed = Time.time - startTime;
            yield return waitForEndOfFrame;
        }

        OnCooldown = false;
        CooldownPassedEndAction();
    }

    public virtual void CooldownPassedEndAction()
    {
        // Snaps to the full value, since the last in-loop update stays just below Cooldown.
        CooldownPassed = Cooldown;
    }

    public void SkillAnimationTriggerCaller()
    {
        currentAnimationTriggerCoroutine = SkillAnimationTriggerCoroutine();
        StartCoroutine(currentAnimationTriggerCoroutine);
    }

    public void StopSkillAnimationTrigger()
    {
        if (currentAnimationTriggerCoroutine != null)
        {
            StopCoroutine(currentAnimationTriggerCoroutine);
        }

        // Ends the animation now; DelayedEffect is not called on this path, so CurrentSkill is not
        // cleared here.
        InitializeEndSkillAnimation();
    }

    protected virtual IEnumerator SkillAnimationTriggerCoroutine()
    {
        // The clip length sets when the animation ends, separately from Duration, which times
        // EndEffect.
        yield return new WaitForSeconds(SkillAnimationClip.length);

        // Ending the animation force-enables movement before DelayedEffect runs its dead check.
        InitializeEndSkillAnimation();
        DelayedEffect();
    }

    protected void SetDirection(Vector2 targetPosition)
    {
        BattleCharacter.DefaultAction.Movement.SetDirection(targetPosition);
    }
}
