/*
 * Player melee that walks toward an out-of-range target instead of attacking, and spawns a random
 * hit animation on the enemy when the blow lands. The animation is placed at the enemy's last
 * sprite renderer and sorted one above the enemy's sorting group. CheckIfHasTarget points the
 * enemy's targeting back at this character when the enemy has no target, or when its target is a
 * ranged unit that reached its first position and moves randomly.
 */
using UnityEngine;

public class PlayerMeleeDefaultAction : MeleeDefaultAction {
    public GameObject[] HitAnimations;

    public override void PerformAction()
    {
        WithinRange = Movement.InRange(TargetSetterComponent.GetCurrentTarget().transform.position);

        if (WithinRange == false)
        {
            Movement.MoveToTargetRangeCaller(TargetSetterComponent.GetCurrentTarget());
            // The performing flag is cleared right away, since no attack happens this time.
            SetPerformingAction(false);
            return;
        }

        base.PerformAction();
    }

    protected override void ActionEffect()
    {
        base.ActionEffect();
        InstantiateHitAnimation(TargetSetterComponent.GetCurrentTarget().BattleCharacter as Enemy);
    }

    public void InstantiateHitAnimation(Enemy target)
    {
        GameObject spriteRenderObject = target.BattleSpriteRendererController.BattleSpriteRenderers[target.BattleSpriteRendererController.BattleSpriteRenderers.Length - 1].gameObject;
        GameObject hitAnimation = Instantiate(HitAnimations[Random.Range(0, HitAnimations.Length)], spriteRenderObject.transform.position, Quaternion.identity);
        hitAnimation.GetComponent<SpriteRenderer>().sortingOrder = target.DefaultAction.Movement.SortingGroup.sortingOrder + 1;
    }

    void CheckIfHasTarget()
    {
        TargetSetter targetSetter = TargetSetterComponent.GetCurrentTarget().DefaultAction.TargetSetterComponent;

        if (targetSetter.GetCurrentTarget() == null)
        {
            targetSetter.InitializeMeleeTarget(TargetGetterComponent);
        } else
        {
            RangeMovement rangeMovement = targetSetter.GetCurrentTarget().gameObject.GetComponent<RangeMovement>();

            if (rangeMovement != null)
            {
                if (rangeMovement.GotToFirstPosition && rangeMovement.RandomPosition)
                {
                    targetSetter.InitializeMeleeTarget(TargetGetterComponent);
                }
            }
        }
    }
}
