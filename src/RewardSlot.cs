using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no state or behaviour yet.
/// </summary>
public class RewardSlot : MonoBehaviour {

	#region constructors

	#endregion

	#region class methods

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	#endregion
}
