/*
 * At Start, stores the string value under Tag in PlayerPrefs.
 */
using UnityEngine;

public class StringPlayerPrefsSetter : PlayerPrefsSetter<string>
{
	#region MonoBehaviour Methods

	protected override void Start () 
	{
    base.Start();
		PlayerPrefs.SetString(Tag, value);
	}

	#endregion

}
