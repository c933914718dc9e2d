/*
 * A suicide explosion. When the delayed effect fires on a living junky, it spawns an explosion
 * effect, damages every target within Radius, plays its action sound and then kills itself.
 * DamageEnemy is virtual so subclasses can change what happens to each target hit.
 */
using UnityEngine;

public class ZombieJunkyEnemySkill : EnemySkill
{
    public GameObject Explosion;
    public float Radius;

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(this.transform.position, this.Radius);
    }

    protected override void DelayedEffect()
    {
        // A junky that has already died skips the whole effect, including the base call.
        if (this.BattleCharacter.HitPoint.IsDead)
        {
            return;
        }

        base.DelayedEffect();
        this.InstantiateExplosion();
        this.DamageEnemies();

        this.BattleCharacter.DefaultAction.PlayActionSoundEffect();
        this.BattleCharacter.HitPoint.SetDie();
    }

    private void InstantiateExplosion()
    {
        GameObject.Instantiate(this.Explosion, this.transform.position, Quaternion.identity);
    }

    protected virtual void DamageEnemies()
    {
        // Because the cast distance is zero, it returns only colliders overlapping the circle.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(
            this.transform.position,
            this.Radius,
            Vector2.zero,
            0,
            this.TargetLayerMask);

        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider != null)
            {
                TargetGetter enemy = hits[i].collider.GetComponent<TargetGetter>();

                this.DamageEnemy(enemy);
            }
        }
    }

    protected virtual void DamageEnemy(TargetGetter currentTarget)
    {
        currentTarget.BattleCharacter.HitPoint.Damage(this.Value);
    }
}
