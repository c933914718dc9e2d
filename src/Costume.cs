/*
 * Serializable costume record that round-trips through Unity's JsonUtility and is persisted in
 * PlayerPrefs. Ownership is an integer flag per character and costume index. A character's owned
 * list is one string of JSON records, each followed by ";", stored under "<character name> Current
 * Costumes". AddCostume appends one record, SaveCostumes rewrites the whole string, and
 * GetCurrentCostumes splits it back into objects.
 */
using UnityEngine;

[System.Serializable]
public class Costume
{
    /// <summary>
    /// Stored records are split on this character, so serialized costume text must not contain it.
    /// </summary>
    const string costumeSeparator = ";";

    public int CostumeIndex;
    public int Cost;
    public int CharacterIndex;
    public float DamageIncrement;
    public float ArmorIncrement;
    public string CostumeName;
    public string CostumeDecription;
    public bool Equipped;
    public bool Premium;
    public ItemEffect[] ItemEffects;

    public static Costume CreateFromJson(string jsonString)
    {
        return JsonUtility.FromJson<Costume>(jsonString);
    }

    public string ToJson()
    {
        return JsonUtility.ToJson(this);
    }

    public string GetBonusEffectString()
    {
        string bonusEffectString = string.Empty;

        for (int i = 0; i < ItemEffects.Length; i++)
        {
            // Each effect adds its name, its percentage and a newline; an EffectValuePercentage of
            // 0.25 becomes "25%".
            bonusEffectString += ItemEffects[i].GetName() + ItemEffects[i].EffectValuePercentage * 100 + "%" + System.Environment.NewLine;
        }

        return bonusEffectString;
    }

    public static void UnlockCostume(Costume costume)
    {
        // The key joins the character name with the costume index, so equal CostumeIndex values
        // under different characters map to separate flags.
        PlayerPrefs.SetInt(PlayerCharacter.CharacterNames[costume.CharacterIndex] + costume.CostumeIndex + "Unlocked Costume", 1);
    }

    public static bool IsCostumeUnlocked(Costume costume)
    {
        // A missing key reads as 0, so a costume that was never unlocked reports false.
        if (PlayerPrefs.GetInt(PlayerCharacter.CharacterNames[costume.CharacterIndex] + costume.CostumeIndex + "Unlocked Costume", 0) == 0)
        {
            return false;
        } else
        {
            return true;
        }
    }

    public static void AddCostume(Costume costume)
    {
        string costumeString = PlayerPrefs.GetString(PlayerCharacter.CharacterNames[costume.CharacterIndex] + " Current Costumes", string.Empty);
        costumeString += costume.ToJson() + costumeSeparator;
        PlayerPrefs.SetString(PlayerCharacter.CharacterNames[costume.CharacterIndex] + " Current Costumes", costumeString);
    }

    public static string GetCurrentCostumesString(string characterName)
    {
        // The extra separator only yields empty pieces, which RemoveEmptyEntries drops, so an
        // empty store gives an empty list.
        return PlayerPrefs.GetString(characterName + " Current Costumes", string.Empty) + costumeSeparator;
    }

    public static System.Collections.Generic.List<Costume> GetCurrentCostumes(string characterName)
    {
        string costumeString = GetCurrentCostumesString(characterName);
        string[] costumeArray = costumeString.Split(costumeSeparator.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        System.Collections.Generic.List<Costume> costumes = new System.Collections.Generic.List<Costume>();

        for (int i = 0; i < costumeArray.Length; i++)
        {
            Costume costume = CreateFromJson(costumeArray[i]);

            costumes.Add(costume);
        }

        return costumes;
    }

    public static void SaveCostumes(string characterName, System.Collections.Generic.List<Costume> costumes)
    {
        string costumeString = string.Empty;

        for (int i = 0; i < costumes.Count; i++)
        {
            // This replaces the stored list, so an empty list clears it; the key uses the
            // characterName argument, not each costume's CharacterIndex.
            costumeString += costumes[i].ToJson() + costumeSeparator;
        }

        PlayerPrefs.SetString(characterName + " Current Costumes", costumeString);
    }
}
