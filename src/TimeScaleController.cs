/*
 * Writes TimeScale to Time.timeScale every frame, so other writes last only until its next Update.
 */
using UnityEngine;

public class TimeScaleController : MonoBehaviour 
{
	#region Attributes

	public float TimeScale = 1.0f;

	#endregion

	#region MonoBehaviour Methods

	void Update () 
	{
		Time.timeScale = TimeScale;
	}

	#endregion
  	
}
