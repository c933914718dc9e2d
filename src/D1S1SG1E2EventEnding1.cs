/*
 * Puts the first active skill into the player's first equipped slot, then pans the camera to the
 * tutorial bouncer's x position.
 */
using UnityEngine;
using UnityEngine.UI;

public class D1S1SG1E2EventEnding1 : EventAction
{
    public GameObject TutorialBouncer;
    public CameraController CameraController;
    public EquippedSkillsController PlayerSkillController;

    public override void EventEndingAction()
    {
        this.PlayerSkillController.EquippedActiveSkills[0] = this.PlayerSkillController.ActiveSkills[0];
        this.CameraController.MoveCameraCaller(TutorialBouncer.transform.position.x);
    }
}
