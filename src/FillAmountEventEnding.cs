/*
 * Lowers the referenced FillAmount by DecrementValue each time the ending runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillAmountEventEnding : EventAction
{
    public FillAmount FillAmount;
    public float DecrementValue;

    public override void EventEndingAction()
    {
        this.FillAmount.DecreaseFillAmount(this.DecrementValue);
    }
}
