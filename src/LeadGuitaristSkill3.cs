/*
 * Activation shows the spotlight object, and the delayed effect sets its Damage to Value. The
 * spotlight multiplies that by the caster's action value when it hits an enemy.
 */
using UnityEngine;

public class LeadGuitaristSkill3 : PlayerSkill
{
    private const float scaleDuration = 1f;

    public LeadGuitaristSpotLight LeadGuitaristSpotLight;

    public override void Activate()
    {
        base.Activate();
        LeadGuitaristSpotLight.gameObject.SetActive(true);
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        LeadGuitaristSpotLight.Damage = Value;
    }

    public override void EndEffect()
    {
        base.EndEffect();
    }
}
