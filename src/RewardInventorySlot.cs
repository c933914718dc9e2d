using UnityEngine;

/// <summary>
/// Battle reward slot: the menu reward slot (background, icon and stars, no click or "new" badge)
/// with the inventory controller the details panel reads its rank windows from.
/// </summary>
public class RewardInventorySlot : MenuRewardInventorySlot
{
    public InventoryController InventoryController;

    /// <summary>
    /// The same item as CurrentItem, which the base Initialize sets.
    /// </summary>
    protected Item currentItem
    {
        get { return CurrentItem; }
    }
}
