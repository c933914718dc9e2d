/*
 * Crops the attached camera's viewport once at start so the drawn area keeps a 3:1 width-to-height
 * ratio, centred with bars on the spare sides.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AspectRatioFixer : MonoBehaviour
{
	void Start () 
	{
		float screenWigth = 3.0f;
		// The screen ratio divided by 3: 1920x1080 gives 1.78 / 3 ≈ 0.59, so below 1 the view is
		// too narrow and is letterboxed.
		float currentScreenRatioCorrection = (float) Screen.width / (float) Screen.height / screenWigth;
		Camera mainCamera = GetComponent<Camera>();

		if(currentScreenRatioCorrection < 1)
		{
			Rect rectCamera = mainCamera.rect;

			rectCamera.width = 1;
			rectCamera.height = currentScreenRatioCorrection;
			rectCamera.x = 0;
			// Centres the band vertically: height 0.59 leaves y ≈ 0.205.
			rectCamera.y = (1 - currentScreenRatioCorrection) / 2;

			mainCamera.rect = rectCamera;
		}
		else
		{			
			// Wider than 3:1, for example 3840x1000 gives 1.28, so width ≈ 0.78 and x ≈ 0.11.
			float currentScreenWigthCorrection = 1 / currentScreenRatioCorrection;

			Rect rectCamera = mainCamera.rect;

			rectCamera.width = currentScreenWigthCorrection;
			rectCamera.height = 1;
			rectCamera.x = (1 - currentScreenWigthCorrection) / 2;
			rectCamera.y = 0;

			mainCamera.rect = rectCamera;
		}		
	}
	
}
