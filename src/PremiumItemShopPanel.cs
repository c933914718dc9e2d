using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gem-priced shop offer: an item of one type at a set rank for the shown character. A new offer is
/// drawn on every Initialize, that is on each shop open, character switch and purchase.
/// </summary>
public class PremiumItemShopPanel : MonoBehaviour
{
    private const string gemCurrencyLabel = "Gems";

    public ShopController ShopController;
    public GameObject[] Stars;
    public Image RankWindow;
    public Image ItemPreview;

    public Text ItemNameValueLabel;
    public Text BonusDescriptionValueLabel;
    public Text StatValueLabel;
    public Text CostValueLabel;

    /// <summary>
    /// Weapon, armor or accessory, as Item.ItemType.
    /// </summary>
    public int ItemTypeIndex;
    public int Rank;
    public int GemCost;
    public Item CurrentItem;

    public void Initialize()
    {
        CurrentItem = ShopController.BandInventoryController.ItemInventoryList.GetItem(ShopController.MenuCharacterController.CurrentCharacterIndex, ItemTypeIndex, Rank);
        InitializeLabels();
        InitializeImages();
        InitializeStars();
    }

    private void InitializeLabels()
    {
        ItemNameValueLabel.text = ShopController.BandInventoryController.ItemInventoryList.GetItemName(CurrentItem);
        BonusDescriptionValueLabel.text = CurrentItem.GetBonusEffectString();
        StatValueLabel.text = "+" + CurrentItem.GetStatValue().ToString();
        CostValueLabel.text = GemCost.ToString();
    }

    private void InitializeImages()
    {
        RankWindow.sprite = ShopController.BandInventoryController.ItemInventoryList.InventorySlotRankSprites[CurrentItem.Rank];
        ItemPreview.sprite = ShopController.BandInventoryController.ItemInventoryList.GetIcon(CurrentItem);
    }

    private void InitializeStars()
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(i < CurrentItem.Rank + 1);
        }
    }

    /// <summary>
    /// As the coin offers: the slot check comes first, then the gem check asks for confirmation.
    /// </summary>
    public void InitializeBuyItem()
    {
        if (!ShopController.BandInventoryController.HasEnoughSlot(1, CurrentItem.CharacterTypeIndex))
        {
            return;
        }

        Item currentItem = CurrentItem;

        ShopController.GemShopController.CheckGems(GemCost, () =>
        {
            BuyItem(currentItem);
        }, ShopController.BandInventoryController.ItemInventoryList.GetItemName(currentItem), MessageConstants.GetItemActionMessage("Buy", GemCost.ToString(), gemCurrencyLabel));
    }

    /// <summary>
    /// Reached only through CheckGems, which has already taken the gems.
    /// </summary>
    public void BuyItem(Item currentItem)
    {
        ShopController.SoundEffectsController.PlaySoundEffect(ShopController.BuyAudioClip);
        Item.AddItem(currentItem);
        Initialize();
    }
}
