/*
 * From the delayed effect on, the lead guitarist's default action uses this skill's projectile as
 * its current bullet prefab. EndEffect then calls ResetProjectile on the default action.
 */
using UnityEngine;

public class LeadGuitaristSkill2 : PlayerSkill
{
    public LeadGuitaristSkill2Projectile LeadGuitaristSkill2Projectile;

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        ((LeadGuitaristDefaultAction)BattleCharacter.DefaultAction).CurrentBulletPrefab =
            LeadGuitaristSkill2Projectile.gameObject;
    }

    public override void EndEffect()
    {
        base.EndEffect();

        ((LeadGuitaristDefaultAction)BattleCharacter.DefaultAction).ResetProjectile();
    }
}
