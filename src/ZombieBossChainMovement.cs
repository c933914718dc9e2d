using System.Collections;
using UnityEngine;

/// <summary>
/// The chain thrown by the smoker boss leaves the fighters alone: it crawls back to the boss and
/// heals it whenever its heal skill is ready, until the boss dies.
/// </summary>
public class ZombieBossChainMovement : Movement
{
    public ZombieBossChainHealSkill ZombieBossChainHealSkill;

    protected override IEnumerator MoveToTargetCoroutine(TargetGetter target)
    {
        WaitForEndOfFrame delay = new WaitForEndOfFrame();
        HitPoint bossHitPoint = ZombieBossChainHealSkill.ZombieBossSmokerHitPoint;

        while (bossHitPoint != null && !bossHitPoint.IsDead)
        {
            Vector2 bossPosition = bossHitPoint.transform.position;

            if (InRange(bossPosition))
            {
                SetMovementState(MovementState.Idle);
                if (!ZombieBossChainHealSkill.OnCooldown && !DefaultAction.IsPerformingSkill)
                {
                    ZombieBossChainHealSkill.Activate();
                }
            }
            else if (!isDisabled)
            {
                MoveStep(bossPosition);
            }

            yield return delay;
        }

        SetMovementState(MovementState.Idle);
    }
}
