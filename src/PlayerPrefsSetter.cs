/*
 * Generic base that holds a PlayerPrefs key and value; subclasses override Start to write the
 * value.
 */
using UnityEngine;

public class PlayerPrefsSetter<TValue> : MonoBehaviour
{
	#region Attributes

	public string Tag;
	public TValue value;

	#endregion

	#region MonoBehaviour Methods

	protected virtual void Start () 
	{
	}

	#endregion

}
