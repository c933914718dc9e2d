/*
 * Activates the second monitor when one exists, then loads the "Sunday Raffle" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DisplayScript : MonoBehaviour  
{
	private void Start () 
	{		
		if (Display.displays.Length > 1) 
		{
			ActivateDisplay(1);
		}		

		SceneManager.LoadScene("Sunday Raffle");
	}

	private void ActivateDisplay (int index)
	{
		Display display = Display.displays[index];

		if(Screen.fullScreen == true)
		{
			display.Activate(display.systemWidth, display.systemHeight, 60);
		}
		else
		{
			// In windowed mode the second display opens at a fixed 1920x1080 and 60 Hz.
			display.Activate(1920, 1080, 60);
		}
		
	}
}
