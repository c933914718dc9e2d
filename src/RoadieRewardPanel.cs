/*
 * Both InitializeSuccess and InitializeFail go through the private Initialize, which destroys the
 * previous slots and shows the panel; they then set the title and retrieve button and add the
 * items. InitializeFail also keeps maxReward and retrieveGemCost for a later retrieve.
 * InitializeRetrieve passes that cost to the gem shop, whose callback runs Retrieve. Each added
 * item is saved through Item.AddItem and shown in a slot under ItemRewardParent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown when a finished errand is collected. A success adds the items at once; a failure brings
/// nothing back unless the player pays the retrieve cost in gems.
/// </summary>
public class RoadieRewardPanel : MonoBehaviour
{
    private const string hourSuffix = "h";
    private const string gemCurrencyLabel = "Gems";
    private const string retrieveTitle = "RETRIEVE ITEMS";
    private const string successTitle = "ERRAND SUCCESS";
    private const string failTitle = "ERRAND FAILED";

    public RoadieController RoadieController;
    public ItemInventoryList ItemInventoryList;
    public MenuRewardInventorySlot MenuRewardInventorySlotPrefab;
    public GameObject ItemRewardParent;
    public GameObject RetrieveButton;
    public AudioClip OpenBoxAudioClip;

    public Text TitleValueLabel;
    public Text DestinationNameValueLabel;
    public Text DurationValueLabel;
    public Text RewardCountValueLabel;
    public Text RetrieveGemCostValueLabel;

    /// <summary>
    /// Slots from the last showing, kept so the next Initialize can destroy them instead of
    /// stacking new rows on old ones.
    /// </summary>
    private List<MenuRewardInventorySlot> rewardInventorySlots = new List<MenuRewardInventorySlot>();
    /// <summary>
    /// Set only by InitializeFail and read by Retrieve and InitializeRetrieve; after a success they
    /// keep older values, but the retrieve button is hidden then.
    /// </summary>
    private int maxReward;
    private int retrieveGemCost;

    public void InitializeSuccess(int reward, float errandDurationInHours, string destinationName)
    {
        // A success passes reward as both counts, so 3 items show as "3/3".
        Initialize(reward, reward, errandDurationInHours, destinationName);
        TitleValueLabel.text = successTitle;
        RetrieveButton.SetActive(false);
        AddItems(reward);
    }

    public void InitializeFail(int reward, int max, float errandDurationInHours, int retrieveGemCost, string destinationName)
    {
        Initialize(reward, max, errandDurationInHours, destinationName);
        TitleValueLabel.text = failTitle;
        this.maxReward = max;
        // The parameter has the field's name, so "this." is what stores it in the field.
        this.retrieveGemCost = retrieveGemCost;
        RetrieveGemCostValueLabel.text = retrieveGemCost.ToString();
        RetrieveButton.SetActive(true);
        AddItems(reward);
    }

    private void Initialize(int reward, int max, float errandDurationInHours, string destinationName)
    {
        ResetRewardInventorySlots();
        gameObject.SetActive(true);
        DestinationNameValueLabel.text = destinationName;
        DurationValueLabel.text = errandDurationInHours + hourSuffix;
        // A failure with reward 0 and max 5 shows "0/5".
        SetRewardCountLabel(reward, max);
    }

    private void SetRewardCountLabel(int reward, int max)
    {
        RewardCountValueLabel.text = reward + "/" + max;
    }

    /// <summary>
    /// The gems are checked and taken by the gem shop; the items come only after that.
    /// </summary>
    public void InitializeRetrieve()
    {
        RoadieController.MenuArchitect.GemShopController.CheckGems(retrieveGemCost, () =>
        {
            Retrieve();
        }, retrieveTitle, MessageConstants.GetItemActionMessage("Retrieve", retrieveGemCost.ToString(), gemCurrencyLabel));
    }

    private void Retrieve()
    {
        RetrieveButton.SetActive(false);
        // The label shows the full count, as "5/5" for a maxReward of 5.
        SetRewardCountLabel(maxReward, maxReward);
        AddItems(maxReward);
    }

    /// <summary>
    /// Each item is drawn for a random band member at the rank the player level allows. Free slots
    /// were checked for every member before the errand was collected.
    /// </summary>
    private void AddItems(int count)
    {
        // The rank is read once per call, so every item added in one call has the same rank.
        int rank = ItemInventoryList.GetAvailableItemRank();
        for (int i = 0; i < count; i++)
        {
            Item item = ItemInventoryList.GetRandomItem(rank);
            Item.AddItem(item);
            AddToRewardInventory(item);
        }
    }

    private void AddToRewardInventory(Item item)
    {
        MenuRewardInventorySlot menuRewardInventorySlot = Instantiate(MenuRewardInventorySlotPrefab, transform.position, Quaternion.identity);
        menuRewardInventorySlot.Initialize(item, ItemInventoryList.GetIcon(item));
        // Reward slots are only for display, so clicking them does nothing.
        menuRewardInventorySlot.Button.interactable = false;
        menuRewardInventorySlot.transform.SetParent(ItemRewardParent.transform);
        rewardInventorySlots.Add(menuRewardInventorySlot);
    }

    private void ResetRewardInventorySlots()
    {
        for (int i = 0; i < rewardInventorySlots.Count; i++)
        {
            Destroy(rewardInventorySlots[i].gameObject);
        }
        // Destroy removes the objects only at the end of the frame; Clear drops the references at
        // once.
        rewardInventorySlots.Clear();
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
