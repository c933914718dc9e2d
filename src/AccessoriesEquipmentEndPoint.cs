/*
 * Runs the inherited initialization only on alternating calls, skipping every second call.
 */
using UnityEngine;

public class AccessoriesEquipmentEndPoint : EquipmentEndPoint
{
    int currentIntializeCount;
    int initializeMaxCount = 2;

    public override void Initialize()
    {
        currentIntializeCount++;
        if (currentIntializeCount == initializeMaxCount)
        {
            // Resetting restarts the cycle, so calls one and three initialize while calls two and
            // four return early.
            currentIntializeCount = 0;
            return;
        }
        base.Initialize();
    }
}
