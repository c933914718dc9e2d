/*
 * An equipment end point for costumes. It reads the costume JSON saved under the character's name,
 * sets the sprite controller's costume flag and index, applies every costume effect to the
 * character, and reports the costume's damage and armor increments as stats. Initialize loads on
 * the first call, skips the second, and then repeats, so only odd-numbered calls load.
 */
using UnityEngine;

public class CostumeEquipmentEndPoint : EquipmentEndPoint
{
    public Costume CurrentCostume;

    private int currentIntializeCount;
    private int initializeMaxCount = 2;

    public override void Initialize()
    {
        // The counter goes 1, then 2; the call that reaches initializeMaxCount resets it to 0 and
        // returns without loading.
        currentIntializeCount++;
        if (currentIntializeCount == initializeMaxCount)
        {
            currentIntializeCount = 0;

            return;
        }

        base.Initialize();
    }

    protected override void InitializeHasItem()
    {
        // The base call applies the effects, through the overridden InitializeEffects, before the
        // costume flag and index are set.
        base.InitializeHasItem();

        BattleSpriteRendererController.HasCostume = true;
        BattleSpriteRendererController.CostumeIndex = CurrentCostume.CostumeIndex;
    }

    protected override void InitializeNoItem()
    {
        // The base call clears CurrentItem; CurrentCostume stays as it was loaded.
        base.InitializeNoItem();

        BattleSpriteRendererController.HasCostume = false;
    }

    /// <summary>
    /// This checks CurrentCostume instead of CurrentItem, because the overridden loader fills only
    /// CurrentCostume.
    /// </summary>
    protected override void CheckIfHasItem()
    {
        if (CurrentCostume == null)
        {
            InitializeNoItem();
            return;
        }

        InitializeHasItem();
    }

    public override float GetDamageStatValue()
    {
        if (CurrentCostume == null)
            return 0;

        return CurrentCostume.DamageIncrement;
    }

    public override float GetHitPointStatValue()
    {
        if (CurrentCostume == null)
            return 0;

        // The costume's ArmorIncrement serves as the hit point stat.
        return CurrentCostume.ArmorIncrement;
    }

    protected override void GetCurrentItem()
    {
        // The key is the character name followed by " Equipped Costume", with an empty-string
        // default when the key is absent.
        string equippedItemJson = PlayerPrefs.GetString(PlayerCharacter.GetCurrentCharacterName() + " Equipped Costume", string.Empty);
        CurrentCostume = Costume.CreateFromJson(equippedItemJson);
    }

    protected override void InitializeEffects()
    {
        // Unlike the base, every entry in the array is applied; each adds its percentage to the
        // getter indexed by its effect type.
        ItemEffect[] itemEffects = CurrentCostume.ItemEffects;
        for (int i = 0; i < CurrentCostume.ItemEffects.Length; i++)
        {
            ItemEffect itemEffect = itemEffects[i];
            PlayerCharacter.ItemEffectGettersController.ItemEffectGetters[(int)itemEffect.CurrentItemEffectType].AddValuePercentage(itemEffect.EffectValuePercentage);
        }
    }
}
