/*
 * Fills one shop card from an Item and the character-type icon. It sets the name, cost and bonus
 * labels, picks rank-based sprites, shows the stat with a plus prefix and lights one star per rank
 * step. It also compares the item's stat with the one equipped in the same item slot and shows an
 * up, down or same icon. Initialize stores CurrentItem before the other steps because the
 * comparison reads CurrentItem rather than its argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentShopPanel : MonoBehaviour
{
    private const string positiveStatPrefix = "+";
    public BandInventoryController BandInventoryController;
    public GameObject[] Stars;
    public Image ItemPanelImage;
    public Image RankWindow;
    public Image CharacterTypeIcon;
    public Image StatRankIcon;
    public Image ItemPreview;

    public Text ItemNameValueLabel;
    public Text BonusDescriptionValueLabel;
    public Text StatValueLabel;
    public Text CostValueLabel;
    public Text StatIncrementValueLabel;
    public Item CurrentItem;

    public void Initialize(Item item, Sprite characterTypeIconSprite)
    {
        // This must be set before InitializeLabels, whose stat comparison reads CurrentItem.
        CurrentItem = item;
        InitializeLabels(item);
        InitializeImages(item, characterTypeIconSprite);
        InitializeStat(item);
        InitializeStars(item);
    }

    private void InitializeImages(Item item, Sprite characterTypeIconSprite)
    {
        CharacterTypeIcon.sprite = characterTypeIconSprite;
        // Rank is used directly as an index, so it must be within both rank sprite arrays.
        ItemPanelImage.sprite = BandInventoryController.RankWindowSprites[item.Rank];
        RankWindow.sprite = BandInventoryController.ItemInventoryList.InventorySlotRankSprites[item.Rank];
        ItemPreview.sprite = BandInventoryController.ItemInventoryList.GetIcon(item);
    }

    private void InitializeStars(Item item)
    {
        // Every star is turned off first, so a reused card showing a lower rank does not keep the
        // extra stars lit.
        DeactivateStars();
        // Rank is zero-based: Rank 0 lights one star and Rank 2 lights three, so Stars needs more
        // entries than the highest Rank.
        for (int i = 0; i < item.Rank + 1; i++)
        {
            Stars[i].SetActive(true);
        }
    }

    private void DeactivateStars()
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(false);
        }
    }

    private void InitializeLabels(Item item)
    {
        ItemNameValueLabel.text = BandInventoryController.ItemInventoryList.GetItemName(item);
        CostValueLabel.text = item.Cost.ToString();
        BonusDescriptionValueLabel.text = item.GetBonusEffectString();
        InitializeStatIncrementLabel();
    }

    private void InitializeStatIncrementLabel()
    {
        // The increment text stays hidden; only the rank icon shows the difference.
        StatIncrementValueLabel.gameObject.SetActive(false);
        // The equipped item is stored as JSON in PlayerPrefs under a tag for the current item
        // type.
        Item equippedItem = Item.CreateFromJson(PlayerPrefs.GetString(BandInventoryController.GetEquippedItemTag((int)CurrentItem.CurrentItemType), string.Empty));
        float shopItemAmount = CurrentItem.GetStatValue();
        float equippedAmount = 0;
        if (equippedItem != null)
        {
            // With nothing equipped, the comparison is against 0, so any positive shop stat shows
            // the up icon.
            equippedAmount = equippedItem.GetStatValue();
        }
        // A shop stat of 12 against an equipped 10 gives +2, which shows the up icon. Against 15
        // it gives -3, which shows the down icon. Equal values show the same icon.
        InitializeStatRankIcon(shopItemAmount - equippedAmount);
    }

    private void InitializeStatRankIcon(float statValueIncrement)
    {
        if (statValueIncrement > 0)
        {
            StatRankIcon.sprite = BandInventoryController.UpStatIcon;
        }
        else if (statValueIncrement < 0)
        {
            StatRankIcon.sprite = BandInventoryController.DownStatIcon;
        }
        else
        {
            StatRankIcon.sprite = BandInventoryController.SameStatIcon;
        }
    }

    private void InitializeStat(Item item)
    {
        // A stat of 5 is shown as "+5".
        StatValueLabel.text = positiveStatPrefix + item.GetStatValue().ToString();
    }
}
