/*
 * Loads a character's equipped item for one slot from PlayerPrefs JSON, then branches. With an
 * item, it adds the item's bonus effects to the character's effect getters; without one, it clears
 * CurrentItem. Subclasses hook the two branches to update sprites and may replace the loader. Both
 * stat getters return the item's stat value, or 0 when nothing is equipped.
 */
using UnityEngine;

public class EquipmentEndPoint : MonoBehaviour
{
    public BattleSpriteRendererController BattleSpriteRendererController;
    public PlayerCharacter PlayerCharacter;

    public int ItemTypeIndex;

    public Item CurrentItem;

    public virtual void Initialize()
    {
        // Loading must come first, because the branch below looks only at CurrentItem.
        GetCurrentItem();

        CheckIfHasItem();
    }

    protected virtual void InitializeNoItem()
    {
        CurrentItem = null;
    }

    protected virtual void CheckIfHasItem()
    {
        if (CurrentItem == null)
        {
            InitializeNoItem();
            return;
        }

        InitializeHasItem();
    }

    protected virtual void InitializeHasItem()
    {
        InitializeEffects();
    }

    public virtual float GetDamageStatValue()
    {
        if (CurrentItem == null)
            return 0;

        // Both stat getters return the same GetStatValue result.
        return CurrentItem.GetStatValue();
    }

    public virtual float GetHitPointStatValue()
    {
        if (CurrentItem == null)
            return 0;

        return CurrentItem.GetStatValue();
    }

    protected virtual void InitializeStat()
    {
    }

    protected virtual void InitializeEffects()
    {
        ItemEffect[] itemEffects = CurrentItem.ItemEffects;
        // Only the first GetBonusEffectCount entries of ItemEffects apply; for example, a count of
        // 2 with 4 effects adds two.
        for (int i = 0; i < CurrentItem.GetBonusEffectCount(); i++)
        {
            ItemEffect itemEffect = itemEffects[i];
            // The integer value of the effect type indexes the getter array, so the array order
            // must match the enum.
            PlayerCharacter.ItemEffectGettersController.ItemEffectGetters[(int)itemEffect.CurrentItemEffectType].AddValuePercentage(itemEffect.EffectValuePercentage);
        }
    }

    protected virtual void GetCurrentItem()
    {
        string itemTag = GetEquippedItemTag();
        string equippedItemJson = PlayerPrefs.GetString(itemTag, string.Empty);
        CurrentItem = Item.CreateFromJson(equippedItemJson);
    }

    public virtual string GetEquippedItemTag()
    {
        // The key joins the character name, the slot index and " Equipped Item"; slot 1 of a
        // character named A gives "A1 Equipped Item".
        return PlayerCharacter.GetCurrentCharacterName() + ItemTypeIndex + " Equipped Item";
    }
}
