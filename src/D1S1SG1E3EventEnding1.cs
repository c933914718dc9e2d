/*
 * Resumes the tutorial bouncer: activates the listed objects, hides the skill button tutorial
 * image, gives the bouncer's movement and animator the configured speed, and returns the camera to
 * its default position.
 */
using UnityEngine;
using UnityEngine.UI;

public class D1S1SG1E3EventEnding1 : EventAction
{
    public Movement TutorialBouncerMovementComponent;
    public Animator TutorialBouncerAnimator;
    public float Speed;
    public CameraController CameraController;
    public GameObject[] GameObjectsToActivate;

    public Image SkillButtonTutorialImage;

    public override void EventEndingAction()
    {
        ActiveGameObjects();
        this.SkillButtonTutorialImage.gameObject.SetActive(false);
        // Speed and CurrentSpeed both get the value, and the animator's Speed parameter gets it
        // too, keeping all three in step.
        this.TutorialBouncerMovementComponent.Speed = this.Speed;
        this.TutorialBouncerMovementComponent.CurrentSpeed = this.Speed;
        this.TutorialBouncerAnimator.SetFloat("Speed", this.Speed);
        this.CameraController.ReturnCameraToDefaultPositionCaller();
    }

    private void ActiveGameObjects()
    {
        for (int i = 0; i < GameObjectsToActivate.Length; i++)
        {
            GameObjectsToActivate[i].SetActive(true);
        }
    }
}
