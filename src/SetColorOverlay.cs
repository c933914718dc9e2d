/*
 * Component whose only method is an empty per-frame Update.
 */
using UnityEngine;

public class SetColorOverlay : MonoBehaviour 
{	
	void Update () 
	{
	}
}
