/*
 * Adds one more character to the current player list and sets the starting player count to the
 * fixed value of four.
 */
using UnityEngine;

public class D3S4EventEnding : EventAction
{
    private const int playerCount = 4;

    public PlayerCharactersController PlayerCharactersController;
    public PlayerCharacter PlayerCharacter;

    public override void EventEndingAction()
    {
        this.PlayerCharactersController.CurrentPlayerCharacters.Add(this.PlayerCharacter);
        this.PlayerCharactersController.StartPlayerCharacterCount = playerCount;
    }
}
