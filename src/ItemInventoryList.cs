/*
 * Builds randomized Item values from inspector-set tables. Per-character arrays are gathered
 * lazily into lists indexed by character type and item type. The character order is 0 bassist, 1
 * vocalist, 2 guitarist, 3 drummer, matching PlayerCharacter.CharacterNames. The item order is 0
 * weapon, 1 armor, 2 accessory. GetItem calls PopulateAllList first, so the random helpers work on
 * a fresh asset. Each item gets a clamped rank, a prefixed name, a cost, three distinct effects
 * and stat values. Ranks are tied to the player's level through RankLevelDivider.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemInventoryList : ScriptableObject
{
    public const int ItemEffectsCount = 3;
    public const int CharacterTypeCount = 4;
    public const int ItemTypeCount = 3;
    /// <summary>
    /// Levels per rank step. It also caps ranks at 4 in GetItem.
    /// </summary>
    public const int RankLevelDivider = 5;
    public Sprite EmptyInventorySlotRankSprite;
    public Sprite[] StatIcons;
    public Sprite[] EquippedIcons;
    public Sprite[] InventorySlotRankSprites;
    public string[] ItemPrefixesPerRank;
    public string[] AccesoryNames;
    public string[] WeaponNames;
    public string[] ArmorNames;
    public string[] StatSuffixes;
    public float[] BassistItemsValueIncrements;
    public float[] VocalistItemsValueIncrements;
    public float[] GuitaristItemsValueIncrements;
    public float[] DrummerItemsValueIncrements;
    public int[] BassistBaseStatValue;
    public int[] VocalistBaseStatValue;
    public int[] GuiataristBaseStatValue;
    public int[] DrummerBaseStatValue;
    public int[] BuyCostPerRank;
    public ItemEffect[] BassistWeaponItemEffects;
    public ItemEffect[] BassistArmorItemEffects;
    public ItemEffect[] BassistAccessoryItemEffects;
    public ItemEffect[] VocalistWeaponItemEffects;
    public ItemEffect[] VocalistArmorItemEffects;
    public ItemEffect[] VocalistAccessoryItemEffects;
    public ItemEffect[] GuitaristWeaponItemEffects;
    public ItemEffect[] GuitaristArmorItemEffects;
    public ItemEffect[] GuitaristAccessoryItemEffects;
    public ItemEffect[] DrummerWeaponItemEffects;
    public ItemEffect[] DrummerArmorItemEffects;
    public ItemEffect[] DrummerGuitaristAccessoryItemEffects;
    public List<ItemEffect[]> BassistItemEffects;
    public List<ItemEffect[]> VocalistItemEffects;
    public List<ItemEffect[]> GuitaristItemEffects;
    public List<ItemEffect[]> DrummerItemEffects;
    public ItemIcon BassistItemIcons;
    public ItemIcon VocalistItemIcons;
    public ItemIcon GuitaristItemIcons;
    public ItemIcon DrummerItemIcons;
    public List<List<ItemEffect[]>> ItemEffects;
    public List<ItemIcon> ItemIcons;
    public List<float[]> StatValueIncrements;
    public List<int[]> BaseStatValues;
    public List<string[]> ItemNames;

    public void PopulateItemIcons()
    {
        // An empty list is rebuilt as well as a null one; the other Populate methods check only
        // for null.
        if (ItemIcons == null || ItemIcons.Count == 0)
        {
            ItemIcons = new List<ItemIcon>();
            ItemIcons.Add(BassistItemIcons);
            ItemIcons.Add(VocalistItemIcons);
            ItemIcons.Add(GuitaristItemIcons);
            ItemIcons.Add(DrummerItemIcons);
        }
    }

    public void PopulateItemNames()
    {
        if (ItemNames != null)
        {
            return;
        }
        ItemNames = new List<string[]>();
        // Names are indexed item type first, then character: ItemNames[itemType][characterType].
        ItemNames.Add(WeaponNames);
        ItemNames.Add(ArmorNames);
        ItemNames.Add(AccesoryNames);
    }

    public void PopulateItemEffectsList()
    {
        if (ItemEffects != null)
        {
            return;
        }
        ItemEffects = new List<List<ItemEffect[]>>();
        PopulateBassistItemEffects();
        PopulateVocalistItemEffects();
        PopulateGuitaristItemEffects();
        PopulateDrummerItemEffects();
        // The order these are added in fixes the character index used by GetRandomItemEffects.
        ItemEffects.Add(BassistItemEffects);
        ItemEffects.Add(VocalistItemEffects);
        ItemEffects.Add(GuitaristItemEffects);
        ItemEffects.Add(DrummerItemEffects);
    }
    public void PopulateBassistItemEffects()
    {
        BassistItemEffects = new List<ItemEffect[]>();
        BassistItemEffects.Add(BassistWeaponItemEffects);
        BassistItemEffects.Add(BassistArmorItemEffects);
        BassistItemEffects.Add(BassistAccessoryItemEffects);

    }

    public void PopulateVocalistItemEffects()
    {
        VocalistItemEffects = new List<ItemEffect[]>();
        VocalistItemEffects.Add(VocalistWeaponItemEffects);
        VocalistItemEffects.Add(VocalistArmorItemEffects);
        VocalistItemEffects.Add(VocalistAccessoryItemEffects);
    }

    public void PopulateGuitaristItemEffects()
    {
        GuitaristItemEffects = new List<ItemEffect[]>();
        GuitaristItemEffects.Add(GuitaristWeaponItemEffects);
        GuitaristItemEffects.Add(GuitaristArmorItemEffects);
        GuitaristItemEffects.Add(GuitaristAccessoryItemEffects);
    }

    public void PopulateDrummerItemEffects()
    {
        DrummerItemEffects = new List<ItemEffect[]>();
        DrummerItemEffects.Add(DrummerWeaponItemEffects);
        DrummerItemEffects.Add(DrummerArmorItemEffects);
        DrummerItemEffects.Add(DrummerGuitaristAccessoryItemEffects);
    }

    public void PopulateBaseStatValues()
    {
        if (BaseStatValues != null)
        {
            return;
        }
        BaseStatValues = new List<int[]>();
        BaseStatValues.Add(BassistBaseStatValue);
        BaseStatValues.Add(VocalistBaseStatValue);
        BaseStatValues.Add(GuiataristBaseStatValue);
        BaseStatValues.Add(DrummerBaseStatValue);
    }

    public void PopulateStatValueIncrements()
    {
        if (StatValueIncrements != null)
        {
            return;
        }
        StatValueIncrements = new List<float[]>();
        StatValueIncrements.Add(BassistItemsValueIncrements);
        StatValueIncrements.Add(VocalistItemsValueIncrements);
        StatValueIncrements.Add(GuitaristItemsValueIncrements);
        StatValueIncrements.Add(DrummerItemsValueIncrements);
    }

    public void PopulateAllList()
    {
        PopulateBaseStatValues();
        PopulateItemEffectsList();
        PopulateItemNames();
        PopulateStatValueIncrements();
        PopulateItemIcons();
    }

    public Sprite GetIcon(Item item)
    {
        PopulateItemIcons();
        // Icons are indexed by character, then by the item type value as an int.
        return ItemIcons[item.CharacterTypeIndex].Icons[(int)item.CurrentItemType];
    }

    public string GetItemName(Item item)
    {
        // Rank selects the prefix, so ItemPrefixesPerRank needs an entry for every rank from 0 to
        // 4.
        return ItemPrefixesPerRank[item.Rank] + " " + item.ItemName;
    }

    public Item GetItem(int characterType, int itemType, int rank)
    {
        PopulateAllList();
        Item item = new Item();
        // Ranks of 5 or more are clamped to 4; for example, rank 7 becomes 4.
        if (rank >= ItemInventoryList.RankLevelDivider)
        {
            rank = ItemInventoryList.RankLevelDivider - 1;
        }
        item.Rank = rank;
        item.ItemName = ItemNames[itemType][characterType];
        item.CharacterTypeIndex = characterType;
        item.Cost = BuyCostPerRank[rank];
        item.CurrentItemType = (Item.ItemType)itemType;
        item.ItemIdentifierIndex = Item.GetCurrentItemIdentifierIndex();
        item.ItemEffects = GetRandomItemEffects(characterType, itemType);
        // Unlike the names, stat tables are indexed character first, then item type.
        item.StatValueIncrement = StatValueIncrements[characterType][itemType];
        item.BaseStatValue = BaseStatValues[characterType][itemType];
        return item;
    }

    public int GetCurrentMaxItemCount()
    {
        int count = 0;
        for (int i = 0; i < PlayerCharacter.CharacterNames.Length; i++)
        {
            // Keeps the largest item count held by any single character.
            int itemCount = Item.GetCurrentItems(PlayerCharacter.CharacterNames[i]).Count;
            if (count < itemCount)
            {
                count = itemCount;
            }
        }
        return count;
    }

    public static int GetCurrentItemCount(int playerType)
    {
        return Item.GetCurrentItems(PlayerCharacter.CharacterNames[playerType]).Count;
    }

    public Item GetRandomItemByCharacter(int characterType, int rank)
    {
        int randomItemType = Random.Range(0, ItemInventoryList.ItemTypeCount);
        return GetItem(characterType, randomItemType, rank);
    }

    public Item GetRandomItem(int rank)
    {
        int characterType = Random.Range(0, ItemInventoryList.CharacterTypeCount);
        int itemType = Random.Range(0, ItemInventoryList.ItemTypeCount);
        return GetItem(characterType, itemType, rank);
    }


    public Item GetRandomItem(CharacterTypeRank characterTypeRank)
    {
        int itemType = Random.Range(0, ItemInventoryList.ItemTypeCount);
        return GetItem(characterTypeRank.CharacterType, itemType, characterTypeRank.Rank);
    }

    public Item GetRandomItemHighestRank(int characterType)
    {
        int itemType = Random.Range(0, ItemInventoryList.ItemTypeCount);
        int maxRank = GetAvailableItemRank();
        return GetItem(characterType, itemType, maxRank);
    }

    public Item GetRandomAvailableItem(int rank, int availableCharacterCount)
    {
        // Characters are drawn only from the first availableCharacterCount entries of the bassist,
        // vocalist, guitarist, drummer order.
        int characterType = Random.Range(0, availableCharacterCount);
        int itemType = Random.Range(0, ItemInventoryList.ItemTypeCount);
        return GetItem(characterType, itemType, rank);
    }


    public Item GetRandomItem(int itemType /*weapon, armor, accessory*/, int rank)
    {
        int characterType = Random.Range(0, ItemInventoryList.CharacterTypeCount);
        return GetItem(characterType, itemType, rank);
    }

    private ItemEffect[] GetRandomItemEffects(int characterType, int itemType)
    {
        List<ItemEffect> itemEffects = new List<ItemEffect>();
        // characterType => itemType => itemeffect[]
        List<ItemEffect> itemEffectsList = ItemEffects[characterType][itemType].ToList<ItemEffect>();
        for (int i = 0; i < ItemEffectsCount; i++)
        {
            // Removing each picked effect keeps the three effects distinct. The source array needs
            // at least ItemEffectsCount entries, or indexing fails.
            int itemEffectIndex = Random.Range(0, itemEffectsList.Count);
            itemEffects.Add(itemEffectsList[itemEffectIndex]);
            itemEffectsList.RemoveAt(itemEffectIndex);
        }
        return itemEffects.ToArray();
    }

    public Item[] GetRandomItems(int count, int characterType, int itemType, int rank)
    {
        List<Item> items = new List<Item>();
        for (int i = 0; i < count; i++)
        {
            items.Add(GetItem(characterType, itemType, rank));
        }
        return items.ToArray();
    }

    public static int GetAvailableItemRank()
    {
        int currentLevel = PlayerPrefsConstants.GetCurrentLevel();
        // Integer division: level 12 gives rank 2, and levels 0 to 4 give rank 0.
        return currentLevel / RankLevelDivider;
    }

    public static int GetRequiredPlayerLevelToEquipItem(Item item)
    {
        // The inverse of GetAvailableItemRank; rank 2 needs level 10.
        return item.Rank * RankLevelDivider;
    }

    public static bool IsItemAvailableByPlayerLevel(Item item)
    {
        return true;
    }
}

[System.Serializable]
public class ItemIcon
{
    public Sprite[] Icons;
}
