/*
 * Base for slots that display one item. Initialize stores the item and routes the button's click
 * to the overridable OnClick. Reset clears the item, listeners, icon and stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour {

	public ItemInventoryList ItemInventoryList;
	public GameObject[] Stars;

	public Image InventorySlotImage;
	public Image Icon;

	public Item CurrentItem;
	public Button Button;

	#region constructors

	#endregion

	#region class methods

	public virtual void Initialize (Item item, Sprite icon)
	{
		InitializeButton ();
		CurrentItem = item;
	}

	private void InitializeButton ()
	{
		if (Button != null) {
			// Each call adds another listener, so Reset's RemoveAllListeners is what keeps a
			// reused slot from running OnClick several times per click.
			Button.onClick.AddListener (() =>   {
				OnClick();
			});
		}
	}

	public virtual void OnClick ()
	{
	}

	public virtual void Reset ()
	{
		CurrentItem = null;
		Button.onClick.RemoveAllListeners ();
		Button.interactable = true;
		InventorySlotImage.sprite = ItemInventoryList.EmptyInventorySlotRankSprite;
		Icon.gameObject.SetActive (false);
		DeactivateStars ();
	}

	protected void DeactivateStars ()
	{
		for (int i = 0; i < Stars.Length; i++) {
			Stars [i].SetActive (false);
		}
	}

	protected void InitializeStars ()
	{
		// Lights Rank + 1 stars, for example three for rank 2, so Stars needs at least Rank + 1
		// entries.
		for (int i = 0; i < CurrentItem.Rank + 1; i++) {
			Stars [i].SetActive (true);
		}
	}

	#endregion
}
