/*
 * Details view for an inventory item that adds a rank frame and name, level, stat and bonus labels
 * to the inherited slot display.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardItemInventoryDetailsPanel : RewardInventorySlot
{
	public Image RankWindow;

	public Text ItemNameValueLabel;
	public Text LevelValueLabel;
	public Text StatValueLabel;
	public Text BonusEffectValueLabel;

	public override void Initialize (Item item, Sprite icon)
	{
		// item.Rank indexes the rank sprites directly, so it must be in range.
		RankWindow.sprite = InventoryController.RankWindowSprites[item.Rank];

		// SetLabels reads the inherited currentItem for three labels, so it runs after
		// base.Initialize.
		base.Initialize (item, icon);
		SetLabels (item);
	}

	protected void SetLabels(Item item)
	{
		ItemNameValueLabel.text = ItemInventoryList.GetItemName (currentItem);

		StatValueLabel.text 		= item.GetStatValue ().ToString ();
		// The stored level is zero-based, so 0 displays as 1.
		LevelValueLabel.text 		= (currentItem.Level + 1).ToString ();
		BonusEffectValueLabel.text 	= currentItem.GetBonusEffectString ();
	}
}
