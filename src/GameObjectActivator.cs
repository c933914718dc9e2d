/*
 * Switches every object in GameObjects on, or off, in one call, in array order.
 */
using UnityEngine;
public class GameObjectActivator : MonoBehaviour 
{
  #region Attributes

  public GameObject[] GameObjects;

  #endregion

  #region Methods

  public void Activate()
	{
    for(int i = 0; i < GameObjects.Length; i++)
    {
      GameObjects[i].SetActive(true);
    }
  }

  public void Deactivate()
	{
    for(int i = 0; i < GameObjects.Length; i++)
    {
      GameObjects[i].SetActive(false);
    }
  }

  #endregion

}
