/*
 * Activates the vocalist and each zombie DJ, then points every DJ's target setter at the
 * vocalist's target getter.
 */
using UnityEngine;

public class D1S2SG3EventEnding1 : EventAction
{
    public PlayerCharacter Vocalist;
    public Enemy[] ZombieDJs;

    public override void EventEndingAction()
    {
        this.Vocalist.gameObject.SetActive(true);
        // Runs after SetActive(true), so the vocalist object is already active when it is
        // initialized.
        this.Vocalist.InitializeHasTarget(this.Vocalist.DefaultAction.TargetGetterComponent);
        for (int i = 0; i < ZombieDJs.Length; i++)
        {
            this.ZombieDJs[i].gameObject.SetActive(true);
            this.ZombieDJs[i].DefaultAction.TargetSetterComponent.InitializeHasTarget(this.Vocalist.DefaultAction.TargetGetterComponent);
        }
    }
}
