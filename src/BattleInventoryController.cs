/*
 * A battle-scene inventory controller that holds item list, character controller and selection
 * indices.
 */
using UnityEngine;

public class BattleInventoryController : InventoryController
{
    public ItemInventoryList ItemInventoryList;
    public PlayerCharactersController PlayerCharactersController;
    public int CurrentItemTypeIndex;
    public int CurrentItemIndex;

    public override void Initialize()
    {

    }
}
