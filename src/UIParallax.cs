/*
 * Scrolls the raw image's texture by shifting its UV rect every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIParallax : MonoBehaviour 
{
	#region Fields

	public float XSpeed;
	public float YSpeed;
	public RawImage RawImage;

	#endregion

	#region MonoBehaviour Methods

	void LateUpdate () 
	{
		Rect uvRect = RawImage.uvRect;
		// The shift is per frame: XSpeed 0.01 at 60 fps moves 0.6 UV units a second.
		uvRect.x += XSpeed;
		uvRect.y += YSpeed;

		RawImage.uvRect = uvRect;
	}

	#endregion

}
