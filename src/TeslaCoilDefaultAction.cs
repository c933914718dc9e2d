/*
 * Area attack that stays unusable for Delay seconds after Start, then deals electric damage every
 * tenth of a second to tagged characters inside an offset box until one second before its
 * animation ends.
 */
using UnityEngine;
using System.Collections;

public class TeslaCoilDefaultAction : DefaultAction
{
    private const float damageDelay = 0.1f;
    private const float attackOffset = 1f;

    public Vector2 Size;

    public Vector2 Origin;

    public float Delay;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;

        // Draws the same box that Damage casts, so the hit area can be checked in the editor.
        Gizmos.DrawWireCube(new Vector2(transform.position.x + Origin.x, transform.position.y + Origin.y), Size);
    }

    void Start()
    {
        StartCoroutine(DelayAction());
    }

    private IEnumerator DelayAction()
    {
        // Reuses the cooldown flag so that CanPerform refuses the action until the start delay has
        // passed.
        IsOnCooldown = true;

        yield return new WaitForSeconds(Delay);

        IsOnCooldown = false;
    }

    protected override void ActionEffect()
    {
        base.ActionEffect();

        StartCoroutine(ContinuousDamage());
    }

    private IEnumerator ContinuousDamage()
    {
        var startTime = Time.time;

        // For example, a 2.5 s clip gives 1.5 s, about fifteen ticks; a clip of one second or less
        // gives no damage.
        var duration = ActionAnimationClip.length - attackOffset;
        
        var delay = new WaitForSeconds(damageDelay);

        while (Time.time < startTime + duration)
        {
            Damage();

            yield return delay;
        }
    }

    private void Damage()
    {
        // The cast covers zero distance, so it only collects colliders on the target layers that
        // overlap the box.
        RaycastHit2D[] hits = Physics2D.BoxCastAll(new Vector2(transform.position.x + Origin.x, transform.position.y + Origin.y), Size, 0, Vector2.zero, TargetLayerMask);

        for (int i = 0; i < hits.Length; i++)
        {
            // can only hit player
            if (!hits[i].collider.gameObject.CompareTag("Character"))
            {
                continue;
            }

            CharacterHitPoint charHitPoint = hits[i].collider.GetComponent<CharacterHitPoint>();

            charHitPoint.ElectricDamage(ActionValue, TargetGetterComponent);
        }
    }

    public override bool CanPerform()
    {
        if (IsOnCooldown || IsPerformingAction || CurrentDefaultActionState == DefaultActionState.Disabled)
        {
            return false;
        }

        return true;
    }

    protected override IEnumerator PerformActionCoroutine()
    {
        // The effect lands offset-length before the animation ends, and the cooldown starts only
        // after the full length.
        yield return new WaitForSeconds(GetAnimationFullLength() - GetAnimationOffsetLength());

        ActionEffect();

        yield return new WaitForSeconds(GetAnimationOffsetLength());

        CooldownCaller();

        SetPerformingAction(false);
    }
}
