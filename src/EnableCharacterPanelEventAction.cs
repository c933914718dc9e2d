using UnityEngine;

/// <summary>
/// Always hides the character panels; the Enabled field is not read.
/// </summary>
public class EnableCharacterPanelEventAction : EventAction
{
    public PlayerCharactersController PlayerCharactersController;
    public bool Enabled;

    public override void EventEndingAction()
    {
        this.PlayerCharactersController.CharacterPanelsSetActive(false);
    }
}
