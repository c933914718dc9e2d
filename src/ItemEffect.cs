using UnityEngine;

[System.Serializable]
public class ItemEffect
{
    /// <summary>
    /// The integer value indexes ItemEffectGettersController.ItemEffectGetters, so each player's
    /// getter array must list its getters in this order.
    /// </summary>
    public enum ItemEffectType
    {
        DamageIncrease = 0,
        HealthIncrease = 1,
        HealthRegenerationIncrease = 2,
        DamageReduction = 3,
        EvasionIncrease = 4,
        LifeStealIncrease = 5,
        BashChanceIncrease = 6,
        AttackRateIncrease = 7,
        CooldownReduction = 8,
        MovementSpeedIncrease = 9
    }

    /// <summary>
    /// Indexed like ItemEffectType. Each name ends in " +" because the percentage follows directly.
    /// </summary>
    static readonly string[] itemEffectNames =
    {
        "Damage +",
        "Health +",
        "Health Regeneration +",
        "Damage Reduction +",
        "Evasion +",
        "Life Steal +",
        "Bash Chance +",
        "Attack Rate +",
        "Cooldown Reduction +",
        "Movement Speed +"
    };

    public ItemEffectType CurrentItemEffectType;
    /// <summary>
    /// Stored as a fraction, so 0.15 means fifteen percent.
    /// </summary>
    public float EffectValuePercentage;

    public string GetName()
    {
        return itemEffectNames[(int)CurrentItemEffectType];
    }
}
