/*
 * At Start, makes the button interactable when the saved flag under Tag is 1 and Active is true,
 * or when the flag is not 1 and Active is false.
 */
using UnityEngine;
using UnityEngine.UI;
public class TagButtonEnabler : MonoBehaviour
{
	#region Attributes

	public Button Button;
	public bool Active;
  public string Tag;

	#endregion

	#region MonoBehaviour Methods

	private void Start () 
	{
		if(PlayerPrefs.GetInt(Tag, 0) == 1)
		{
			Button.interactable = Active;
		}
		else
		{
			Button.interactable = !Active;
		}
	}

	#endregion
  	
}
