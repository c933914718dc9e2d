/*
 * Spawns Prefab at the world origin on the first run, then saves the flag under Tag so that later
 * Starts skip it.
 */
using UnityEngine;
public class TagInstantiator : MonoBehaviour 
{
	#region Attributes

	public string Tag;
	public GameObject Prefab;

	#endregion

	#region MonoBehaviour Methods

	void Start () 
	{
		if(PlayerPrefs.GetInt(Tag, 0) == 0)
		{
			Instantiate(Prefab, Vector2.zero, Quaternion.identity);
			PlayerPrefs.SetInt(Tag, 1);
		}
	}

	#endregion

}
