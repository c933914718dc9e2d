/*
 * Each enemy that enters the spotlight trigger takes skill damage of Damage times the owning
 * skill's caster action value, then picks a new target. Unless its movement is StaticMovement, it
 * is also knocked back. The knock-back turns movement off and slides the enemy over 0.5 seconds to
 * 10 units along the horizontal part of the push direction, at y 0. It then turns movement back
 * on, retargets and snaps the enemy to the end point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeadGuitaristSpotLight : MonoBehaviour
{
    private const float knockBackDuration = 0.5f;

    public float Damage;
    private const float knockBackValue = 10f;

    public LeadGuitaristSkill3 LeadGuitaristSkill3;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            SpotLightEffect(other.GetComponent<Enemy>());
        }
    }

    private void SpotLightEffect(Enemy enemy)
    {
        Vector2 direction = (enemy.transform.position - transform.position).normalized;

        if ((enemy.DefaultAction.Movement as StaticMovement) == null)
        {
            StartCoroutine(KnockBackCoroutine(enemy, direction));
        }

        enemy.EnemyHitPoint.SkillDamage(Damage *
            LeadGuitaristSkill3.BattleCharacter.DefaultAction.ActionValue);

        enemy.DefaultAction.TargetSetterComponent.GetNewTarget();
    }

    private IEnumerator KnockBackCoroutine(Enemy enemy, Vector2 direction)
    {
        float startTime = Time.time;
        Vector2 startPos = enemy.transform.position;
        Vector2 endPos = enemy.transform.position;
        endPos = new Vector2(endPos.x + (direction.x * knockBackValue), 0);

        enemy.DefaultAction.Movement.DisableMovement();

        while (Time.time < startTime + knockBackDuration)
        {
            // A dead enemy ends the coroutine at once, so none of the steps after the loop run for
            // it.
            if (enemy.HitPoint.IsDead)
            {
                yield break;
            }

            enemy.transform.position = Vector2.Lerp(startPos, endPos, (Time.time - startTime) / knockBackDuration);
            enemy.DefaultAction.Movement.SetOrderInLayer();
            yield return null;
        }

        enemy.DefaultAction.Movement.EnableMovement();
        enemy.DefaultAction.TargetSetterComponent.GetNewTarget();
        enemy.transform.position = endPos;
        enemy.DefaultAction.Movement.SetOrderInLayer();
    }
}
