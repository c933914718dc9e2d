/*
 * After the skill's delay, every target on TargetLayerMask within Radius that has a TargetSetter
 * is made to target this character and receives the taunt debuff.
 */
using UnityEngine;

public class DrummerSkill1 : PlayerSkill
{
    public float Radius;
    public TauntExternalEffect TauntExternalEffect;

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, Radius);
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();
        // A zero-distance circle cast works as an overlap query of the circle around the skill's
        // position.
        RaycastHit2D[] hit = Physics2D.CircleCastAll(transform.position, Radius, Vector2.zero, 0f, TargetLayerMask);
        for (int i = 0; i < hit.Length; i++)
        {
            TargetSetter targetSetter = hit[i].collider.GetComponent<TargetSetter>();
            // Hits without a TargetSetter are skipped.
            if (targetSetter != null)
            {
                targetSetter.InitializeHasTarget(BattleCharacter.DefaultAction.TargetGetterComponent);
                targetSetter.BattleCharacter.ExternalEffectsController.AddDebuff(TauntExternalEffect);
            }
        }
    }
}
