/*
 * Runs the shop for the currently selected character: weapon, armor and accessory offers bought
 * with coins, costumes bought with gems, and premium item panels. Initialize disables the current
 * character's button, shows the panel, refreshes the slot count, then rebuilds equipment, costume
 * and premium panels. Switching character or tab calls it again. Equipment offers are stored per
 * character in PlayerPrefs as JSON and regenerated by RefreshEquipments. Refresh timing is
 * measured from a saved timestamp against ShopRefreshRate seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopController : Controller
{
    public ShopItemTypeButtons[] ShopItemTypeButtons;

    public GemShopController GemShopController;
    public SoundEffectsController SoundEffectsController;
    public BandInventoryController BandInventoryController;
    public MenuCharacterController MenuCharacterController;
    public MenuCoinController CoinController;
    public MessagePanel MessagePanel;

    public Sprite[] CharacterTypeIcons;

    public Sprite[] CostumeWindowPanelSprites;

    public Button[] CharacterTypeButtons;

    public PremiumItemShopPanel[] PremiumItemShopPanels;

    public Item WeaponEquipment;
    public Item ArmorEquipment;
    public Item AccesorryEquipment;

    public EquipmentShopPanel WeaponEquipmentShopPanel;
    public EquipmentShopPanel ArmorEquipmentShopPanel;
    public EquipmentShopPanel AccessoryEquipmentShopPanel;

    public CostumePanel[] CostumePanels;

    /// <summary>
    /// Filled by InitializeCostumes. InitializeCostumePanels indexes it per panel, so it needs at
    /// least as many entries as CostumePanels.
    /// </summary>
    private Costume[] CurrentCostumes;

    public RefreshTimer RefreshTimer;

    public ItemInventoryList ItemInventoryList;

    public Animator ItemPanelGroupAnimator;

    public AudioClip BuyAudioClip;

    public GameObject ShopPanel;

    private const string gemCurrencyLabel = "gems";

    /// <summary>
    /// Prefixed with the character index to form PlayerPrefs keys, e.g. "0 Current Weapon Shop
    /// Equipment" for character 0.
    /// </summary>
    private const string weaponEquipmentTagSuffix = " Current Weapon Shop Equipment";
    private const string armorEquipmentTagSuffix = " Current Armor Shop Equipment"; 
    private const string accessoryEquipmentTagSuffix = " Current Accessory Shop Equipment";
    /// <summary>
    /// Refresh period in seconds; 28800 is eight hours. It is static, so ChangeRefreshTimer affects
    /// every instance.
    /// </summary>
    public static float ShopRefreshRate = 28800f;

    private const int ItemCount = 3;
    /// <summary>
    /// Index of the costume tab within ShopItemTypeButtons, used by SetCostumePanel.
    /// </summary>
    private const int costumeIndex = 3;

    private const float intializeCostumePanelsDelay = 0.5f;

    public override void Initialize()
    {
        InitializeCharacterTypeButtons(MenuCharacterController.CurrentCharacterIndex);
        ShopPanel.gameObject.SetActive(true);
        BandInventoryController.InitializeInventorySlotCount();
        InitializeEquipments();
        InitializeCostumes();
        InitializePremiumShopItemPanels();
    }

    public void InitializePremiumShopItemPanels()
    {
        for (int i = 0; i < PremiumItemShopPanels.Length; i ++)
        {
            PremiumItemShopPanels[i].Initialize();
        }
    }

    /// <summary>
    /// The current character's button becomes non-interactable and all others interactable. An
    /// index outside the array leaves every button enabled.
    /// </summary>
    public void InitializeCharacterTypeButtons(int currentCharacterTypeIndex)
    {
        for (int i = 0; i < CharacterTypeButtons.Length; i++)
        {
            if (i == currentCharacterTypeIndex)
            {
                CharacterTypeButtons[i].interactable = false;
            }
            else
            {
                CharacterTypeButtons[i].interactable = true;
            }
        }
    }

    public void SetCurrentCharacter(int currentCharacterIndex)
    {
        MenuCharacterController.SetCurrentCharacter(currentCharacterIndex, false);
        // A full Initialize rebuilds every panel for the newly selected character.
        Initialize();
    }

    public void InitializeCostumes()
    {
        CurrentCostumes =
            BandInventoryController.CostumeInventoryList.GetCostumes(MenuCharacterController.CurrentCharacterIndex);
        InitializeCostumePanels();
    }

    private void DelayedCostumePanelInitializationCaller()
    {
        StartCoroutine(DelayedCostumePanelInitialization());
    }

    private IEnumerator DelayedCostumePanelInitialization()
    {
        yield return new WaitForSeconds(intializeCostumePanelsDelay);
        InitializeCostumePanels();
    }

    private void InitializeCostumePanels()
    {
        for (int i = 0; i < CostumePanels.Length; i ++)
        {
            // Pairs panels and costumes by index; a shorter costume array throws here.
            CostumePanels[i].Initialize(CurrentCostumes[i]);
        }
    }

    public void InitializeBuyItem(EquipmentShopPanel equipmentShopPanel)
    {
        // Stops before any coin check when the current character lacks one free inventory slot.
        if (!BandInventoryController.HasEnoughSlot(1, MenuCharacterController.CurrentCharacterIndex))
        {
            return;
        }

        Item currentItem = equipmentShopPanel.CurrentItem;

        CoinController.CheckCoins(currentItem.Cost, () =>
        {
            // The OK choice calls BuyItem with the captured item, and BuyItem deducts the item's
            // cost.
            MessagePanel.InitializeChoice(() => BuyItem(currentItem), MessageConstants.GetItemActionMessage("Buy", currentItem.Cost.ToString(), "Chips"),
                BandInventoryController.ItemInventoryList.GetItemName(currentItem), "OK", "CANCEL");
        });
    }

    public void InitializeBuyCostume(CostumePanel costumePanel)
    {       
        if(!HasCostumeSlot())
        {
            return;
        }

        Costume currentCostume = costumePanel.CurrentCostume;

        // GemShopController receives the buy callback, the costume name and the confirmation
        // message.
        GemShopController.CheckGems(currentCostume.Cost, () =>
        {
            BuyCostume(currentCostume);
        }, currentCostume.CostumeName, MessageConstants.GetCostumeActionMessage(currentCostume.Cost.ToString()));
    }

    public void BuyCostume(Costume currentCostume)
    {
        SoundEffectsController.PlaySoundEffect(BuyAudioClip);
        Costume.AddCostume(currentCostume);
        Costume.UnlockCostume(currentCostume);
        MessagePanel.Deactivate();
        // Reloads the costume list after unlocking, so the panels show the new state.
        InitializeCostumes();
    }

    private bool HasCostumeSlot()
    {
        // Compares the character's owned costumes with the slot count. With 5 slots, 4 owned
        // allows a purchase and 5 owned shows the slot message.
        int currentCostumeCount = 
            BandInventoryController.GetCostumeCount(PlayerCharacter.CharacterNames[MenuCharacterController.CurrentCharacterIndex]);

        if (currentCostumeCount < BandInventoryController.CurrentInventorySlotCount)
        {
            return true;
        }

        MessagePanel.InitializeMessageOnly(string.Empty, "NOT ENOUGH ITEM SLOT");
        return false;
    }

    public void BuyItem (Item currentItem)
    {
        SoundEffectsController.PlaySoundEffect(BuyAudioClip);
        // The cost was set from BuyCostPerRank in SetCurrentEquipmentsRank.
        CoinController.SubtractCoins(currentItem.Cost);
        Item.AddItem(currentItem);
        MessagePanel.Deactivate();        
    }

    public void BuyItem(EquipmentShopPanel equipmentShopPanel)
    {
        SoundEffectsController.PlaySoundEffect(BuyAudioClip);
        CoinController.SubtractCoins(0);
        Item.AddItem(equipmentShopPanel.CurrentItem);
        MessagePanel.Deactivate();
    }

    private void InitializeEquipments()
    {
        int currentCharacterIndex = MenuCharacterController.CurrentCharacterIndex;

        int currentRank = global::ItemInventoryList.GetAvailableItemRank();

        // Rank is capped at 3, so BuyCostPerRank needs at least four entries. An available rank of
        // 5 still sells rank 3 offers.
        if (currentRank >= 3)
        {
            currentRank = 3;
        }

        GetCurrentEquipments(currentCharacterIndex);
        SetCurrentEquipmentsRank(currentRank);
        InitializeEquipmentShopPanels();
    }

    private void GetCurrentEquipments(int currentCharacterIndex)
    {
        // When no offer is saved under the key, serializes ItemInventoryList.GetItem(character, 0,
        // 0) as the default. Armor and accessory pass 1 and 2 as the second argument.
        WeaponEquipment = Item.CreateFromJson(PlayerPrefs.GetString(currentCharacterIndex + weaponEquipmentTagSuffix, BandInventoryController.ItemInventoryList.GetItem(currentCharacterIndex, 0, 0).ToJson()));
        ArmorEquipment = Item.CreateFromJson(PlayerPrefs.GetString(currentCharacterIndex + armorEquipmentTagSuffix, BandInventoryController.ItemInventoryList.GetItem(currentCharacterIndex, 1, 0).ToJson()));
        AccesorryEquipment = Item.CreateFromJson(PlayerPrefs.GetString(currentCharacterIndex + accessoryEquipmentTagSuffix, BandInventoryController.ItemInventoryList.GetItem(currentCharacterIndex, 2, 0).ToJson()));
    }

    private void InitializeEquipmentShopPanels()
    {
        int currentCharacterIndex = MenuCharacterController.CurrentCharacterIndex;

        // CharacterTypeIcons is indexed by character, so it needs an entry per character.
        WeaponEquipmentShopPanel.Initialize(WeaponEquipment, CharacterTypeIcons[currentCharacterIndex]);
        ArmorEquipmentShopPanel.Initialize(ArmorEquipment, CharacterTypeIcons[currentCharacterIndex]);
        AccessoryEquipmentShopPanel.Initialize(AccesorryEquipment, CharacterTypeIcons[currentCharacterIndex]);
    }

    private void SetCurrentEquipmentsRank(int rank)
    {
        // Rank and cost are overwritten after loading, so a saved offer's own rank and cost are
        // replaced; all three items get BuyCostPerRank[rank].
        WeaponEquipment.Rank = rank;
        WeaponEquipment.Cost = BandInventoryController.ItemInventoryList.BuyCostPerRank[rank];

        ArmorEquipment.Rank = rank;
        ArmorEquipment.Cost = BandInventoryController.ItemInventoryList.BuyCostPerRank[rank];

        AccesorryEquipment.Rank = rank;
        AccesorryEquipment.Cost = BandInventoryController.ItemInventoryList.BuyCostPerRank[rank];
    }

    public float GetTimePassed()
    {
        // Defaults to the current time when nothing is saved, so a first call returns about 0.
        string shopRefreshTimerString = PlayerPrefs.GetString("Shop Refresh Timer", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));

        DateTime savedShopRefreshTimer = DateTime.ParseExact(shopRefreshTimerString, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

        // Uses local time: a timestamp saved 9 hours ago returns 32400.
        return (float)(DateTime.Now - savedShopRefreshTimer).TotalSeconds;
    }

    private void CheckIfRefresh(float timePassed)
    {
        // Refreshes only when strictly more than the rate has passed: 28801 refreshes, 28800 does
        // not.
        if (timePassed > ShopRefreshRate)
        {
            RefreshEquipments();
        }
    }

    public float GetNormalizedTimerPassed()
    {
        float timePassed = GetTimePassed();

        // Seconds into the current period, truncated to whole seconds: 32400 passed with a rate of
        // 28800 gives 3600.
        return (int)(timePassed % ShopRefreshRate);
    }

    public void RefreshEquipments()
    {
        for (int i = 0; i < PlayerCharacter.CharacterNames.Length; i ++)
        {
            RefreshCharacterEquipment(i);
        }

        // The offset is read from the old timestamp before the new one is written. Saving now
        // minus that offset keeps periods on the old schedule: 3600 seconds into a period saves
        // now minus one hour.
        PlayerPrefs.SetString("Shop Refresh Timer", DateTime.Now.AddSeconds(-GetNormalizedTimerPassed()).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
        // Reloads the offers from the keys just rewritten.
        InitializeEquipments();
    }

    public void RefreshCharacterEquipment (int currentCharacterIndex)
    {
        // Overwrites the saved offers with whatever GetItem returns at call time.
        PlayerPrefs.SetString(currentCharacterIndex + weaponEquipmentTagSuffix, 
            BandInventoryController.ItemInventoryList.GetItem(currentCharacterIndex, 0, 0).ToJson());

        PlayerPrefs.SetString(currentCharacterIndex + armorEquipmentTagSuffix, 
            BandInventoryController.ItemInventoryList.GetItem(currentCharacterIndex, 1, 0).ToJson());

        PlayerPrefs.SetString(currentCharacterIndex + accessoryEquipmentTagSuffix, 
            BandInventoryController.ItemInventoryList.GetItem(currentCharacterIndex, 2, 0).ToJson());
    }

    public void SetCostumePanel()
    {
        DeactivateShopItemTypeButtons();
        // Clears all tabs first so that only the costume tab is marked current, then rebuilds the
        // shop.
        ShopItemTypeButtons[costumeIndex].SetAsCurrent();
        Initialize();
    }

    private void DeactivateShopItemTypeButtons()
    {
        for (int i = 0; i < ShopItemTypeButtons.Length; i ++)
        {
            ShopItemTypeButtons[i].SetAsInactive();
        }
    }

    public void ChangeRefreshTimer()
    {
        // Being static, the 5-second period applies to every ShopController until it is set again.
        ShopRefreshRate = 5f;
    }
}
