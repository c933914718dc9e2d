/*
 * When Initialize is called, finds the MenuArchitect on the object named "Game Manager" and gives
 * that one instance to every listed InGameEvent.
 */
using UnityEngine;
public class MenuArchitectGetter : MonoBehaviour 
{
  #region Attributes

  public InGameEvent[] InGameEvents;

  #endregion

  #region Methods

  public void Initialize() 
  {
    // GameObject.Find only sees active objects.
    MenuArchitect architect = GameObject.Find("Game Manager").GetComponent<MenuArchitect>();
    for (int i = 0; i < InGameEvents.Length; i++)
    {
      InGameEvents[i].Architect = architect;
    }
  }

  #endregion

}
