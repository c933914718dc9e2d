/*
 * On trigger entry, damages a collider on the chosen layers only when it sits strictly higher than
 * TransformReference.
 */
using UnityEngine;

public class ColliderDamager : MonoBehaviour 
{
	#region Fields

	public LayerMask LayerMask;
	public GameObject TransformReference;
	public float Damage;

	#endregion

	#region MonoBehaviour Methods

	void OnTriggerEnter2D(Collider2D other) 
	{
		// Layer test: a collider on layer 8 passes when bit 256 of the mask is set.
		if ((LayerMask & (1 << other.gameObject.layer)) != 0)
		{
			if(TransformReference.transform.position.y < other.transform.position.y)
			{
				other.GetComponent<HitPoint>().Damage(Damage);
			}
		}
	}
	
	#endregion

}
