/*
 * Hides the bump object, shakes the camera ShakeCount times with a second argument of 1, and fires
 * the boss animator's Attack trigger.
 */
using UnityEngine;

public class D1S5EventEnding2 : EventAction
{
    public Animator BossAnimator;
    public CameraController CameraController;
    public int ShakeCount;
    public GameObject BumpGameObject;

    public override void EventEndingAction()
    {
        BumpGameObject.SetActive(false);
        CameraController.Shake(this.ShakeCount, 1);
        this.BossAnimator.SetTrigger("Attack");
    }
}
