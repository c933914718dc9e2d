/*
 * Returns the camera to its default position, then activates the tutorial zombie DJ object.
 */
using UnityEngine;

public class S1SG1E4EventEnding1 : EventAction
{
    public GameObject TutorialZombieDj;
    public CameraController CameraController;

    public override void EventEndingAction()
    {
        this.CameraController.ReturnCameraToDefaultPositionCaller();
        TutorialZombieDj.SetActive(true);
    }
}
