/*
 * Holds the inventory slot components assigned to this panel in the inspector.
 */
using UnityEngine;

public class InventorySlotPanel : MonoBehaviour
{
    const int defaultUnlockedInventortSlotCount = 20;

    [Tooltip("Default Unlocked Inventort Slot Count")]
    public InventorySlot[] InventorySlots;
}
