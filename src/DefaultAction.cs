/*
 * Runs a character's repeating basic attack. Each frame, Update asks CanPerform; when it passes,
 * PerformAction marks the action busy, sets the movement direction, and starts a timed coroutine.
 * That coroutine resolves a hit or a miss partway through the animation, starts the cooldown, and
 * clears the busy flag at the end. ActionValue is rebuilt from a per-district base, equipment,
 * damage effects and the gauntlet, and is then raised by level. On a landed hit, listeners, life
 * steal and the bash roll run. Subclasses extend the flow through the virtual ActionEffect, hit
 * and miss hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DefaultAction : MonoBehaviour
{
    /// <summary>
    /// Chance from 0 to 1 per attack of playing a grunt; 0.2 means roughly one attack in five.
    /// </summary>
    private const float attackGruntChance = 0.2f;
    /// <summary>
    /// Number of animation variants that the "Action Index" parameter cycles through, 0 to 2.
    /// </summary>
    private const int actionCount = 3;

    public enum DefaultActionState
    {
        Enabled,
        Disabled
    }

    // stage settings
    public float[] BaseCooldownsPerDistrict;
    public float[] BaseActionValuesPerDistrict;

    // base action vars
    public float BaseCooldown;
    public float Cooldown;
    public float ActionValue;
    public float BaseActionValue;
    public float ActionEffectOffset;
    public float MissChance;
    public float AttackAnimationSpeedMultiplier = 1f;
    public float ActionValueMultiplier = 1f;

    // references
    public BattleCharacter BattleCharacter;
    public TargetGetter TargetGetterComponent;
    public TargetSetter TargetSetterComponent;
    public List<ExternalEffect> ExternalEffects;
    public LifeStealIncreaseEffectGetter LifeStealIncreaseEffectGetter;
    public BashChanceIncreaseEffectGetter BashChanceIncreaseEffectGetter;
    public DamageIncreaseEffectGetter DamageIncreaseEffectGetter;
    public EquipmentEndPoint[] EquipmentEndPoints;
    public Movement Movement;
    public LayerMask TargetLayerMask;
    public DefaultActionState CurrentDefaultActionState;
    public AnimationClip ActionAnimationClip;
    public AudioClip[] AttackGrunts;
    public AudioClip[] ActionSoundEffects;
    public float AttackGruntVolume = 0.5f;
    public float AttackActionVolume = 0.25f;
    public bool IsPerformingAction;
    public bool WithinRange;
    public bool IsOnCooldown;
    public bool IsPerformingSkill;
    public Skill CurrentPerformingSkill;

    // module action performed listeners
    public List<IActionPerformedListener> ActionPerformedListeners = new List<IActionPerformedListener>();

    private int currentActionIndex;
    private IEnumerator currentPerformActionCoroutine;

    public virtual void OnStun()
    {

    }

    public virtual void OnEndStun()
    {

    }

    public void Initialize(int level)
    {
        InitializeBaseCooldown();
        InitializeBaseActionValue();
        GetActionValue();
    }

    private void InitializeBaseCooldown()
    {
        if (BaseCooldownsPerDistrict.Length == 0)
        {
            return;
        }
        // DistrictNumber counts from 1, so district 1 reads element 0. An empty array keeps the
        // inspector value.
        BaseCooldown = BaseCooldownsPerDistrict[BattleCharacter.BattleArchitect.StageController.DistrictNumber - 1];
    }


    private void InitializeBaseActionValue()
    {
        if (BaseActionValuesPerDistrict.Length == 0)
        {
            return;
        }
        BaseActionValue = BaseActionValuesPerDistrict[BattleCharacter.BattleArchitect.StageController.DistrictNumber - 1];
    }

    public void AddActionPerformedListener(IActionPerformedListener iActionPerformedListener)
    {
        ActionPerformedListeners.Add(iActionPerformedListener);
    }

    public void RemoveActionPerformedListener(IActionPerformedListener iActionPerformedListener)
    {
        ActionPerformedListeners.Remove(iActionPerformedListener);
    }

    public void ActivateActionPerformedListeners()
    {
        for (int i = 0; i < ActionPerformedListeners.Count; i++)
        {
            ActionPerformedListeners[i].ActionPerformedEffect();
        }
    }

    protected virtual void Update()
    {
        if (!CanPerform())
        {
            return;
        }
        // An attack starts only when every CanPerform check passes. IsPerformingAction then blocks
        // a new start until the coroutine clears it.
        PerformAction();
    }

    public virtual bool CanPerform()
    {
        // Any one of these blocks the attack: cooldown, being out of range, no target, an action
        // or skill in progress, or the disabled state.
        if (IsOnCooldown || !WithinRange || TargetSetterComponent.GetCurrentTarget() == null || IsPerformingAction || IsPerformingSkill || CurrentDefaultActionState == DefaultActionState.Disabled)
        {
            return false;
        }
        if (!TargetSetterComponent.GetCurrentTarget().IsTargetable)
        {
            return false;
        }
        return true;
    }

    public void SetActionValue(float value)
    {
        ActionValue = value;
        BaseActionValue = value;
    }

    public void SetCooldown(float value)
    {
        Cooldown = value;
        BaseCooldown = value;
    }

    /// <summary>
    /// Rebuilds ActionValue rather than returning it. For example, base 10 plus equipment 5 gives
    /// 15; a 0.2 damage effect makes it 18; an enabled gauntlet with multiplier 0.5 then adds 9,
    /// for 27.
    /// </summary>
    public virtual void GetActionValue()
    {
        ActionValue = BaseActionValue;
        for (int i = 0; i < EquipmentEndPoints.Length; i++)
        {
            ActionValue += EquipmentEndPoints[i].GetDamageStatValue();
        }
        ActionValue = ActionValue + (ActionValue * DamageIncreaseEffectGetter.TotalEffectPercentage);
        CheckGauntlet();
    }

    public void CheckGauntlet()
    {
        // Outside a battle the Architect is not a BattleArchitect, so the gauntlet bonus is
        // skipped.
        BattleArchitect battleArchitect = Architect.Instance as BattleArchitect;
        if (battleArchitect == null)
        {
            return;
        }
        Gauntlet gauntlet = battleArchitect.Gauntlet;
        if (gauntlet.IsEnabled)
        {
            float gauntletActionValue = ActionValue * gauntlet.GetMultiplier();
            ActionValue += gauntletActionValue;
        }
    }

    public void AddActionSpeed(float value)
    {
        AttackAnimationSpeedMultiplier += value;
        BattleCharacter.Animator.SetFloat("Attack Animation Speed", AttackAnimationSpeedMultiplier);
    }

    public void AddActionValueMultiplier(float value)
    {
        ActionValueMultiplier += value;
    }

    public void Disable()
    {
        CurrentDefaultActionState = DefaultActionState.Disabled;
    }

    public void Enabled()
    {
        CurrentDefaultActionState = DefaultActionState.Enabled;
    }

    public void ApplyLevel(int level)
    {
        // Adds 2% of the base per level. With base 10 and level 5, it adds 10 × 0.1 = 1.
        // PlayerCharacter passes Level − 1, so level 1 adds nothing.
        ActionValue += BaseActionValue * (level * PlayerCharacter.statIncrementValue);
    }

    protected virtual IEnumerator PerformActionCoroutine()
    {
        // Animation times are divided by the speed multiplier. With clip 1.2 s, offset 0.4 s and
        // multiplier 2, the hit resolves at 0.4 s and the action ends at 0.6 s.
        yield return new WaitForSeconds(GetAnimationFullLength() - GetAnimationOffsetLength());
        CheckIfNullOrInRange();
        yield return new WaitForSeconds(GetAnimationOffsetLength());
        SetPerformingAction(false);
    }

    private void CheckIfNullOrInRange()
    {
        if (TargetSetterComponent.GetCurrentTarget() != null && WithinRange)
        {
            InitializeAction();
            return;
        }
        // With no target, or one out of range, no hit, miss or cooldown happens; a new target is
        // requested instead.
        TargetSetterComponent.GetNewTarget();
    }

    protected float GetAnimationFullLength()
    {
        return ActionAnimationClip.length / AttackAnimationSpeedMultiplier;
    }

    protected float GetAnimationOffsetLength()
    {
        return ActionEffectOffset / AttackAnimationSpeedMultiplier;
    }

    public void SetPerformingAction(bool isPerformingAction)
    {
        IsPerformingAction = isPerformingAction;
        BattleCharacter.Animator.SetBool("Performing Action", IsPerformingAction);
        // The index advances on every call, both when an action starts and when it ends, and wraps
        // from 2 back to 0.
        currentActionIndex++;
        CheckCurrentActionIndex();
        BattleCharacter.Animator.SetInteger("Action Index", currentActionIndex);

    }

    public void PlayActionSoundEffect()
    {
        // Reads the index after PerformAction has already advanced it. Indices with no clip, or a
        // null clip, play nothing.
        if (currentActionIndex < ActionSoundEffects.Length && ActionSoundEffects[currentActionIndex] != null)
        {
            BattleCharacter.BattleArchitect.SoundEffectsController.PlaySoundEffect(ActionSoundEffects[currentActionIndex], AttackActionVolume);
        }
    }

    private void CheckCurrentActionIndex()
    {
        if (currentActionIndex > actionCount - 1)
        {
            currentActionIndex = 0;
        }
    }

    protected virtual void ApplyLifeSteal()
    {
        // The heal is ActionValue × the life-steal percentage. The particle prefab is only passed
        // when that amount is positive.
        float lifeStealValue = ActionValue * LifeStealIncreaseEffectGetter.TotalEffectPercentage;

        if (lifeStealValue > 0)
        {
            BattleCharacter.HitPoint.Heal(lifeStealValue, LifeStealIncreaseEffectGetter.LifeStealParticlePrefab);
        }
        else
        {
            BattleCharacter.HitPoint.Heal(lifeStealValue);
        }
    }

    public virtual bool HasMissed()
    {
        // Unity's integer Range excludes its upper bound, so the roll is 1 to 99. A MissChance of
        // 10 misses on rolls 1 through 10.
        return UnityEngine.Random.Range(1, 100) <= MissChance ? true : false;
    }

    private void InitializeAction()
    {
        CheckHassMissed();
        // The cooldown starts when the hit resolves, not when the animation starts.
        CooldownCaller();
        // After this hit, a target at zero life or less triggers the target setter's death
        // handling.
        if (TargetSetterComponent.GetCurrentTarget().BattleCharacter.HitPoint.CurrentLife <= 0)
        {
            TargetSetterComponent.InitializeDeathOfTarget();
        }
    }

    protected virtual void CheckHassMissed()
    {
        if (!HasMissed())
        {
            InitilizeHasNotMissed();
        }
        else
        {
            InitializeHasMissed();
        }
    }

    protected virtual void InitilizeHasNotMissed()
    {
        // A character that died during its own animation lands no effect.
        if(!BattleCharacter.HitPoint.IsDead)
        {
            ActionEffect();
        }
    }

    protected virtual void InitializeHasMissed()
    {
        InstantiateMissEffect();
    }

    private void InstantiateMissEffect()
    {
        Instantiate(BattleCharacter.HitPoint.EvasionIncreaseEffectGetter.MissedEffectPrefab, TargetSetterComponent.GetCurrentTarget().transform.position, Quaternion.identity);
    }

    protected virtual void ActionEffect()
    {
        ActivateActionPerformedListeners();
        ApplyLifeSteal();
        BashChanceIncreaseEffectGetter.Roll();
    }

    private IEnumerator CooldownCoroutine()
    {
        IsOnCooldown = true;
        // The wait is Cooldown minus the speed multiplier, clamped at zero. Cooldown 2 with
        // multiplier 1 waits 1 second; with multiplier 3 it waits 0 seconds.
        float cooldown = Cooldown - AttackAnimationSpeedMultiplier;
        if (cooldown < 0)
        {
            cooldown = 0;
        }
        yield return new WaitForSeconds(cooldown);
        IsOnCooldown = false;
    }

    protected void CooldownCaller()
    {
        StartCoroutine(CooldownCoroutine());
    }

    public void CallPerformActionCoroutine()
    {
        // The iterator is kept so StopPerformActionCoroutine can cancel this exact run, for
        // instance when the player orders a move.
        currentPerformActionCoroutine = PerformActionCoroutine();
        StartCoroutine(currentPerformActionCoroutine);
    }

    public void StopPerformActionCoroutine()
    {
        if (currentPerformActionCoroutine != null)
        {
            StopCoroutine(currentPerformActionCoroutine);
        }
    }

    public virtual void PerformAction()
    {
        SetPerformingAction(true);
        Movement.SetDirection();
        CallPerformActionCoroutine();
        PerformAttackGrunt();
        PlayActionSoundEffect();
    }

    public void PerformAttackGrunt()
    {
        if (AttackGrunts.Length == 0 || !WillPerformAttackGrunt())
        {
            return;
        }
        int randomGruntIndex = Random.Range(0, AttackGrunts.Length);
        BattleCharacter.BattleArchitect.SoundEffectsController.PlaySoundEffect(AttackGrunts[randomGruntIndex], AttackGruntVolume);
    }

    private bool WillPerformAttackGrunt()
    {
        return Random.Range(0f, 1f) <= attackGruntChance;
    }

    protected float GetMultipliedActionValue()
    {
        // ActionValueMultiplier starts at 1 and only grows through AddActionValueMultiplier.
        return ActionValue * ActionValueMultiplier;
    }
}
