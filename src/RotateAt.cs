/*
 * Orbits this object around Center's position on Axis1 by Angle degrees every frame.
 */
using UnityEngine;

public class RotateAt : MonoBehaviour 
{
	#region Attributes

	public enum AxisType
	{
		Constant,
		ConstantPingPong
	}

	public GameObject Center;
	public Vector3 Axis1;
	public Vector3 Axis2;

	public float Angle;

	#endregion

	#region MonoBehaviour Methods

	void Update () 
	{
		// The step is per frame, not per second: Angle 1 at 60 fps turns 60 degrees a second.
		gameObject.transform.RotateAround(Center.transform.position, Axis1, Angle);
	}

	#endregion

}
