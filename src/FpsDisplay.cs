/*
 * Smooths frame time in Update and draws it in the top-left corner as milliseconds and frames per
 * second.
 */
using UnityEngine;

public class FpsDisplay : MonoBehaviour 
{
	#region Attributes
	
	float deltaTime = 0.0f;
	
	#endregion

	#region Fields

	public int FontSize;
    public Color FontColor = Color.blue;
	
	#endregion

	#region Methods

	void Update()
	{
		// An exponential average that moves a tenth of the way toward each new frame time:
		// starting from 0, a 0.02 s frame gives 0.002.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
	
	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;
 
		GUIStyle style = new GUIStyle();
 
		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = FontSize;
        style.normal.textColor = FontColor;
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}

	#endregion

}
