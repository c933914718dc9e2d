/*
 * After the delay, DelayedEffect shows the Shield and starts a coroutine. For Duration seconds,
 * the coroutine applies flat skill damage equal to Value to each collider in the circle every 0.2
 * seconds. EndEffect hides the Shield again. The loop ends on its own once Duration has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrummerSkill2 : PlayerSkill
{
    private const float damageDelay = 0.2f;
    public float Radius;
    public GameObject Shield;

    protected override void DelayedEffect()
    {
        base.DelayedEffect();
        Shield.SetActive(true);
        StartCoroutine(SkillCoroutine());
    }
    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, Radius);
    }

    private IEnumerator SkillCoroutine()
    {
        float startTime = Time.time;
        // One WaitForSeconds instance is reused for every tick instead of allocating one per loop.
        WaitForSeconds delay = new WaitForSeconds(damageDelay);
        // The first tick is immediate. With Duration 1, ticks land at about 0, 0.2, 0.4, 0.6 and
        // 0.8 seconds, which is five hits.
        while (Time.time < startTime + Duration)
        {
            Damage();
            yield return delay;
        }
    }

    public override void EndEffect()
    {
        base.EndEffect();
        Shield.SetActive(false);
    }

    private void Damage()
    {
        RaycastHit2D[] hit = Physics2D.CircleCastAll(transform.position, Radius, Vector2.zero, 0f, TargetLayerMask);
        for (int i = 0; i < hit.Length; i++)
        {
            EnemyHitPoint hitPoint = hit[i].collider.GetComponent<EnemyHitPoint>();
            // Damage here is Value alone, not scaled by the character's action value.
            hitPoint.SkillDamage(Value);
        }
    }
}
