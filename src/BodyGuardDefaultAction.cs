/*
 * Melee default action that counts its attacks and activates the attached skill on every fourth
 * one, and clears the target when stun begins and when it ends.
 */
using UnityEngine;

public class BodyGuardDefaultAction : MeleeDefaultAction
{
    private const int MaxHitCount = 4;

    public int HitCount;

    public ZombieBodyGuardEnemySkill ZombieBodyGuardEnemySkill;

    public override void PerformAction()
    {
        base.PerformAction();

        // Counted after the base attack, so from 0 the fourth call reaches 4, resets the count and
        // triggers the skill.
        HitCount++;

        if (HitCount == MaxHitCount)
        {
            HitCount = 0; // reset hit count

            ZombieBodyGuardEnemySkill.Activate();
        }
    }

    public override void OnStun()
    {
        base.OnStun();

        TargetSetterComponent.Target = null;
    }

    public override void OnEndStun()
    {
        base.OnEndStun();

        TargetSetterComponent.Target = null;
    }

    public override bool CanPerform()
    {
        return base.CanPerform();
    }
}
