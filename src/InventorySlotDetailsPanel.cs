/*
 * Shows one inventory item in a details panel and connects its equip, upgrade and sell buttons to
 * the band inventory controller, reached through the menu architect. Initialize resets the slot
 * and passes the item to the base slot. It then fills the labels, the equip button and the upgrade
 * button in that order, because the upgrade step overwrites the level label set earlier. The
 * upgrade button has three states chosen from level and rank: upgrade, rank up, or hidden. Button
 * clicks pass CurrentItem back to the controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySlotDetailsPanel : InventorySlot
{
    const string equipButtonLabel = "EQUIP";
    const string unEquipButtonLabel = "UNEQUIP";
    const string upgradeLabel = "UPGRADE";
    const string rankUpLabel = "RANK UP";
    const string maxLabel = "MAX";

    [Tooltip("Current Item Name Value Label")]
    public Text ItemNameValueLabel;
    [Tooltip("Level Value Label")]
    public Text LevelValueLabel;
    [Tooltip("Item Stat Value Label")]
    public Text StatValueLabel;
    [Tooltip("Card Effect Value Label")]
    public Text BonusEffectValueLabel;
    [Tooltip("Upgrade Value Label")]
    public Text UpgradeValueLabel;
    [Tooltip("Upgrade Cost Value Label")]
    public Text UpgradeCostValueLabel;
    [Tooltip("UpgradeButtonSprite")]
    public Sprite LevelUpUpgradeButtonSprite;
    [Tooltip("RankUpped Upgrade Button Sprite")]
    public Sprite RankUpUpgradeButtonSprite;
    [Tooltip("Rank Window")]
    public Image RankWindow;
    [Tooltip("Equip / UnEquip Button")]
    public Button EquipButton;
    [Tooltip("Upgrade / MAX Button")]
    public Button UpgradeButton;

    public override void Initialize(Item item, Sprite icon)
    {
        // Reset runs before the base initialize so the equipped icon, stars and HasItem start
        // cleared for the new item.
        Reset();
        base.Initialize(item, icon);
        gameObject.SetActive(true);
        // The item's rank indexes the controller's rank window sprite array, so the rank must be a
        // valid index into it.
        RankWindow.sprite = (Architect.Instance as MenuArchitect).BandInventortController.RankWindowSprites[CurrentItem.Rank];
        SetLabels(item);
        InitializeEquipmentButton();
        // This must run after SetLabels, because a level of 9 replaces the numeric level text with
        // MAX.
        IsMaxUpgrade();
        UpgradeCostValueLabel.text = BandInventoryController.GetUpgradeCost(item).ToString();
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the upgrade button from the level, then hides it at rank 4, level 9. For example, rank
    /// 2, level 9 shows RANK UP, while rank 4, level 9 shows no button.
    /// </summary>
    bool IsMaxUpgrade()
    {
        CheckIfMaxLevel();
        if (CurrentItem.Rank == 4 && CurrentItem.Level == 9)
        {
            LevelValueLabel.text = maxLabel;
            UpgradeButton.gameObject.SetActive(false);
            return true;
        }

        return false;
    }
    void CheckIfMaxLevel()
    {
        if (CurrentItem.Level == 9)
        {
            SetUpgradeButtonToRankUp();
        }
        else
        {
            SetUpgradeButtonToUpgrade();
        }
    }

    void SetUpgradeButtonToRankUp()
    {
        UpgradeButton.image.sprite = RankUpUpgradeButtonSprite;
        UpgradeButton.gameObject.SetActive(true);
        UpgradeValueLabel.text = rankUpLabel;
        LevelValueLabel.text = maxLabel;
    }
    void SetUpgradeButtonToUpgrade()
    {
        UpgradeButton.image.sprite = LevelUpUpgradeButtonSprite;
        UpgradeButton.gameObject.SetActive(true);
        UpgradeValueLabel.text = upgradeLabel;
    }
    public void UpgradeOnClick()
    {
        (Architect.Instance as MenuArchitect).BandInventortController.InitializeUpgrade(CurrentItem);
    }
    public void RankUpOnClick()
    {
        UpgradeOnClick();
    }
    public void SellOnClick()
    {
        (Architect.Instance as MenuArchitect).BandInventortController.InitializeSell(CurrentItem);
    }
    void InitializeEquipmentButton()
    {
        // The panel is reused for each item, so old listeners are removed first; otherwise one
        // click could fire both equip and unequip.
        EquipButton.onClick.RemoveAllListeners();
        Text textComponent = EquipButton.transform.GetChild(0).GetComponent<Text>();
        if (CurrentItem.Equipped == true)

        {
            SetAsUnEquipButton(textComponent);
        }
        else
        {
            SetAsEquipButton(textComponent);
        }
    }

    void SetAsUnEquipButton(Text textComponent)
    {
        EquipButton.onClick.AddListener(() => { (Architect.Instance as MenuArchitect).BandInventortController.UnEquipThenInitializeCurrentItem(); });
        textComponent.text = unEquipButtonLabel;
    }
    void SetAsEquipButton(Text textComponent)
    {
        EquipButton.onClick.AddListener(() => { (Architect.Instance as MenuArchitect).BandInventortController.EquipItem(); });
        textComponent.text = equipButtonLabel;
    }
    protected void SetLabels(Item item)
    {
        ItemNameValueLabel.text = (Architect.Instance as MenuArchitect).BandInventortController.ItemInventoryList.GetItemName(CurrentItem);
        // The suffix is picked by casting the item type to an index into the suffix array.
        StatValueLabel.text = item.GetStatValue() + ItemInventoryList.StatSuffixes[(int)item.CurrentItemType];
        // Shown one higher than the stored level, so a stored 3 displays as 4.
        LevelValueLabel.text = (CurrentItem.Level + 1).ToString();
        BonusEffectValueLabel.text = CurrentItem.GetBonusEffectString();
    }

    public override void Reset()
    {
        EquippedIcon.gameObject.SetActive(false);
        HasItem = false;
        DeactivateStars();
    }

    public override void CheckIfNew()
    {

    }
}
