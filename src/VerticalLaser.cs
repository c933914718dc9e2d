/*
 * A vertical laser beam that, on touching a Character-tagged collider, applies the base laser
 * damage and then half the target's maximum life.
 */
using UnityEngine;

public class VerticalLaser : Laser
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Character"))
        {
            TargetGetter target = other.GetComponent<TargetGetter>();
            this.Damage(target);
        }
    }

    public override void Damage(TargetGetter target)
    {
        base.Damage(target);
        HitPoint hp = target.BattleCharacter.HitPoint;
        hp.Damage(hp.MaxLife * 0.5f);
    }
}
