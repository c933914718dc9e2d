/*
 * Shop detail panel for one costume. Initialize stores the costume, fills the text labels, sets
 * the window background and preview image, then shows either the buy button or the owned icon
 * based on the unlock flag in PlayerPrefs. All three steps read CurrentCostume, so it must be
 * assigned before any of them runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CostumePanel : MonoBehaviour
{
    public BandInventoryController BandInventoryController;
    public ShopController ShopController;

    public Image CostumeWindowPanel;
    public Image ItemPreview;
    public Image CostCurrencyIcon;
    public Text CostumeNameValueLabel;
    public Text BonusDescriptionValueLabel;
    public Text CostumeDescriptionValueLabel;
    public Text DamageValueLabel;
    public Text ArmorValueLabel;
    public Text CostValueLabel;

    public Costume CurrentCostume;

    public GameObject BuyButton;
    public GameObject OwnedIcon;

    public void Initialize(Costume costume)
    {
        CurrentCostume = costume;

        InitializeLabel();
        InitializeImages();
        CheckIfOwned();
    }

    void CheckIfOwned()
    {
        if(Costume.IsCostumeUnlocked(CurrentCostume))
        {
            BuyButton.SetActive(false);
            OwnedIcon.SetActive(true);
        } else
        {
            BuyButton.SetActive(true);
            OwnedIcon.SetActive(false);
        }
    }

    void InitializeImages()
    {
        // CharacterIndex picks the background from ShopController.CostumeWindowPanelSprites and,
        // together with CostumeIndex, the preview, so it must be a valid index there.
        CostumeWindowPanel.sprite = ShopController.CostumeWindowPanelSprites[CurrentCostume.CharacterIndex];
        ItemPreview.sprite = BandInventoryController.CostumeInventoryList.GetPreview(CurrentCostume.CharacterIndex, CurrentCostume.CostumeIndex);
    }

    void InitializeLabel()
    {
        CostumeNameValueLabel.text = CurrentCostume.CostumeName;
        BonusDescriptionValueLabel.text = CurrentCostume.GetBonusEffectString();
        CostumeDescriptionValueLabel.text = CurrentCostume.CostumeDecription;
        // Default ToString is used, so a DamageIncrement of 1.5 shows as "1.5", with no unit or
        // sign added.
        DamageValueLabel.text = CurrentCostume.DamageIncrement.ToString();
        ArmorValueLabel.text = CurrentCostume.ArmorIncrement.ToString();
        CostValueLabel.text = CurrentCostume.Cost.ToString();
    }
}
