/*
 * Accumulates an item effect's percentage; AddValuePercentage adds the value to the total and
 * passes only that increment to Effect.
 */
using UnityEngine;

public class ItemEffectGetter : MonoBehaviour
{
    public string ItemEffectName;
    public PlayerCharacter PlayerCharacter;
    public float TotalEffectPercentage;

    public void Initialize()
    {

    }

    public void Reset()
    {
        // Zeroes the total only; effects already applied stay.
        TotalEffectPercentage = 0;
    }

    public virtual void AddValuePercentage(float value)
    {
        TotalEffectPercentage += value;
        Effect(value);
    }

    protected virtual void Effect(float value)
    {

    }
}
