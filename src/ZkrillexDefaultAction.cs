/*
 * Melee default action that activates the skill instead of attacking on the third call, then on
 * every fourth call, because the counter resets to -1.
 */
using UnityEngine;

public class ZkrillexDefaultAction : MeleeDefaultAction
{
    private const int skillActivateDelay = 3;

    private int currentAttackCount;

    public ZkrillexEnemySkill ZkrillexEnemySkill;

    public override void PerformAction()
    {
        if (currentAttackCount == skillActivateDelay - 1)
        {
            ZkrillexEnemySkill.Activate();

            currentAttackCount = - 1;
            
            CallPerformActionCoroutine();
        }
        else
        {
            base.PerformAction();

            currentAttackCount++;
        }
    }
}
