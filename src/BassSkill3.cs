/*
 * Activate sets the character's IsDead flag, and DelayedEffect clears it again. DelayedEffect then
 * re-enables movement, adds an invisibility buff and runs one box-shaped damage pass. That pass
 * hits targets in a box placed above the skill's position. It only counts targets whose position
 * is not below the character.
 */
using UnityEngine;

public class BassSkill3 : PlayerSkill
{
    /// <summary>
    /// The damage box is centred this many units above the skill object's own position, not the
    /// character's.
    /// </summary>
    private const float yOffSet = 3f;
    public InvisibilityExternalEffect InvisibilityExternalEffect;
    public Vector2 Size;

    private Vector2 GetOrigin()
    {
        return new Vector2(transform.position.x, transform.position.y + yOffSet);
    }

    public override void Activate()
    {
        base.Activate();
        // IsDead stays true from activation until DelayedEffect resets it.
        BattleCharacter.HitPoint.IsDead = true;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireCube(GetOrigin(), Size);
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();
        BattleCharacter.DefaultAction.Movement.isDisabled = false;
        BattleCharacter.HitPoint.IsDead = false;
        BattleCharacter.ExternalEffectsController.AddBuff(InvisibilityExternalEffect);
        Damage();
    }

    public override void EndEffect()
    {
        base.EndEffect();
    }

    public void Damage()
    {
        RaycastHit2D[] hit = Physics2D.BoxCastAll(GetOrigin(), Size, 0f, Vector2.zero, 0f, TargetLayerMask);
        for (int i = 0; i < hit.Length; i++)
        {
            if (hit[i].collider == null)
            {
                continue;
            }
            // Hits below the character are skipped. With the character at y = 2, a target at y =
            // 1.5 is ignored and a target at y = 2 is damaged.
            if (hit[i].transform.position.y < BattleCharacter.transform.position.y)
            {
                continue;
            }
            HitPoint hitPoint = hit[i].collider.GetComponent<HitPoint>();
            // Damage scales with the character's action value, so Value 1.5 with ActionValue 20
            // deals 30.
            hitPoint.Damage(Value * BattleCharacter.DefaultAction.ActionValue);
        }
    }
}
