/*
 * A dash-and-stun charge. Activation disables the default action, picks a new target and starts a
 * dash that moves the zombie toward that target each frame. The dash ends when the zombie is
 * within one unit, dies, or the target disappears or becomes untargetable. It then finishes the
 * skill and, if the target is still valid, damages and stuns it and locks onto it. Being stunned
 * stops the dash through the handler registered in Start.
 */
using System.Collections;
using UnityEngine;

public class ZombieBodyGuardEnemySkill : EnemySkill
{
    private const float targetDistanceOffset = 1f;
    private const float speed = 30f;
    public StunExternalEffect StunExternalEffect;
    public CharacterTypeTargetSetter CharacterTypeTargetSetter;
    private IEnumerator currentDashCoroutine;

    private void Start()
    {
        this.BattleCharacter.OnStunDelegateHandler += this.StopDash;
    }

    public override void Activate()
    {
        base.Activate();
        this.BattleCharacter.DefaultAction.Disable();
        this.CharacterTypeTargetSetter.IncrementTarget();

        this.currentDashCoroutine = this.DashCoroutine();
        this.StartCoroutine(this.currentDashCoroutine);
    }

    /// <summary>
    /// Overrides the base coroutine with one that only waits a single frame.
    /// </summary>
    protected override IEnumerator SkillAnimationTriggerCoroutine()
    {
        yield return null;
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();
        this.InitializeEndSkillAnimation();
        this.BattleCharacter.DefaultAction.Enabled();
    }

    public override void EndEffect()
    {
        base.EndEffect();
    }

    /// <summary>
    /// A dash stopped here never reaches EndDash, so the skill's delayed and end effects are
    /// skipped.
    /// </summary>
    public void StopDash()
    {
        if (this.currentDashCoroutine != null)
        {
            this.StopCoroutine(this.currentDashCoroutine);
        }
    }

    private IEnumerator DashCoroutine()
    {
        // The target is read once, so a later change of target does not redirect the dash.
        TargetGetter target = this.BattleCharacter.DefaultAction.TargetSetterComponent.Target;

        while (
            !this.BattleCharacter.HitPoint.IsDead && 
            target != null &&
            target.IsTargetable &&
            Vector2.Distance(target.transform.position, this.BattleCharacter.transform.position) > ZombieBodyGuardEnemySkill.targetDistanceOffset)
        {
            // Moves at 30 units per second, which is 0.5 units a frame at 60 fps.
            this.BattleCharacter.transform.position = Vector2.MoveTowards(this.BattleCharacter.transform.position, target.transform.position, Time.deltaTime * ZombieBodyGuardEnemySkill.speed);

            this.BattleCharacter.DefaultAction.Movement.SetDirection(target.transform.position);

            this.BattleCharacter.DefaultAction.Movement.SetOrderInLayer();

            yield return null;
        }

        this.EndDash();

        this.Stun(target);
    }

    public void EndDash()
    {
        this.DelayedEffect();
        this.EndEffect();
    }

    private void Stun(TargetGetter target)
    {
        if (target != null && target.IsTargetable && !this.BattleCharacter.HitPoint.IsDead)
        {
            target.BattleCharacter.HitPoint.Damage(this.Value);
            target.BattleCharacter.ExternalEffectsController.AddDebuff(this.StunExternalEffect);
            this.BattleCharacter.DefaultAction.TargetSetterComponent.InitializeHasTarget(target);
        }
    }
}
