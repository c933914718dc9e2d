/*
 * A boss-side junky explosion that heals Enemy-tagged targets by Value and damages every other
 * target by Value.
 */
using UnityEngine;

public class ZombieJunkyEnemySkillBoss : ZombieJunkyEnemySkill
{
    protected override void DamageEnemy(TargetGetter currentTarget)
    {
        if (currentTarget.gameObject.CompareTag("Enemy"))
        {
            currentTarget.BattleCharacter.HitPoint.Heal(this.Value);
        }
        else
        {
            currentTarget.BattleCharacter.HitPoint.Damage(this.Value);
        }
    }
}
