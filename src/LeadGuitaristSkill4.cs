/*
 * Activation waits 0.93 seconds, then takes up to EnemyCount objects tagged Enemy, in the order
 * FindGameObjectsWithTag returns them. For each one whose target getter is targetable, it turns
 * the caster toward it and spawns a bullet at the lead guitarist's bullet spawn point. Each bullet
 * carries the default action value times Value as damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeadGuitaristSkill4 : PlayerSkill
{
    private const float attackDelay = 0.93f;
    public GameObject BulletPrefab;
    public Vector2 Size;
    public int EnemyCount = 5;

    public override void Activate()
    {
        base.Activate();
        StartCoroutine(AttackTargetCoroutine());
    }

    private IEnumerator AttackTargetCoroutine()
    {
        yield return new WaitForSeconds(attackDelay);

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        for (int i = 0; i < enemies.Length; i++)
        {
            // Stops once EnemyCount enemies have been taken; with 8 enemies and the default of 5,
            // indices 0 to 4 are attacked.
            if (i == EnemyCount) break;

            Enemy enemy = enemies[i].GetComponent<Enemy>();
            AttackTarget(enemy.DefaultAction.TargetGetterComponent);
        }
    }

    private void AttackTarget(TargetGetter currentTarget)
    {
        LeadGuitaristDefaultAction leadGuitaristDefaultAction = BattleCharacter.DefaultAction as LeadGuitaristDefaultAction;

        if (currentTarget != null && currentTarget.IsTargetable)
        {
            BattleCharacter.DefaultAction.Movement.SetDirection(currentTarget.transform.position);

            Projectile projectile = Instantiate(BulletPrefab,
               leadGuitaristDefaultAction.BulletInstantiationPosition.transform.position,
               Quaternion.identity).GetComponent<Projectile>();

            projectile.Initialize(leadGuitaristDefaultAction.ActionValue * Value, currentTarget, BattleCharacter);
        }
    }
}
