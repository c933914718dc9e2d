/*
 * Sets the label's color to Active or Inactive from the flag passed to ChangeColor.
 */
using UnityEngine;
using UnityEngine.UI;
public class TextColor : MonoBehaviour
{
  #region Attributes

  public Text Label;
  public Color Inactive;
  public Color Active;

  #endregion

  #region Methods

  public void ChangeColor(bool active)
  {
    if (active)
    {
      Label.color = Active;
    }
    else
    {
      Label.color = Inactive;
    }
  }

  #endregion

}
