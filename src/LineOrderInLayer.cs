/*
 * Sets the line renderer's sorting order once at Start, so later edits to OrderInLayer have no
 * effect.
 */
using UnityEngine;

public class LineOrderInLayer : MonoBehaviour 
{
	#region Fields

	public LineRenderer LineRenderer;
	public int OrderInLayer;

	#endregion

	#region MonoBehaviour Methods

	private void Start () 
	{
		LineRenderer.sortingOrder = OrderInLayer;
	}

	#endregion

}
