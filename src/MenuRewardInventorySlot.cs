using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward slot that shows only background, icon and stars.
/// </summary>
public class MenuRewardInventorySlot : InventorySlot {

	#region constructors

	#endregion

	#region class methods

	/// <summary>
	/// Skips the base Initialize, so no click listener is added, the equipped marker is not checked
	/// and the "new" flag is neither read nor cleared.
	/// </summary>
	public override void Initialize (Item item, Sprite icon)
	{
		HasItem = true;
		CurrentItem = item;
		// Set images to inventory slot background images
		InitializeImages (icon);
	}

	#endregion
}
