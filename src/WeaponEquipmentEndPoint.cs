/*
 * The weapon-slot version of the equipment end point: the sprite controller's weapon rank follows
 * the equipped item's rank, or 0 with no item.
 */
using UnityEngine;

public class WeaponEquipmentEndPoint : EquipmentEndPoint
{
    protected override void InitializeStat()
    {
        base.InitializeStat();
    }

    protected override void InitializeHasItem()
    {
        // The base applies the item's effects first; CurrentItem is non-null on this branch.
        base.InitializeHasItem();

        BattleSpriteRendererController.WeaponRank = CurrentItem.Rank;
    }

    protected override void InitializeNoItem()
    {
        base.InitializeNoItem();

        BattleSpriteRendererController.WeaponRank = 0;
    }
}
