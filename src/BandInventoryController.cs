/*
 * Runs the band inventory screen for the character picked in the menu. It loads that character's
 * items and costumes into slot widgets, and it equips, unequips, upgrades and sells them. It also
 * sells extra inventory slots. Items and costumes are read and saved through Item and Costume. The
 * equipped item of each type and the equipped costume are kept as JSON strings in PlayerPrefs,
 * under keys built from the character name. The details panels pass the selection back into
 * currentItem or currentCostumeIndex, and this must happen before the equip, upgrade or sell
 * actions run. After a change the screen is rebuilt, either directly through Initialize or through
 * BandMenuController.Initialize, which calls Initialize here again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class BandInventoryController : InventoryController
{
    private const string totalCoinColor = "<color=#ffff00ff>";
    private const string upgradeCostPrefix = "UPGRADE COST    ";
    private const string itemUnAvailableTitle = "CANNOT EQUIP ITEM";
    private const string itemUnavailableMessage = "Reach level {0} to equip this item";
    private const string itemUnavailableForUpgradeTitle = "CANNOT UPGRADE ITEM";
    private const string itemUnavailableForUpgradeMessage = "Reach Level {0} to upgrade this item";
    private const string notEnoughtItemSlotTitle = "NOT ENOUGH ITEM SLOT";
    /// <summary>
    /// Formatted with the number of slots the caller asked for, not with the free count.
    /// </summary>
    private const string notEnoughItemSlotMessage = "Need at least {0} slots each member at the Armory.";
    /// <summary>
    /// The 5 in this text must match slotRowCount, so change both together.
    /// </summary>
    private static readonly string unlockMessage = "Unlock 5 slots for {0} chips?";
    private static readonly string unlockTitle = "UNLOCK SLOT";

    private const string sellTitle = "Sell Item.";

    /// <summary>
    /// Slots added by each purchased unlock; the stored purchase count is multiplied by this.
    /// </summary>
    private const int slotRowCount = 5;
    /// <summary>
    /// Base chip price, multiplied by the number of the next purchase: 1000, then 2000, then 3000.
    /// </summary>
    private const int slotsCost = 1000;

    /// <summary>
    /// Every character starts with this many slots; slots at this index and above are the purchased
    /// ones.
    /// </summary>
    private const int defaultInventorySlotCount = 10;

    #region[Sprites]
    public Sprite DownStatIcon;
    public Sprite UpStatIcon;
    public Sprite SameStatIcon;
    public Sprite CostumeEquippedIcon;
    #endregion

    #region[Controllers]
    public ShopController ShopController;
    public BandMenuController BandMenuController;
    #endregion

    #region[Inventory]
    /// <summary>
    /// Only the first CurrentInventorySlotCount entries are reset and wired, and items fill them
    /// from index 0.
    /// </summary>
    public InventorySlot[] InventorySlots;
    /// <summary>
    /// Indexed by the item type cast to int, giving one slot per type.
    /// </summary>
    public InventorySlot[] EquipmentInventorySlots;
    public CostumeSlot[] CostumeSlots;
    public CostumeSlot EquippedCostumeSlot;
    /// <summary>
    /// The current character's items keyed by ItemIdentifierIndex. It stays null until the first
    /// InitializeItems, and ResetInventorySlots uses that null to skip clearing.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, Item> currentItemsByItemIdentifierIndex;
    /// <summary>
    /// A position in this list is the costume index shared by the slots, the details panel and the
    /// stored equipped index.
    /// </summary>
    public System.Collections.Generic.List<Costume> currentCostumes;
    #endregion

    #region[Details]
    public InventorySlotDetailsPanel InventorySlotDetails;
    public CostumeSlotDetailsPanel CostumeSlotDetails;
    #endregion

    #region[Lists]
    public ItemInventoryList ItemInventoryList;
    public CostumeInventoryList CostumeInventoryList;
    #endregion

    #region[UI]
    public ScrollRect InventoryScrollRect;
    public MessagePanel MessagePanel;
    public GameObject RankUpAnimation;
    #endregion

    #region[Sounds]
    public AudioClip ItemSelectAudioClip;
    public AudioClip EquipItemAudioClip;
    public AudioClip UnEquipItemAudioClip;
    public AudioClip SellItemAudioClip;
    public AudioClip UpgradeAudioClip;
    #endregion

    /// <summary>
    /// Item chosen in the details panel. GetCurrentItemTypeIndex looks it up in the dictionary, so
    /// it must be present there.
    /// </summary>
    Item currentItem;

    /// <summary>
    /// Default plus purchased slots; for example, 2 purchases give 10 + 2 × 5 = 20.
    /// </summary>
    public int CurrentInventorySlotCount;
    /// <summary>
    /// Costume index chosen in the details panel and read by EquipCostume.
    /// </summary>
    int currentCostumeIndex;

    public override void Initialize()
    {
        SetNotificationActive(false);

        // The count has to be set first, because the next two steps loop up to it.
        InitializeInventorySlotCount();
        InitializeBoughtInventorySlots();
        InitializeInventorySlots();
        InitializeItems();
        InitializeCostumes();
        InitializeEquipments();

        // Moves the scroll view back to its top after a rebuild.
        InventoryScrollRect.normalizedPosition = Vector2.one;
    }

    /// <summary>
    /// Reached from a CostumeSlot click. It stores the index for EquipCostume and fills the details
    /// panel.
    /// </summary>
    public void InitializeCurrentCostumeDetails(int currentCostumeIndex)
    {
        this.currentCostumeIndex = currentCostumeIndex;
        Costume currentCostume = currentCostumes[currentCostumeIndex];
        CostumeSlotDetails.Initialize(currentCostume, currentCostumeIndex, CostumeInventoryList.GetIcon(currentCostume));
    }

    /// <summary>
    /// Stores the selection that the equip, unequip and sell paths act on, then fills the details
    /// panel.
    /// </summary>
    public void InitializeCurrentItemDetails(Item currentItem)
    {
        this.currentItem = currentItem;
        InventorySlotDetails.Initialize(currentItem, ItemInventoryList.GetIcon(currentItem));
    }

    private void InitializeItems()
    {
        // Clears the slots left from the previous load; on the first call nothing is cleared.
        ResetInventorySlots();
        currentItemsByItemIdentifierIndex = Item.GetCurrentItems(PlayerCharacter.CharacterNames[BandMenuController.MenuCharacterController.CurrentCharacterIndex]);

        // Slots are filled one after another in the dictionary's enumeration order, not by
        // ItemIdentifierIndex, so a slot's position does not identify its item.
        int index = 0;
        foreach (Item item in currentItemsByItemIdentifierIndex.Values)
        {
            InventorySlots[index].Initialize(item, ItemInventoryList.GetIcon(item));
            index++;
        }
    }

    private void InitializeCostumes()
    {
        ResetCostumeSlots();
        this.currentCostumes = Costume.GetCurrentCostumes(PlayerCharacter.CharacterNames[BandMenuController.MenuCharacterController.CurrentCharacterIndex]);
        // Costume slot i shows costume i, and i is passed on so the details panel can equip it.
        for (int costumeIndex = 0; costumeIndex < currentCostumes.Count; costumeIndex++)
        {
            CostumeSlots[costumeIndex].Initialize(currentCostumes[costumeIndex], costumeIndex, CostumeInventoryList.GetIcon(currentCostumes[costumeIndex]));
        }
    }

    public int GetItemCount(string characterName)
    {
        // Loads the named character's saved items only to count them; the field holding the
        // current items is left alone.
        Dictionary<int, Item> items = Item.GetCurrentItems(characterName);
        return items.Count;
    }

    public int GetCostumeCount(string characterName)
    {
        List<Costume> costumes = Costume.GetCurrentCostumes(characterName);
        return costumes.Count;
    }

    public void ResetEquipmentInventorySlots()
    {
        for (int itemIndex = 0; itemIndex < this.EquipmentInventorySlots.Length; itemIndex++)
        {
            EquipmentInventorySlots[itemIndex].Reset();
        }
        EquippedCostumeSlot.Reset();
    }

    public void ResetInventorySlots()
    {
        if (currentItemsByItemIdentifierIndex == null)
        {
            return;
        }
        for (int slotIndex = 0; slotIndex < CurrentInventorySlotCount; slotIndex++)
        {
            InventorySlots[slotIndex].Reset();
        }
    }

    public void ResetCostumeSlots()
    {
        if (currentCostumes == null)
        {
            return;
        }
        // Every costume slot is cleared, which also drops its click listeners before
        // CostumeSlot.Initialize adds a new one.
        for (int costumeIndex = 0; costumeIndex < CostumeSlots.Length; costumeIndex++)
        {
            CostumeSlots[costumeIndex].Reset();
        }
    }

    private void InitializeInventorySlots()
    {
        for (int buttonIndex = 0; buttonIndex < CurrentInventorySlotCount; buttonIndex++)
        {
            // Copies the loop variable so that each delegate captures its own index rather than
            // the value after the loop.
            int indexer = buttonIndex;
            // Removing first keeps repeated Initialize calls from piling up handlers.
            InventorySlots[indexer].Button.onClick.RemoveAllListeners();
            InventorySlots[indexer].Button.onClick.AddListener(delegate { InventorySlots[indexer].OnClick(); });
        }
    }

    private void InitializeBoughtInventorySlots()
    {
        // Covers only purchased slots, from index 10 up to the current count.
        for (int slotIndex = defaultInventorySlotCount; slotIndex < CurrentInventorySlotCount; slotIndex++)
        {
            InventorySlots[slotIndex].Icon.gameObject.SetActive(false);
            // Turns off the slot's first inspector-assigned listener, so a purchased slot reacts
            // only through the runtime listener added in InitializeInventorySlots.
            InventorySlots[slotIndex].Button.onClick.SetPersistentListenerState(0,
                UnityEngine.Events.UnityEventCallState.Off);
        }
    }

    /// <summary>
    /// Equips currentItem when the player level allows it; otherwise it shows the required level.
    /// The item already worn in that type's slot is taken off and saved first. Then the new item is
    /// flagged and its JSON is stored. Finally the items are saved and the menu is rebuilt.
    /// </summary>
    public void EquipItem()
    {
        if (ItemInventoryList.IsItemAvailableByPlayerLevel(currentItem))
        {
            SoundEffectsController.PlaySoundEffect(EquipItemAudioClip);
            UnEquipCurrentItemUnInitialized();
            SetCurrentItem();
            SaveThenInitializeItems();
        }
        else
        {
            MessagePanel.InitializeMessageOnly(string.Format(itemUnavailableMessage,
            ItemInventoryList.GetRequiredPlayerLevelToEquipItem(currentItem)), itemUnAvailableTitle);
        }
    }

    private void SetCurrentItem()
    {
        currentItem.Equipped = true;
        // The dictionary entry is flagged too, because that collection is what SaveItems writes.
        currentItemsByItemIdentifierIndex[currentItem.ItemIdentifierIndex].Equipped = true;
        SetEquippedItemPlayerPrefsString(currentItem);
    }

    /// <summary>
    /// Takes off the item in the equipment slot of currentItem's type and saves, without rebuilding
    /// the menu; it does nothing when that slot is empty.
    /// </summary>
    public void UnEquipCurrentItemUnInitialized()
    {
        if (!EquipmentInventorySlots[GetCurrentItemTypeIndex()].HasItem)
        {
            return;
        }
        UnEquipCurrentItem();
        SaveItems();
    }

    /// <summary>
    /// Same as UnEquipCurrentItemUnInitialized, but it also rebuilds the whole menu afterwards.
    /// </summary>
    public void UnEquipThenInitializeCurrentItem()
    {
        if (!EquipmentInventorySlots[GetCurrentItemTypeIndex()].HasItem)
        {
            return;
        }
        UnEquipCurrentItem();
        SaveThenInitializeItems();
    }

    /// <summary>
    /// Acts on the item shown in the equipment slot, which can differ from currentItem. Its
    /// dictionary entry loses the flag, and the type's stored JSON is blanked. Nothing is saved
    /// here; the callers save.
    /// </summary>
    public void UnEquipCurrentItem()
    {
        SoundEffectsController.PlaySoundEffect(UnEquipItemAudioClip);
        Item currentEquippedItem = EquipmentInventorySlots[GetCurrentItemTypeIndex()].CurrentItem;
        currentItemsByItemIdentifierIndex[currentEquippedItem.ItemIdentifierIndex].Equipped = false;
        string currentItemPlayerPrefTag = GetEquippedItemTag(GetCurrentItemTypeIndex());
        PlayerPrefs.SetString(currentItemPlayerPrefTag, string.Empty);
    }

    public void EquipCostume()
    {
        SoundEffectsController.PlaySoundEffect(EquipItemAudioClip);
        // When a costume is already worn, this call itself saves and rebuilds the menu before the
        // new costume is flagged.
        UnEquippCurrentCostume();
        Costume currentCostume = currentCostumes[currentCostumeIndex];
        currentCostume.Equipped = true;
        // The JSON and the list index are stored together so that InitializeEquipCostumeSlot can
        // rebuild the equipped slot.
        PlayerPrefs.SetString(BandMenuController.GetCurrentCharacterName() + " Equipped Costume", currentCostume.ToJson());
        PlayerPrefs.SetInt(BandMenuController.GetCurrentCharacterName() + " Equipped Costume Index", currentCostumeIndex);
        SaveCostumes();
    }

    public void UnEquippCurrentCostume()
    {
        if (!EquippedCostumeSlot.HasCostume)
        {
            return;
        }
        SoundEffectsController.PlaySoundEffect(UnEquipItemAudioClip);
        // Uses the equipped slot's index rather than currentCostumeIndex, so the costume being
        // worn is the one cleared. Only the JSON key is blanked; the stored index is left.
        int equippedCostumeIndex = EquippedCostumeSlot.CurrentCostumeIndex;
        this.currentCostumes[equippedCostumeIndex].Equipped = false;
        PlayerPrefs.SetString(BandMenuController.GetCurrentCharacterName() + " Equipped Costume", string.Empty);
        SaveCostumes();
    }

    private int GetCurrentItemTypeIndex()
    {
        // The int value indexes EquipmentInventorySlots and forms part of the PlayerPrefs key. If
        // currentItem is missing from the dictionary, the lookup throws KeyNotFoundException.
        return (int)currentItemsByItemIdentifierIndex[currentItem.ItemIdentifierIndex].CurrentItemType;
    }

    public void SetEquippedItemPlayerPrefsString(Item currentItem)
    {
        string currentItemPlayerPrefTag = GetEquippedItemTag((int)currentItem.CurrentItemType);
        PlayerPrefs.SetString(currentItemPlayerPrefTag, currentItem.ToJson());
    }

    public string GetEquippedItemTag(int itemTypeIndex)
    {
        // For item type 2 this gives the character name followed by "2 Equipped Item".
        return BandMenuController.GetCurrentCharacterName() + itemTypeIndex + " Equipped Item";
    }

    public string GetEquippedItemIndex(int itemTypeIndex)
    {
        return BandMenuController.GetCurrentCharacterName() + itemTypeIndex + " Equiped Item Index";
    }

    public void SaveThenInitializeItems()
    {
        SaveItems();
        // This calls Initialize here again, which reloads the items from storage.
        BandMenuController.Initialize();
    }

    public void SaveItems()
    {
        Item.SaveItems(BandMenuController.GetCurrentCharacterName(), currentItemsByItemIdentifierIndex);
        // Rebuilds the equipment slots from PlayerPrefs so that they match the saved flags.
        InitializeEquipments();
    }

    public void SaveCostumes()
    {
        Costume.SaveCostumes(BandMenuController.GetCurrentCharacterName(), currentCostumes);
        InitializeEquipments();
        BandMenuController.Initialize();
    }

    public void InitializeUpgrade(Item currentItem)
    {
        // The cost is worked out once and captured by the callback, so the amount checked is the
        // amount later subtracted.
        int upgradeCost = GetUpgradeCost(currentItem);
        ((MenuCoinController)CoinController).CheckCoins(upgradeCost, new UnityEngine.Events.UnityAction(() => { Upgrade(currentItem, upgradeCost); }));
    }

    public void InitializeSell(Item currentItem)
    {
        int sellPrice = GetSellCost(currentItem);
        // The price is captured when the dialog opens, and OK runs Sell with it.
        MessagePanel.InitializeChoice(delegate { Sell(currentItem, sellPrice); }, MessageConstants.GetItemActionMessage("Sell", sellPrice.ToString(), "Chips"), ItemInventoryList.GetItemName(currentItem), "OK", "CANCEL");
    }


    /// <summary>
    /// Writes the given item over the dictionary entry of the item in the details panel, then saves
    /// and rebuilds the screen. It then refreshes the details and takes the coins last.
    /// </summary>
    public void Upgrade(Item currentItem, int upgradeCost)
    {
        if (currentItem.IsRankUp())
        {
            RankUpAnimation.SetActive(true);
        }
        // The stored JSON copy of an equipped item is rewritten so that the equipment slot shows
        // the new values after the rebuild.
        if (currentItem.Equipped)
        {
            SetEquippedItemPlayerPrefsString(currentItem);
        }

        Architect.Instance.SoundEffectsController.PlaySoundEffect(UpgradeAudioClip);

        currentItemsByItemIdentifierIndex[InventorySlotDetails.CurrentItem.ItemIdentifierIndex] = currentItem;
        Item.SaveItems(BandMenuController.GetCurrentCharacterName(), currentItemsByItemIdentifierIndex);

        // Rebuilds the slots from the saved dictionary before the details panel is filled again.
        Initialize();
        InitializeCurrentItemDetails(currentItem);
        CoinController.SubtractCoins(upgradeCost);
    }

    public void Sell(Item currentItem, int sellPrice)
    {
        // Taking the item off goes through the currentItem field, not this parameter, to find the
        // slot.
        if (currentItem.Equipped)
        {
            UnEquipThenInitializeCurrentItem();
        }

        SoundEffectsController.PlaySoundEffect(SellItemAudioClip);

        // The entry removed is keyed by the item in the details panel.
        currentItemsByItemIdentifierIndex.Remove(InventorySlotDetails.CurrentItem.ItemIdentifierIndex);
        CoinController.AddCoins(sellPrice);
        SaveThenInitializeItems();
        InventorySlotDetails.Deactivate();
    }

    /// <summary>
    /// Example: Rank 1 and Level 3 give 25 × 2 = 50 and 3 + 10 = 13, so the cost is 100 + 650 =
    /// 750. Rank 0 and Level 0 cost 100. The cast drops any fraction.
    /// </summary>
    public static int GetUpgradeCost(Item currentItem)
    {
        const int basicUpgradeCost = 100;
        float rankFactor = 25 * (currentItem.Rank + 1);
        float levelFactor = currentItem.Level + currentItem.Rank * 10;
        return (int)(basicUpgradeCost + (rankFactor * levelFactor));
    }

    public static int GetSellCost(Item itemToSell)
    {
        int upgradeCost = GetUpgradeCost(itemToSell);
        // Three times the upgrade cost, so an upgrade cost of 750 sells for 2250.
        return (int)(upgradeCost * 3f);
    }

    public void InitializeEquipments()
    {
        // Resetting first means a type whose stored JSON is blank ends up as an empty slot instead
        // of keeping the old item.
        ResetEquipmentInventorySlots();
        InitiliazeEquippedItemSlots();
        InitializeEquipCostumeSlot();
    }

    private void InitiliazeEquippedItemSlots()
    {
        // The array position equals the item type index used in the PlayerPrefs key.
        for (int itemTypeIndex = 0; itemTypeIndex < EquipmentInventorySlots.Length; itemTypeIndex++)
        {
            string currentEquippedItemJson = PlayerPrefs.GetString(GetEquippedItemTag(itemTypeIndex), string.Empty);
            Item currentEquippedItem = Item.CreateFromJson(currentEquippedItemJson);
            // A slot is filled only when the stored JSON yields a non-null Item.
            if (currentEquippedItem != null)
            {
                EquipmentInventorySlots[itemTypeIndex].Initialize(currentEquippedItem, ItemInventoryList.GetIcon(currentEquippedItem));
            }
        }
    }

    private void InitializeEquipCostumeSlot()
    {
        string currentEquippedCostumeJson = PlayerPrefs.GetString(BandMenuController.GetCurrentCharacterName() + " Equipped Costume", string.Empty);
        // Defaults to 0 when no index was ever stored.
        int equippedCostumeIndex = PlayerPrefs.GetInt(BandMenuController.GetCurrentCharacterName() + " Equipped Costume Index", 0);
        Costume currentEquippedCostume = Costume.CreateFromJson(currentEquippedCostumeJson);
        if (currentEquippedCostume != null)
        {
            this.EquippedCostumeSlot.Initialize(currentEquippedCostume, equippedCostumeIndex, CostumeInventoryList.GetIcon(currentEquippedCostume));
        }
    }

    public void InitializeInventorySlotCount()
    {
        int unlockInventorySlotCount = GetUnlockInventorySlotCount();
        CurrentInventorySlotCount = defaultInventorySlotCount + unlockInventorySlotCount;
    }

    /// <summary>
    /// The cost is taken before the purchase count rises, so it matches the price shown: the first
    /// unlock costs 1000 and the second 2000. Initialize then recomputes the count and wires the
    /// new slots.
    /// </summary>
    public void UnlockSlot()
    {
        SoundEffectsController.PlaySoundEffect(ShopController.BuyAudioClip);
        CoinController.SubtractCoins(GetSlotUnlockCost());
        int slotIncrementCount = PlayerPrefs.GetInt("Unlock Inventory Slot Count", 0);
        slotIncrementCount++;
        PlayerPrefs.SetInt("Unlock Inventory Slot Count", slotIncrementCount);
        Initialize();
    }

    public bool HasEnoughSlot(int itemCount)
    {
        int unlockInventorySlotCount = GetUnlockInventorySlotCount();
        // Example: one unlock gives 15 slots. If 13 are counted, 2 are free, so a request for 3
        // shows the message and returns false.
        int availableSlot = defaultInventorySlotCount + unlockInventorySlotCount - ItemInventoryList.GetCurrentMaxItemCount();
        if (availableSlot >= itemCount)
        {
            return true;
        }
        MessagePanel.InitializeMessageOnly(string.Format(notEnoughItemSlotMessage, itemCount), notEnoughtItemSlotTitle);
        return false;
    }

    /// <summary>
    /// Static form for any character index, using that character's current item count.
    /// </summary>
    public static int GetAvailableSlot(int playerType)
    {
        int unlockInventorySlotCount = GetUnlockInventorySlotCount();
        return defaultInventorySlotCount + unlockInventorySlotCount - ItemInventoryList.GetCurrentItemCount(playerType);
    }

    public bool HasEnoughSlot(int itemCount, int playerType)
    {
        int unlockInventorySlotCount = GetUnlockInventorySlotCount();
        int availableSlot = defaultInventorySlotCount + unlockInventorySlotCount - ItemInventoryList.GetCurrentItemCount(playerType);
        if (availableSlot >= itemCount)
        {
            return true;
        }
        // This message is fixed rather than formatted with itemCount.
        MessagePanel.InitializeMessageOnly("Need at least 1 slot for this member at the Armory", notEnoughtItemSlotTitle);
        return false;
    }

    /// <summary>
    /// Returns the indexes of characters with at least one free slot.
    /// </summary>
    public static System.Collections.Generic.List<int> GetPlayerTypesWithSlot()
    {
        System.Collections.Generic.List<int> playerTypesWithSlot = new System.Collections.Generic.List<int>();
        for (int playerCharacterIndex = 0; playerCharacterIndex < PlayerCharacter.CharacterNames.Length; playerCharacterIndex++)
        {
            if (GetAvailableSlot(playerCharacterIndex) > 0)
            {
                playerTypesWithSlot.Add(playerCharacterIndex);
            }
        }
        return playerTypesWithSlot;
    }

    private static int GetUnlockInventorySlotCount()
    {
        // The stored value counts purchases, and each one adds slotRowCount slots, so 3 purchases
        // give 15.
        return PlayerPrefs.GetInt("Unlock Inventory Slot Count", 0) * slotRowCount;
    }

    public int GetSlotUnlockCost()
    {
        // Price of the next purchase: 1000 × (purchases + 1), so 1000 when none were bought.
        int slotIncrementCount = PlayerPrefs.GetInt("Unlock Inventory Slot Count", 0) + 1;
        return slotsCost * slotIncrementCount;
    }

    public void InitializeUnlockSlotDetails()
    {
        // OK leads to CheckForCoins and then to CheckCoins with an UnlockSlot callback. The cost
        // is recomputed from PlayerPrefs at each step.
        MessagePanel.InitializeChoice(delegate { CheckForCoins(); }, string.Format(unlockMessage, GetSlotUnlockCost()), unlockTitle, "OK", "CANCEL");
    }

    public void CheckForCoins()
    {
        ((MenuCoinController)CoinController).CheckCoins(GetSlotUnlockCost(), new UnityEngine.Events.UnityAction(() => { UnlockSlot(); }));
    }

    public void SetNotificationActive(bool active)
    {
        BandMenuController.SetNotificationActive(active);
    }
}
