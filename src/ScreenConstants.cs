using UnityEngine;

public static class ScreenConstants
{
    /// <summary>
    /// True when the world position is inside the main camera's view, edges included.
    /// </summary>
    public static bool WithinScreen(Vector2 worldPosition)
    {
        Vector3 viewportPoint = Camera.main.WorldToViewportPoint(worldPosition);
        return viewportPoint.x >= 0 && viewportPoint.x <= 1 && viewportPoint.y >= 0 && viewportPoint.y <= 1;
    }
}
