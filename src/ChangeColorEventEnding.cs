/*
 * Applies one inspector-set Color to each listed battle character's sprite renderer controller;
 * every entry must be assigned.
 */
using UnityEngine;

public class ChangeColorEventEnding : EventAction
{
    public BattleCharacter[] BattleCharacters;
    public Color Color;

    public override void EventEndingAction()
    {
        for (int i = 0; i < this.BattleCharacters.Length; i++)
        {
            this.BattleCharacters[i].BattleSpriteRendererController.SetColor(this.Color);
        }
    }
}
