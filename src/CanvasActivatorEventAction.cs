/*
 * On event end, sets each listed Canvas enabled or disabled according to its paired Active flag.
 * CanvasActive is the serializable pair that holds these values.
 */
using UnityEngine;

public class CanvasActivatorEventAction : EventAction 
{
    public CanvasActive[] CanvasActives;

	public override void EventEndingAction()
	{
        for (int i = 0; i < CanvasActives.Length; i ++)
        {
            CanvasActives[i].Canvas.enabled = CanvasActives[i].Active;
        }
	}
}

[System.Serializable]
public class CanvasActive
{
    public Canvas Canvas;
    public bool Active;
}
