using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The plainest game data the scenes need: scene names in one place, and the item, costume and
    /// tip assets, as the project's asset files would hold them.
    /// </summary>
    public static class GameData
    {
        public const string BootScene = "FirstBootDetector";
        public const string GcScene = "GC Collector Scene";
        public const string MenuScene = "Menu";
        public const string GauntletScene = "Gauntlet Level 1";

        /// <summary>
        /// Stage scene names per district: a stage scene is registered under its StageButton.StageName,
        /// which is also the key its progress is saved under ("&lt;name&gt; Completed").
        /// </summary>
        public static readonly string[][] StageNames =
        {
            new[] { "D1Stage1", "D1Stage2" },
            new[] { "D2Stage1", "D2Stage2" },
        };

        /// <summary>
        /// District names: one for each district of StageNames, then one more that is shown but not
        /// available ("COMING SOON!"); the map needs a district after the last one, since a cleared
        /// district unlocks the next. That one's single stage is never played: no scene is built for it.
        /// </summary>
        public static readonly string[] DistrictNames = { "DOWNTOWN", "HARBOR", "UPTOWN" };
        public const string ComingSoonStage = "D3Stage1";

        /// <summary>The scene a fresh install lands in after the intro comics: the first stage.</summary>
        public static string FirstBootScene { get { return StageNames[0][0]; } }

        /// <summary>Class-name prefixes of the four members' skill classes, by CharacterType.</summary>
        public static readonly string[] SkillPrefixes = { "Bass", "Vocalist", "LeadGuitarist", "Drummer" };

        public static readonly string[] GemProductIds = { "gems_small", "gems_large" };
        public static readonly int[] GemProductValues = { 100, 550 };

        public static StringCollections Tips()
        {
            StringCollections tips = ScriptableObject.CreateInstance<StringCollections>();
            tips.Tips = new List<string>
            {
                "Drag from a band member to an enemy to attack it.",
                "Equip items in the Band menu to make your members stronger.",
            };
            return tips;
        }

        /// <summary>
        /// Item tables: one weapon, armor and accessory per member, five ranks, costs per rank and
        /// three effects in every pool (an item draws three).
        /// </summary>
        public static ItemInventoryList Items()
        {
            ItemInventoryList list = ScriptableObject.CreateInstance<ItemInventoryList>();
            list.EmptyInventorySlotRankSprite = Build.Sprite("Empty Slot");
            list.StatIcons = Build.Sprites(3, "Stat Icon");
            list.EquippedIcons = Build.Sprites(3, "Equipped Icon");
            list.InventorySlotRankSprites = Build.Sprites(5, "Rank Slot");
            list.ItemPrefixesPerRank = new[] { "Old", "Used", "Fine", "Rare", "Epic" };
            list.WeaponNames = new[] { "Bass Guitar", "Microphone", "Guitar", "Drumsticks" };
            list.ArmorNames = new[] { "Leather Jacket", "Stage Dress", "Denim Vest", "Tank Top" };
            list.AccesoryNames = new[] { "Chain", "Earrings", "Pick Necklace", "Wristband" };
            list.StatSuffixes = new[] { " DMG", " HP", " HP" };
            list.BassistItemsValueIncrements = list.VocalistItemsValueIncrements = new[] { 1f, 10f, 5f };
            list.GuitaristItemsValueIncrements = list.DrummerItemsValueIncrements = new[] { 1f, 10f, 5f };
            list.BassistBaseStatValue = list.VocalistBaseStatValue = new[] { 5, 50, 20 };
            list.GuiataristBaseStatValue = list.DrummerBaseStatValue = new[] { 5, 50, 20 };
            list.BuyCostPerRank = new[] { 500, 1000, 2000, 4000, 8000 };
            list.BassistWeaponItemEffects = Effects(0, 5, 6);
            list.BassistArmorItemEffects = Effects(1, 2, 3);
            list.BassistAccessoryItemEffects = Effects(4, 7, 9);
            list.VocalistWeaponItemEffects = Effects(0, 7, 8);
            list.VocalistArmorItemEffects = Effects(1, 2, 3);
            list.VocalistAccessoryItemEffects = Effects(4, 8, 9);
            list.GuitaristWeaponItemEffects = Effects(0, 7, 8);
            list.GuitaristArmorItemEffects = Effects(1, 3, 4);
            list.GuitaristAccessoryItemEffects = Effects(2, 8, 9);
            list.DrummerWeaponItemEffects = Effects(0, 5, 6);
            list.DrummerArmorItemEffects = Effects(1, 2, 3);
            list.DrummerGuitaristAccessoryItemEffects = Effects(4, 7, 9);
            list.BassistItemIcons = Icons("Bassist Item");
            list.VocalistItemIcons = Icons("Vocalist Item");
            list.GuitaristItemIcons = Icons("Guitarist Item");
            list.DrummerItemIcons = Icons("Drummer Item");
            return list;
        }

        static ItemEffect[] Effects(params int[] types)
        {
            ItemEffect[] effects = new ItemEffect[types.Length];
            for (int i = 0; i < types.Length; i++)
                effects[i] = new ItemEffect { CurrentItemEffectType = (ItemEffect.ItemEffectType)types[i], EffectValuePercentage = 0.05f };
            return effects;
        }

        static ItemIcon Icons(string name)
        {
            return new ItemIcon { Icons = Build.Sprites(3, name) };
        }

        /// <summary>Two costumes a member, priced in gems, each with a stat bonus and one effect.</summary>
        public static CostumeInventoryList Costumes()
        {
            CostumeInventoryList list = ScriptableObject.CreateInstance<CostumeInventoryList>();
            list.BassistCostumes = CostumeSet(0);
            list.VocalistCostumes = CostumeSet(1);
            list.LeadGuitaristCostumes = CostumeSet(2);
            list.DrummerCostumes = CostumeSet(3);
            list.BassistCostumePreviews = Build.Sprites(2, "Bassist Costume");
            list.VocalistCostumePreviews = Build.Sprites(2, "Vocalist Costume");
            list.LeadGuitaristCostumePreviews = Build.Sprites(2, "Guitarist Costume");
            list.DrummerCostumePreviews = Build.Sprites(2, "Drummer Costume");
            list.BassistCostumeIcon = new CostumeIcon { Icons = Build.Sprites(2, "Bassist Costume Icon") };
            list.VocalistCostumeIcon = new CostumeIcon { Icons = Build.Sprites(2, "Vocalist Costume Icon") };
            list.GuitaristCostumeIcon = new CostumeIcon { Icons = Build.Sprites(2, "Guitarist Costume Icon") };
            list.DrummerCostumeIcon = new CostumeIcon { Icons = Build.Sprites(2, "Drummer Costume Icon") };
            return list;
        }

        static Costume[] CostumeSet(int character)
        {
            string[] names = { "Punk", "Glam" };
            Costume[] costumes = new Costume[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                costumes[i] = new Costume
                {
                    CostumeIndex = i, CharacterIndex = character, Cost = 100 * (i + 1),
                    DamageIncrement = 2 * (i + 1), ArmorIncrement = 20 * (i + 1),
                    CostumeName = names[i] + " " + PlayerCharacter.CharacterNames[character],
                    CostumeDecription = "A " + names[i].ToLower() + " stage outfit.",
                    ItemEffects = Effects(i),
                };
            }
            return costumes;
        }
    }
}
