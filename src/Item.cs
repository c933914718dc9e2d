using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Item
{
    public enum ItemType
    {
        Weapon = 0,
        Armor = 1,
        Accessory = 2
    }

    const string currentItemsSuffix = " Current Items";
    const string currentItemIdentifierIndexTag = "Current Item Identifier Index";
    const int maxLevel = 9;
    const int maxRank = 4;
    /// <summary>
    /// Levels counted per rank in the stat, the same progress as GetUpgradeCost's level + rank * 10.
    /// </summary>
    const int levelsPerRank = 10;

    public string ItemName;
    public int CharacterTypeIndex;
    public int Cost;
    public ItemType CurrentItemType;
    public int Rank;
    public int Level;
    public bool Equipped;
    public int ItemIdentifierIndex;
    public ItemEffect[] ItemEffects;
    public float StatValueIncrement;
    public int BaseStatValue;

    public static Item CreateFromJson(string jsonString)
    {
        // Callers pass an empty string when nothing is saved and test the result for null.
        if (string.IsNullOrEmpty(jsonString))
        {
            return null;
        }
        return JsonUtility.FromJson<Item>(jsonString);
    }

    public string ToJson()
    {
        return JsonUtility.ToJson(this);
    }

    /// <summary>
    /// Grows with rank and level. Example: base 10, increment 0.5, rank 1, level 3 gives
    /// 10 + 0.5 * 13 = 16.5. Rounded to two decimals so the labels stay short.
    /// </summary>
    public float GetStatValue()
    {
        float statValue = BaseStatValue + StatValueIncrement * (Rank * levelsPerRank + Level);
        return (float)System.Math.Round(statValue, 2);
    }

    /// <summary>
    /// One effect per rank: rank 0 applies the first effect, rank 2 and above all three.
    /// </summary>
    public int GetBonusEffectCount()
    {
        if (ItemEffects == null)
        {
            return 0;
        }
        return System.Math.Min(Rank + 1, ItemEffects.Length);
    }

    public string GetBonusEffectString()
    {
        string bonusEffectString = string.Empty;

        for (int i = 0; i < GetBonusEffectCount(); i++)
        {
            // Shows the effect fraction as a percentage. Example: 0.15 becomes "15%"; rounding keeps
            // float noise such as 15.000001 out of the label.
            bonusEffectString += ItemEffects[i].GetName() + System.Math.Round(ItemEffects[i].EffectValuePercentage * 100, 2) + "%" + System.Environment.NewLine;
        }

        return bonusEffectString;
    }

    /// <summary>
    /// Performs one upgrade step: levels go up to 9, then the next step raises the rank and starts
    /// the level again at 0. Returns true only when the rank went up. At rank 4 level 9 nothing
    /// changes.
    /// </summary>
    public bool IsRankUp()
    {
        if (Level < maxLevel)
        {
            Level++;
            return false;
        }
        if (Rank < maxRank)
        {
            Rank++;
            Level = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Keyed by ItemIdentifierIndex, in saved order. Empty when nothing is saved.
    /// </summary>
    public static Dictionary<int, Item> GetCurrentItems(string characterName)
    {
        Dictionary<int, Item> items = new Dictionary<int, Item>();
        string itemsJson = PlayerPrefs.GetString(characterName + currentItemsSuffix, string.Empty);
        if (string.IsNullOrEmpty(itemsJson))
        {
            return items;
        }

        Item[] itemArray = JsonHelper.FromJson<Item>(itemsJson);
        if (itemArray == null)
        {
            return items;
        }

        for (int i = 0; i < itemArray.Length; i++)
        {
            items[itemArray[i].ItemIdentifierIndex] = itemArray[i];
        }
        return items;
    }

    /// <summary>
    /// Writes over the whole saved list. An empty dictionary clears it.
    /// </summary>
    public static void SaveItems(string characterName, Dictionary<int, Item> items)
    {
        Item[] itemArray = new List<Item>(items.Values).ToArray();
        PlayerPrefs.SetString(characterName + currentItemsSuffix, JsonHelper.ToJson(itemArray));
    }

    /// <summary>
    /// Saves the item to the character it belongs to under a fresh identifier, so buying the same
    /// shop offer twice gives two items. Slot capacity is checked by the callers.
    /// </summary>
    public static void AddItem(Item item)
    {
        string characterName = PlayerCharacter.CharacterNames[item.CharacterTypeIndex];
        Dictionary<int, Item> items = GetCurrentItems(characterName);
        item.ItemIdentifierIndex = GetCurrentItemIdentifierIndex();
        items[item.ItemIdentifierIndex] = item;
        SaveItems(characterName, items);
    }

    /// <summary>
    /// One counter for all characters, kept in PlayerPrefs, so an identifier is never given twice;
    /// the "New" badge key uses the identifier alone.
    /// </summary>
    public static int GetCurrentItemIdentifierIndex()
    {
        int itemIdentifierIndex = PlayerPrefs.GetInt(currentItemIdentifierIndexTag, 0);
        PlayerPrefs.SetInt(currentItemIdentifierIndexTag, itemIdentifierIndex + 1);
        return itemIdentifierIndex;
    }
}
