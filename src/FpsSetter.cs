/*
 * Applies Fps as the target frame rate once, at Start.
 */
using UnityEngine;
public class FpsSetter : MonoBehaviour 
{
	#region Fields

	public int Fps;

	#endregion

	#region MonoBehaviour Methods

	void Start () 
	{
		Application.targetFrameRate = Fps;
	}

	#endregion
	
}
