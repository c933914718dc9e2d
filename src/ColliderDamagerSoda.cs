/*
 * On trigger entry, damages any collider on the chosen layers through its HitPoint, with no height
 * check.
 */
using UnityEngine;

public class ColliderDamagerSoda : MonoBehaviour 
{
  #region Fields

  public LayerMask LayerMask;
  public GameObject TransformReference;
  public float Damage;

  #endregion
  
  #region MonoBehaviour Methods

	void OnTriggerEnter2D(Collider2D other) 
  {
    if ((LayerMask & (1 << other.gameObject.layer)) != 0)
    {
      // The collider must carry a HitPoint component.
      other.GetComponent<HitPoint>().Damage(Damage);
    }
  }
	
	#endregion

}
