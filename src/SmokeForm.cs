/*
 * A smoke-form dash variant that skips the sprite switch in Start. Its delayed effect only clears
 * the performing-skill flags and re-enables movement, without moving the boss.
 */
using UnityEngine;

public class SmokeForm : SmokeForm2
{
    public override void Activate()
    {
        base.Activate();
    }

    protected override void Start()
    {
    }

    protected override void DelayedEffect()
    {
        this.BattleCharacter.DefaultAction.IsPerformingSkill = false;
        this.BattleCharacter.DefaultAction.Movement.ForceEnableMovement();
        this.BattleCharacter.Animator.SetBool("Performing Skill", false);
    }
}
