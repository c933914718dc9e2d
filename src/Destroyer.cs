/*
 * Removes this object's parent, this object, or each listed object; Unity carries out each removal
 * at the end of the frame.
 */
using UnityEngine;
public class Destroyer : MonoBehaviour 
{
  #region Attributes

  public GameObject[] GameObjectsToDestroy;


  #endregion

  #region Methods

  public void DestroyParent()
  {
    // Needs a parent transform.
    Destroy(transform.parent.gameObject);
  }

  public void Destroy()
  {
    Destroy(gameObject);
  }

  public void DestroyGameObjects()
  {
    for(int i = 0; i < GameObjectsToDestroy.Length; i++)
    {
      Destroy(GameObjectsToDestroy[i]);
    }
  }

  #endregion

}
