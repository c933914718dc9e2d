/*
 * At Start, stores the integer value under Tag in PlayerPrefs.
 */
using UnityEngine;

public class IntPlayerPrefsSetter : PlayerPrefsSetter<int>
{
	#region MonoBehaviour Methods

	protected override void Start () 
	{
    base.Start();
    PlayerPrefs.SetInt(Tag, value);
	}

	#endregion

}
