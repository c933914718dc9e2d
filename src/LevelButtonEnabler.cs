/*
 * At Start, sets the button's interactable state from whether the saved current level has reached
 * Level, with Active choosing the polarity.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelButtonEnabler : MonoBehaviour
{
  #region Attributes

  public Button Button;
  public bool Active;
  public int Level;

  #endregion

  #region MonoBehaviour Methods

  private void Start () 
  {
    // Example: with current level 3 and Level 5, interactable becomes !Active.
    if (PlayerPrefsConstants.GetCurrentLevel() >= Level)
    {
      Button.interactable = Active;
    }
    else
    {
      Button.interactable = !Active;
    }
  }

  #endregion


}
