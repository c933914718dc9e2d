/*
 * On the delayed effect, gives the movement speed and damage debuffs to each BattleCharacter whose
 * collider on the target layers overlaps a circle of Radius around this object. Radius is drawn as
 * a wire sphere in the editor.
 */
using UnityEngine;

public class DrummerSkill4 : PlayerSkill
{
    public float Radius;

    #region External Effect
    public MovementSpeedDecrease MovementSpeedDecrease;
    public DamageDecrease DamageDecrease;
    #endregion

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, Radius);
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        RaycastHit2D[] hit = Physics2D.CircleCastAll(transform.position, Radius, Vector2.zero, 0, TargetLayerMask);

        for (int i = 0; i < hit.Length; i++)
        {
            BattleCharacter target = hit[i].collider.GetComponent<BattleCharacter>();
            if (target != null)
            {
                target.ExternalEffectsController.AddDebuff(MovementSpeedDecrease);
                target.ExternalEffectsController.AddDebuff(DamageDecrease);
            }
        }
    }
}
