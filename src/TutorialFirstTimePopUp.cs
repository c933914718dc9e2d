/*
 * On the first run only, shows the tutorial panel, hides its button and pauses the game by setting
 * Time.timeScale to 0.
 */
using UnityEngine;

public class TutorialFirstTimePopUp : MonoBehaviour 
{
  #region Attributes

  private const string Tag = "First Time Pop Up";

  #endregion

  #region Fields

  public GameObject TutorialPanel;
  public GameObject TutorialButton;

  #endregion

  #region MonoBehaviour Methods

  private void Start()
  {
    if (PlayerPrefs.GetInt(Tag, 0) == 0)
    {
      // The flag is saved before the panel is shown, so the panel never appears again; this script
      // never restores Time.timeScale.
      PlayerPrefs.SetInt(Tag, 1);
      TutorialPanel.SetActive(true);
      TutorialButton.SetActive(false);
      Time.timeScale = 0f;
    }
  }

  #endregion

}
