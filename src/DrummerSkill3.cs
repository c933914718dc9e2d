/*
 * On the delayed effect, finds colliders on the target layers within Radius of this object. Each
 * BattleCharacter at or above this object's height takes the caster's action value as damage and
 * gets the stun debuff.
 */
using UnityEngine;

public class DrummerSkill3 : PlayerSkill
{
    public float Radius;

    public StunExternalEffect StunExternalEffect;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, Radius);
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        // A cast with zero distance and a zero direction only tests what overlaps the circle at
        // its start.
        RaycastHit2D[] hit = Physics2D.CircleCastAll(transform.position, Radius, Vector2.zero, 0, TargetLayerMask);

        for (int i = 0; i < hit.Length; i++)
        {
            BattleCharacter target = hit[i].collider.GetComponent<BattleCharacter>();
            if(target != null)
            {
                if (hit[i].transform.position.y >= transform.position.y)
                {
                    target.HitPoint.Damage(BattleCharacter.DefaultAction.ActionValue);
                    target.ExternalEffectsController.AddDebuff(StunExternalEffect);
                }
            }
        }
    }
}
