/*
 * A throwable that, on landing, hides its sprite and burns its area every quarter second for
 * DamageDuration seconds, then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Molotov : Throwable
{
    private const float damageDelay = 0.25f;

    public float DamageDuration;

    protected override void ReachEndPositionEffect()
    {
        // Four ticks per second, so Damage 20 over 2 seconds becomes 2.5 per tick, about 20 in
        // total over 8 ticks.
        Damage = Damage / DamageDuration / 4;
        SpriteRenderer.color = Color.clear;
        
        InstantiateEffects();
        StartCoroutine(DamageOverTimeCoroutine());
        PlaySoundEffect();
    }

    private IEnumerator DamageOverTimeCoroutine()
    {
        float startTime = Time.time;
        WaitForSeconds delay = new WaitForSeconds(damageDelay);

        while (Time.time < startTime + DamageDuration)
        {
            DamageArea();
            yield return delay;
        }

        Destroy(gameObject);
    }
}
