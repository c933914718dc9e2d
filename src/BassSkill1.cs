/*
 * When the skill's delayed effect fires, it deals one skill hit to a single enemy and stuns it.
 * The target is the default action's current target if it is within movement range. Otherwise it
 * is the first collider found by a circle cast. A hit-circle object is spawned only for a target
 * found by the cast.
 */
using UnityEngine;

public class BassSkill1 : PlayerSkill
{
    public float Radius;
    public Vector2 Direction;
    public GameObject CenterPoint;
    public GameObject HitCircle;

    public StunExternalEffect StunExternalEffect;

    public float Distance;

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        BattleCharacter target = GetTarget();

        if (target != null)
        {
            // A target whose collider is disabled gets neither the damage nor the stun.
            if (target.Collider.enabled == false)
            {
                return;
            }

            (target.HitPoint as EnemyHitPoint).SkillDamage(BattleCharacter.DefaultAction.ActionValue * Value);

            target.ExternalEffectsController.AddDebuff(StunExternalEffect);
        }
    }

    private BattleCharacter GetTarget()
    {
        TargetGetter target = BattleCharacter.DefaultAction.TargetSetterComponent.Target;

        if (target != null)
        {
            // Range here is judged by the movement component, not by Radius or Distance.
            if (BattleCharacter.DefaultAction.Movement.InRange(target.transform.position))
            {
                return target.BattleCharacter;
            }
        }

        return GetRandomTarget();
    }

    public BattleCharacter GetRandomTarget()
    {
        TargetGetter target = null;

        // CircleCast reports only the first collider hit along Direction within Distance, filtered
        // by TargetLayerMask.
        RaycastHit2D hit = Physics2D.CircleCast(CenterPoint.transform.position, Radius,
            Direction,
            Distance,
            TargetLayerMask);

        if (hit != null && hit.collider != null)
        {
            target = hit.collider.GetComponent<TargetGetter>();

            // The marker goes at the first sprite renderer's position, not at the collider's
            // position.
            InstantiateHitCircle(target.BattleCharacter.BattleSpriteRendererController.BattleSpriteRenderers[0].transform.position);

            return target.BattleCharacter;
        }

        return null;
    }

    private void InstantiateHitCircle(Vector2 position)
    {
        // The copy spawns at this skill's position and is then moved to the given point.
        GameObject hitCircle = Instantiate(HitCircle, transform.position, Quaternion.identity);

        hitCircle.transform.position = position;
    }
}
