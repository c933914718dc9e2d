/*
 * Panel for a single skill. It shows the skill's name, description, cooldown and icon, switches
 * between locked and available layouts, and binds its button to either equip or unequip. Both
 * actions write the current character's PlayerPrefs key, built from name, EquipmentTag and slot
 * number. Both then call BandMenuSkillsController.Initialize, which resets every panel and rebinds
 * it from stored values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class SkillSlotPanel : MonoBehaviour
{
    private const string cooldownUnitLabel = " seconds";

    public BandMenuSkillsController BandMenuSkillsController;
    public Image SkillIcon;
    public Text SkillNameValueLabel;
    public Text SkillDescriptionValueLabel;
    public Text SkillCooldownValueLabel;
    public Text SkillEffectValueLabel;

    public Sprite EquipSprite;
    public Sprite UnequipSprite;
    public Button EquipButton;

    public Text RequiredLevelValueLabel;

    public GameObject SkillsValuePanel;
    public GameObject SkillButtonsPanel;

    public Sprite LockedSkillSprite;

    public PlayerSkill CurrentPlayerSkill;
    public string EquipmentTag;
    public int SkillIndex;

    public void Initialize(PlayerSkill playerSkill, int index, bool available)
    {
        CurrentPlayerSkill = playerSkill;

        SkillIndex = index;

        // A locked panel shows the required-level group and hides the buttons, and an available
        // one does the reverse. The skill values are shown either way.
        RequiredLevelValueLabel.transform.parent.gameObject.SetActive(!available);
        SkillButtonsPanel.SetActive(available);
        SkillsValuePanel.SetActive(true);

        InitializeValues(CurrentPlayerSkill);
    }

    public void InitializeEquipped(int slotIndex)
    {
        EquipButton.image.sprite = UnequipSprite;
        // Clearing first keeps exactly one action bound. slotIndex is captured so Unequip clears
        // the slot this skill occupies.
        EquipButton.onClick.RemoveAllListeners();
        EquipButton.onClick.AddListener(delegate
        {
            UnEquip(slotIndex);
        });
    }

    public void InitializeUnEquipped()
    {
        EquipButton.image.sprite = EquipSprite;
        EquipButton.onClick.RemoveAllListeners();
        EquipButton.onClick.AddListener(delegate
        {
            Equip();
        });
    }

    public void Equip()
    {
        int availableSkillSlot;
        // For example, with active slot 0 already equipped this returns 1, so SkillIndex is stored
        // under the key ending in 1.
        availableSkillSlot = BandMenuSkillsController.GetAvailableSkillSlot(EquipmentTag);

        PlayerPrefs.SetInt(
                BandMenuSkillsController.BandMenuController.GetCurrentCharacterName() + EquipmentTag + availableSkillSlot,
                SkillIndex);

        BandMenuSkillsController.Initialize();
    }

    public void UnEquip(int slotIndex)
    {
        // -1 marks the slot empty, matching the negative check used when slots are rebuilt.
        PlayerPrefs.SetInt(BandMenuSkillsController.BandMenuController.GetCurrentCharacterName() + EquipmentTag + slotIndex, -1);
        BandMenuSkillsController.Initialize();

    }

    private void InitializeValues(PlayerSkill playerSkill)
    {
        SkillNameValueLabel.text = playerSkill.SkillName;
        // Description is a format string whose {0} becomes the value wrapped in red rich-text
        // tags. A placeholder above {0} would throw a FormatException.
        SkillDescriptionValueLabel.text = string.Format(playerSkill.Description, "<color=#ff0000ff>" + playerSkill.Value.ToString() + "</color>");

        InitializeSkillCooldownValueLabel(playerSkill.Cooldown);

        SkillIcon.sprite = playerSkill.Icon;
    }

    private void InitializeSkillCooldownValueLabel(float cooldown)
    {
        // A zero or negative cooldown hides the whole cooldown group, while 3 shows as "3
        // seconds".
        if (cooldown > 0)
        {
            SkillCooldownValueLabel.text = cooldown.ToString() + cooldownUnitLabel;
            SkillCooldownValueLabel.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            SkillCooldownValueLabel.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the panel to its locked look with the Equip action. Initialize later restores the
    /// values and layout.
    /// </summary>
    public void Reset()
    {
        EquipButton.image.sprite = EquipSprite;
        SkillIcon.sprite = LockedSkillSprite;
        SkillsValuePanel.SetActive(false);
        RequiredLevelValueLabel.transform.parent.gameObject.SetActive(true);

        InitializeUnEquipped();
    }

    public void EquipOnClick()
    {
    }
}
