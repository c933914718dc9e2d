/*
 * At Start, shows or hides this object depending on whether the saved flag under Tag equals 1,
 * with Active setting the polarity.
 */
using UnityEngine;
using UnityEngine.UI;
public class TagActivation : MonoBehaviour 
{
	#region Attributes

	public bool Active;
	public string Tag;

	#endregion

	#region MonoBehaviour Methods

	private void Start()
	{
		if(PlayerPrefs.GetInt(Tag, 0) == 1)
		{
			gameObject.SetActive(Active);
		}
		else
		{
			gameObject.SetActive(!Active);
		}
	}

	#endregion

	#region Methods

	public void ActivateTag()
	{
		// Only saves the flag; visibility changes on the next Start.
		PlayerPrefs.SetInt(Tag, 1);
	}

	#endregion

}
