/*
 * Opens the DJ skill tutorial panel and its parent, fills the kill-point gauge, marks the DJ skill
 * full and resets its animator object's scale.
 */
using UnityEngine;

public class D1S5EventEnding1 : EventAction
{
    public GameObject DjSkillTutorialPanel;
    public DJSkillController DjSkillController;
    public override void EventEndingAction()
    {
        this.DjSkillTutorialPanel.SetActive(true);
        this.DjSkillTutorialPanel.transform.parent.gameObject.SetActive(true);
        this.DjSkillController.EnemyKillPointGuage.fillAmount = 1f;
        this.DjSkillController.SetFull();
        this.DjSkillController.Animator.gameObject.transform.localScale = Vector2.one;
    }
}
