/*
 * Damages everything on the chosen layers inside a box centred on this object, at Start and then
 * every DamageDelay seconds. Only targets above the box's bottom edge are hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxCastDamager : MonoBehaviour 
{
	#region Attributes

	public float DamageDelay;
	public float Damage;
	public Vector2 Size;

	#endregion

	#region Fields

	public LayerMask LayerMask;

	#endregion

	#region MonoBehaviour Methods

    void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position, Size);
    }

	void Start () 
	{
		StartCoroutine(DamageCoroutine());
	}
	
	#endregion
	
	#region Methods

	IEnumerator DamageCoroutine()
	{
		// The wait is built once and reused, so DamageDelay is read only when the coroutine
		// starts, and the first hit lands before any wait.
		WaitForSeconds delay = new WaitForSeconds(DamageDelay);
		while(true)
		{
			DamageArea();
			yield return delay;
		}
	}

	protected virtual void DamageArea()
	{
		RaycastHit2D[] hitArray = Physics2D.BoxCastAll(transform.position, Size, 0f, Vector2.zero, 0f, LayerMask);
		for(int i = 0; i < hitArray.Length; i++)
		{
			// The bottom edge is centre y minus half the height: a box at y 0 with Size.y 2 hits
			// targets above y -1.
			if(hitArray[i].transform.position.y > transform.position.y - (Size.y / 2.0f))
			{
				hitArray[i].collider.GetComponent<HitPoint>().Damage(Damage);
			}
		}
	}

	#endregion

}
