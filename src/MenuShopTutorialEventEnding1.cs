/*
 * Shows the menu shop buy tutorial panel when the event ending runs.
 */
using UnityEngine;

public class MenuShopTutorialEventEnding1 : EventAction
{
    public GameObject MenuShopBuyTutorialPanel;

    public override void EventEndingAction()
    {
        this.MenuShopBuyTutorialPanel.SetActive(true);
    }
}
