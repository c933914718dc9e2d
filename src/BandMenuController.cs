/*
 * Ties the band menu together. Initialize refreshes the inventory, skills and character
 * controllers in that order. Switching character updates the index, resets skills and refreshes
 * everything. Other controllers take the current character name from
 * MenuCharacterController.CurrentCharacterIndex.
 */
using UnityEngine;

public class BandMenuController : Controller
{
    public BandInventoryController BandInventoryController;
    public BandMenuSkillsController BandSkillsMenuController;
    public MenuCharacterController MenuCharacterController;
    public GameObject Notication;

    public override void Initialize()
    {
        BandInventoryController.Initialize();
        BandSkillsMenuController.Initialize();
        MenuCharacterController.Initialize();
    }

    public void SetCurrentCharacter(int currentCharacterIndex)
    {
        // The index changes before Initialize so that the inventory and the equipped-item keys use
        // the new character.
        MenuCharacterController.SetCurrentCharacter(currentCharacterIndex, true);
        BandSkillsMenuController.Reset();
        Initialize();
    }

    public PlayerCharacter GetCurrentCharacterPreview()
    {
        return MenuCharacterController.MenuCharacterPreviews.PlayerCharacters[MenuCharacterController.CurrentCharacterIndex];
    }

    public void SetNotificationActive(bool active)
    {
        Notication.SetActive(active);
    }

    public string GetCurrentCharacterName()
    {
        return PlayerCharacter.CharacterNames[MenuCharacterController.CurrentCharacterIndex];
    }
}
