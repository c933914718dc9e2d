/*
 * A boss hit point whose death calls, for both ordinary and DJ skill deaths, play the death grunt
 * and disable targeting, and do nothing once IsDead is already set.
 */
using UnityEngine;

public class BossChainComboHitpoint : BossChainSoloHitPoint
{
    public BossSmokerDefaultAction BossSmokerDefaultAction;

    public override void SetDie()
    {
        if (IsDead)
            return;

        PlayDeathGrunt();
        DisableTargeting();
    }

    public override void DjSkillSetDie()
    {
        if (IsDead)
            return;

        PlayDeathGrunt();
        DisableTargeting();
    }
}
