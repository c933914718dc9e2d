/*
 * Turns each listed Clicker on or off according to its paired Enable flag when the ending runs.
 */
using UnityEngine;

public class ClickerEnablerEventEnding : EventAction
{
    public ClickerEnable[] ClickerEnable;

    public override void EventEndingAction()
    {
        for (int i = 0; i < ClickerEnable.Length; i++)
        {
            var clickerEnable = ClickerEnable[i];

            // Entries with no Clicker assigned are skipped instead of stopping the loop.
            if (clickerEnable.Clicker == null)
            {
                continue;
            }
            clickerEnable.Clicker.SetEnable(clickerEnable.Enable);
        }
    }
}

[System.Serializable]
public class ClickerEnable
{
    public Clicker Clicker;
    public bool Enable;
}
