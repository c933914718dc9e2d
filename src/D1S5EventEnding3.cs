/*
 * Turns the boss into a fightable enemy: retags its animator's parent as Enemy, enables its target
 * setter and collider, swaps its animator controller, hides the DJ controller object and starts
 * the skill timer.
 */
using UnityEngine;

public class D1S5EventEnding3 : EventAction
{
    public TargetSetter TargetSetterComponent;
    public Collider2D ColliderComponent;
    public Animator BossAnimator;
    public RuntimeAnimatorController RuntimeAnimatorController;
    public GameObject DjController;
    public GuettaSkill1 GuettaSkill1;

    public override void EventEndingAction()
    {
        this.BossAnimator.transform.parent.tag = "Enemy";
        this.TargetSetterComponent.enabled = true;
        this.ColliderComponent.enabled = true;
        this.BossAnimator.runtimeAnimatorController = this.RuntimeAnimatorController;
        DjController.gameObject.SetActive(false);

        this.GuettaSkill1.TimerCaller();
    }
}
