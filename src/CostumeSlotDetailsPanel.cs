/*
 * Detail view for the selected costume. It reuses the slot's fields and adds the name, damage,
 * armor and bonus text. It also adds one button that switches between equipping and unequipping
 * through BandInventoryController.
 */
using UnityEngine;
using UnityEngine.UI;

public class CostumeSlotDetailsPanel : CostumeSlot
{
    private const string equipButtonLabel = "EQUIP";
    private const string unEquipButtonLabel = "UNEQUIP";

    public Text CostumeNameValueLabel;
    public Text DamageValueLabel;
    public Text ArmorValueLabel;
    public Text BonusEffectValueLabel;
    public Button EquipButton;

    public override void Initialize(Costume costume, int currentCostumeIndex, Sprite icon)
    {
        // This Reset clears the listeners, the equipped icon and flag, leaving icon objects as they
        // are.
        Reset();
        base.Initialize(costume, currentCostumeIndex, icon);
        // Shows the panel, which Deactivate hides again.
        gameObject.SetActive(true);

        SetLabels(costume);
        InitializeEquipmentButton();
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    private void InitializeEquipmentButton()
    {
        // Old listeners are removed so that the button performs one action only.
        EquipButton.onClick.RemoveAllListeners();
        // The label is the Text on the button's first child.
        Text equipButtonText = EquipButton.transform.GetChild(0).GetComponent<Text>();
        // The choice reflects the Equipped flag when the panel opens.
        if (currentCostume.Equipped)
        {
            SetAsUnEquipButton(equipButtonText);
        }
        else
        {
            SetAsEquipButton(equipButtonText);
        }
    }

    private void SetAsUnEquipButton(Text textComponent)
    {
        EquipButton.onClick.AddListener(delegate { BandInventoryController.UnEquippCurrentCostume(); });
        textComponent.text = unEquipButtonLabel;
    }

    private void SetAsEquipButton(Text textComponent)
    {
        EquipButton.onClick.AddListener(delegate { BandInventoryController.EquipCostume(); });
        textComponent.text = equipButtonLabel;
    }

    private void SetLabels(Costume costume)
    {
        CostumeNameValueLabel.text = costume.CostumeName;
        DamageValueLabel.text = (costume.DamageIncrement).ToString();
        ArmorValueLabel.text = (costume.ArmorIncrement).ToString();
        BonusEffectValueLabel.text = costume.GetBonusEffectString();
    }

    /// <summary>
    /// Right after this, base.Initialize sets HasCostume back to true and adds the click listener
    /// again.
    /// </summary>
    public override void Reset()
    {
        if (Button != null)
        {
            Button.onClick.RemoveAllListeners();
        }
        EquippedIcon.gameObject.SetActive(false);
        HasCostume = false;
    }
}
