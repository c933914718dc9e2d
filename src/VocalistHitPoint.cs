/*
 * Adds a regeneration of 1 life per second that starts 2 seconds after ExtraRegenCaller; each hit
 * restarts it once it exists.
 */
using UnityEngine;
using System.Collections;

public class VocalistHitPoint : CharacterHitPoint
{
    const float extraRegenDelay = 2;
    const float extraRegenValue = 1;

    IEnumerator currentExtraRegenCoroutine;

    public override void Initialize(int level)
    {
        base.Initialize(level);
    }

    public override void Damage(float value)
    {
        base.Damage(value);

        // Only restarts when already started, so a hit before the first ExtraRegenCaller starts
        // nothing; each hit delays healing by another 2 seconds.
        if (currentExtraRegenCoroutine != null)
        {
            StopCoroutine(currentExtraRegenCoroutine);
            ExtraRegenCaller();
        }
    }


    public void ExtraRegenCaller()
    {
        currentExtraRegenCoroutine = ExtraRegenCoroutine();
        StartCoroutine(currentExtraRegenCoroutine);
    }

    IEnumerator ExtraRegenCoroutine()
    {
        yield return new WaitForSeconds(extraRegenDelay);

        while (true)
        {
            Heal(extraRegenValue);
            yield return new WaitForSeconds(1);
        }
    }
}
