using UnityEngine;

/// <summary>
/// Shows or hides the character panels as Enabled says.
/// </summary>
public class EnableCharacterPanelEventAction : EventAction
{
    public PlayerCharactersController PlayerCharactersController;
    public bool Enabled;

    public override void EventEndingAction()
    {
        this.PlayerCharactersController.CharacterPanelsSetActive(Enabled);
    }
}
