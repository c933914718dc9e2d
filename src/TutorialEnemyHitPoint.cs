/*
 * A tutorial enemy hit point whose death marks it dead, disables targeting and advances the
 * tutorial event's ender count; a DJ skill death is skipped once it is dead.
 */
using UnityEngine;

public class TutorialEnemyHitPoint : EnemyHitPoint
{
    public TutorialInGameEvent TutorialInGameEvent;

    public override void SetDie()
    {
        // The base SetDie is not called, so only these three steps run.
        IsDead = true;
        DisableTargeting();

        TutorialInGameEvent.AddEventEnderCount();
    }

    public override void DjSkillSetDie()
    {
        if (IsDead)
            return;

        SetDie();
    }

    public override void GetCurrentLife()
    {
        base.GetCurrentLife();
    }
}
