/*
 * Base for active player skills. Activate subscribes to the stage controller's cutscene delegate,
 * blocks debuffs on the caster and shows the intro and skill animations. The delayed effect allows
 * debuffs again, and EndEffect unsubscribes. So OnBattleSegmentCutScene reaches a skill only
 * between its activation and its end, and subclasses override that hook to cancel their own work.
 */
using UnityEngine;

public class PlayerSkill : Skill
{
    public GameObject IntroAnimation;
    public GameObject[] SkillAnimations;

    public SkillButton SkillButton;

    public Sprite Icon;

    public void SubscribeToOnCutScene()
    {
        // Without an architect, neither the subscribe nor the unsubscribe happens, which keeps the
        // two in step.
        if (BattleCharacter.BattleArchitect != null)
        {
            BattleCharacter.BattleArchitect.StageController.OnCutsceneDelegate += OnBattleSegmentCutScene;
        }
    }

    public void UnSubscribeToOnCutScene()
    {
        if (BattleCharacter.BattleArchitect != null)
        {
            BattleCharacter.BattleArchitect.StageController.OnCutsceneDelegate -= OnBattleSegmentCutScene;
        }
    }

    public virtual void OnBattleSegmentCutScene() { }

    public override void Activate()
    {
        base.Activate();
        SubscribeToOnCutScene();
        BattleCharacter.ExternalEffectsController.CanDebuffed = false;

        ActivateIntro();
        ActiveSkillAnimation();
    }

    private void ActiveSkillAnimation()
    {
        for (int i = 0; i < SkillAnimations.Length; i++)
        {
            SkillAnimations[i].SetActive(true);
        }
    }

    public override void EndEffect()
    {
        base.EndEffect();
        UnSubscribeToOnCutScene();
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();
        BattleCharacter.ExternalEffectsController.CanDebuffed = true;
    }

    private void ActivateIntro()
    {
        if (IntroAnimation == null) return;

        IntroAnimation.SetActive(true);
    }
}
