/*
 * Pans the camera to the x position of the referenced GameObject when the ending runs.
 */
using UnityEngine;

public class S1SG1E3EventEnding1 : EventAction
{
    public GameObject SteveAoki;
    public CameraController CameraController;

    public override void EventEndingAction()
    {
        CameraController.MoveCameraCaller(this.SteveAoki.transform.position.x);
    }
}
