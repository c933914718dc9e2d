/*
 * On start, sets the main camera's field of view to DefaultAspectRatio divided by the screen's
 * width-to-height ratio. For example, 100 on a 1920x1080 screen gives about 56.25.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFieldOfViewFixer : MonoBehaviour
{
    public float DefaultAspectRatio;

    private void Start()
    {
        FixCameraFOV();
    }

    private void FixCameraFOV()
    {
        var CameraMain = Camera.main;
        CameraMain.fieldOfView = DefaultAspectRatio / ((float)CameraMain.pixelWidth / (float)CameraMain.pixelHeight);
    }
}
