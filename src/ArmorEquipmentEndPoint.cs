/*
 * Extends the equipment loading so the character's armor rank sprite follows the equipped item's
 * rank, or rank 0 when nothing is equipped.
 */
using UnityEngine;

public class ArmorEquipmentEndPoint : EquipmentEndPoint
{
    protected override void InitializeHasItem()
    {
        base.InitializeHasItem();

        BattleSpriteRendererController.ArmorRank = CurrentItem.Rank;
    }

    protected override void InitializeNoItem()
    {
        base.InitializeNoItem();

        BattleSpriteRendererController.ArmorRank = 0;
    }
}
