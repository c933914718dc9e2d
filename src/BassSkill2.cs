/*
 * Deals skill damage to every collider swept by a circle cast that carries an EnemyHitPoint. The
 * damage is the default action's value times Value, so an ActionValue of 10 with a Value of 1.5
 * gives 15.
 */
using UnityEngine;

public class BassSkill2 : PlayerSkill
{
    public float Radius;
    public Vector2 Direction;
    public GameObject CenterPoint;

    public float Distance;

    /// <summary>
    /// Editor gizmo showing only the cast's starting circle.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;

        Gizmos.DrawWireSphere(CenterPoint.transform.position, Radius);
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        RaycastHit2D[] hits = Physics2D.CircleCastAll(CenterPoint.transform.position, Radius,
            Direction,
            Distance,
            TargetLayerMask);

        for (int i = 0; i < hits.Length; i++)
        {
            // Colliders without an EnemyHitPoint are skipped.
            EnemyHitPoint hit = hits[i].collider.GetComponent<EnemyHitPoint>();

            if (hit != null)
            {
                hit.SkillDamage(BattleCharacter.DefaultAction.ActionValue * Value);
            }
        }
    }
}
