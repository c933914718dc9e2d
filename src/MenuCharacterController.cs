/*
 * Shows the preview of the selected character and passes its PlayerCharacter to every details
 * panel. It also has level-editing methods that rewrite the "Current Stars" pref and reload the
 * active scene. The preview path runs SetCurrentCharacter, then SetCharacterPreviews, then
 * InitializeMenuCharacterDetails.
 */
using UnityEngine;

public class MenuCharacterController : Controller {

    public MenuCharacterPreviews            MenuCharacterPreviews;          //  Menu Character Preview
    public ShopController                   ShopController;                 //  Shop Controller
    public BandMenuController               BandMenuController;             //  Character Menu
    public MenuCharacterDetailsPanel[]      MenuCharacterDetailsPanels;     //  Panels with Menu Character Details
    public int                              CurrentCharacterIndex;
    public int                              CurrentAvailableCharacter = 4;
    
    public override void Initialize() {

        // Previews are optional; without them Initialize does nothing.
        if (MenuCharacterPreviews != null) {
            SetCharacterPreviews();
        }
    }

    /// <summary>
    /// Only the index is cleared; the preview and panels keep showing the old character until they
    /// are refreshed.
    /// </summary>
    public void Reset() {
        CurrentCharacterIndex = 0;
    }

    private void SetCharacterPreviews() {
        MenuCharacterPreviews.gameObject.SetActive(true);
        PlayerCharacter playerCharacter = MenuCharacterPreviews.GetCharacterPreviews(CurrentCharacterIndex);
        InitializeMenuCharacterDetails(playerCharacter);
    }

    private void InitializeMenuCharacterDetails(PlayerCharacter playerCharacter) {

        for (int i = 0; i < MenuCharacterDetailsPanels.Length; i++) {
            MenuCharacterDetailsPanels[i].Initialize(playerCharacter);
        }
    }

    public void SetCurrentCharacter(int currentCharacterIndex, bool withPreviews) {
        CurrentCharacterIndex = currentCharacterIndex;

        // With withPreviews false, only the index changes and the panels keep their current
        // content.
        if (withPreviews) {
            SetCharacterPreviews();
        }
    }

    public void DeactivatePreviews() {
        MenuCharacterPreviews.gameObject.SetActive(false);
    }

    public void MaxLevel() {
        PlayerPrefs.SetInt("Current Stars", 189);
        // Reloading the active scene lets the menu start again from the updated prefs.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }
    public void AddFiveLevels() {
        int currentLevel = PlayerPrefsConstants.GetCurrentLevel();
        // Stores the star total for four levels above the current one: at level 3 this is 7 ×
        // StarPerLevel.
        PlayerPrefs.SetInt("Current Stars", (currentLevel*BandStatsController.StarPerLevel) + (4* BandStatsController.StarPerLevel));
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }
    public void LevelUp(int value) {
        int currentLevel = PlayerPrefsConstants.GetCurrentLevel();
        // Example: at level 5 with value 2 the total becomes 7 × StarPerLevel; a negative value
        // lowers it.
        PlayerPrefs.SetInt("Current Stars", (currentLevel + value) * BandStatsController.StarPerLevel);
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }
}
