/*
 * An area electric attack. When the delayed effect fires, it collects every collider on the target
 * layers that overlaps a box offset from the boss by Origin. Each Character-tagged one takes
 * electric damage of Value, with the boss named as the source. The gizmo draws the same box.
 */
using UnityEngine;

public class ZkrillexEnemySkill : EnemySkill
{
    public Vector2 Size;
    public Vector2 Origin;

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(new Vector2(this.transform.position.x + this.Origin.x, this.transform.position.y + this.Origin.y), this.Size);
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        RaycastHit2D[] hits = Physics2D.BoxCastAll(
        new Vector2(this.transform.position.x + this.Origin.x, this.transform.position.y + this.Origin.y),
        this.Size,
        0f,
        Vector2.zero,
        0f,
        (int)this.TargetLayerMask);

        for (int i = 0; i < hits.Length; i++)
        {
            if (!(hits[i].collider.gameObject.CompareTag("Character")))
            {
                continue;
            }

            CharacterHitPoint target = hits[i].collider.GetComponent<CharacterHitPoint>();
            target.ElectricDamage(this.Value, this.BattleCharacter.DefaultAction.TargetGetterComponent);
        }
    }
}
