/*
 * A clickable slot showing one costume's icon and its equipped marker. A click plays the select
 * sound and opens the costume's details through BandInventoryController, using the slot's index.
 */
using UnityEngine;
using UnityEngine.UI;

public class CostumeSlot : MonoBehaviour
{
    public BandInventoryController BandInventoryController;
    public GameObject NewNotification;
    public Image InventorySlotImage;
    public Image EquippedIcon;
    public Image Icon;
    public Button Button;
    /// <summary>
    /// On the equipped-costume slot, UnEquippCurrentCostume reads this flag and CurrentCostumeIndex
    /// to find what to take off.
    /// </summary>
    public bool HasCostume;
    public int CurrentCostumeIndex;

    protected Costume currentCostume;

    public virtual void Initialize(Costume costume, int currentCostumeIndex, Sprite icon)
    {
        // Listeners are added here and removed only by Reset, so Reset must run between calls or
        // one click fires several times.
        InitializeButton();
        HasCostume = true;
        CurrentCostumeIndex = currentCostumeIndex;
        Icon.gameObject.SetActive(true);

        currentCostume = costume;
        Icon.sprite = icon;
        CheckIfEquipped();
    }

    private void InitializeButton()
    {
        if (Button != null)
        {
            Button.onClick.AddListener(delegate { OnClick(); });
        }
    }

    public void OnClick()
    {
        // An uninitialized slot ignores clicks.
        if (currentCostume == null)
        {
            return;
        }
        BandInventoryController.SoundEffectsController.PlaySoundEffect(BandInventoryController.ItemSelectAudioClip);
        BandInventoryController.InitializeCurrentCostumeDetails(CurrentCostumeIndex);
    }

    public virtual void Reset()
    {
        Button.onClick.RemoveAllListeners();
        EquippedIcon.gameObject.SetActive(false);
        Icon.gameObject.SetActive(false);
        NewNotification.SetActive(false);
        HasCostume = false;
    }

    public void CheckIfEquipped()
    {
        // The marker follows the flag at initialization and changes only when Initialize runs
        // again.
        if (currentCostume.Equipped)
        {
            EquippedIcon.gameObject.SetActive(true);
        }
        else
        {
            EquippedIcon.gameObject.SetActive(false);
        }
    }
}
