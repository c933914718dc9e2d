/*
 * Shows an owned item in the inventory grid. The base class stores the item and hooks up the
 * button; this class then sets the rank background, icon, stars, equipped badge and a one-time new
 * marker. Clicking plays a selection sound and shows the item's details through the menu's
 * inventory controller. Reset returns the slot to its empty look.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySlot : ItemSlot
{
	public GameObject NewNotification;
	public Image EquippedIcon;

	public bool HasItem;

	#region constructors

	public InventorySlot () {}

	#endregion

	#region class methods

	public override void Initialize (Item item, Sprite icon)
	{
		base.Initialize (item, icon);
		HasItem = true;

		// Set images to inventory slot background images
		InitializeImages (icon);

		// Active equipped icon
		CheckIfEquipped ();

		// Check if gear has not been seen
		CheckIfNew ();
	}

	protected void InitializeImages (Sprite icon)
	{
		// Rank indexes the rank sprite array directly, so it must lie within that array's bounds.
		InventorySlotImage.sprite = ItemInventoryList.InventorySlotRankSprites [CurrentItem.Rank];

		// Initialize Image
		InitializeIcon (icon);

		InitializeStars ();
	}

	public void CheckIfEquipped ()
	{
		if (CurrentItem.Equipped) {
			EquippedIcon.gameObject.SetActive(true);
			// The badge sprite is picked by the item type's integer value.
			EquippedIcon.sprite = ItemInventoryList.EquippedIcons [(int)CurrentItem.CurrentItemType];
		} else
			EquippedIcon.gameObject.SetActive(false);
	}
		
	public override void OnClick ()
	{
		if (CurrentItem == null)
			return;
		
		BandInventoryController bic = ((MenuArchitect)MenuArchitect.Instance).BandInventortController;

		// Play Sound
		bic.SoundEffectsController.PlaySoundEffect (((MenuArchitect)MenuArchitect.Instance).BandInventortController.ItemSelectAudioClip);

		// Initialize Details
		bic.InitializeCurrentItemDetails (CurrentItem);
	}

	private void InitializeIcon (Sprite icon)
	{
		Icon.sprite = icon;
		Icon.gameObject.SetActive (true);
	}

	public override void Reset ()
	{
		base.Reset ();
		EquippedIcon.gameObject.SetActive (false);
		NewNotification.SetActive (false);
		HasItem = false;
	}

	public virtual void CheckIfNew ()
	{
		// The key defaults to 1, so the first showing of an item turns on its marker and the
		// inventory notification. It then stores 0 so later showings keep the marker off.
		if (PlayerPrefs.GetInt (CurrentItem.ItemIdentifierIndex + " New", 1) == 0)
			NewNotification.SetActive (false);
		else {
			PlayerPrefs.SetInt (CurrentItem.ItemIdentifierIndex + " New", 0);
			NewNotification.SetActive (true);

			BandInventoryController bic = ((MenuArchitect)MenuArchitect.Instance).BandInventortController;
			bic.SetNotificationActive (true);
		}
	}

	#endregion
}
