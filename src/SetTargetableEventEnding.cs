/*
 * Sets whether each listed battle character can be targeted, through its default action's target
 * getter.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetTargetableEventEnding : EventAction
{
    public BattleCharacter[] BattleCharacters;
    public bool IsTargetable;

    public override void EventEndingAction()
    {
        for (int i = 0; i < this.BattleCharacters.Length; i++)
        {
            this.BattleCharacters[i].DefaultAction.TargetGetterComponent.IsTargetable = this.IsTargetable;
        }
    }
}
