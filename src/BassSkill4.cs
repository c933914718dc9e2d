/*
 * Runs a timed berserk mode. Activation schedules the berserk weapons to appear after the delay.
 * The delayed effect adds an action-value buff and swaps in the berserk animator. Ending the
 * effect restores the default weapon and animator. On restore, the two animation speed parameters
 * and the current state on layer 0 are carried over, so switching controllers does not reset
 * playback.
 */
using System.Collections;
using UnityEngine;

public class BassSkill4 : PlayerSkill
{
    private const float delay = 0.9f;
    public RuntimeAnimatorController DefaultAnimatorController;
    public RuntimeAnimatorController BerserkAnimatorController;

    public GameObject DefaultWeapon;
    public GameObject[] BerserkWeapons;

    public ActionValueIncreaseExternalEffect ActionValueIncreaseExternalEffect;

    public override void Activate()
    {
        base.Activate();

        StartCoroutine(DelayedActivateBerserkWeaponsCoroutine());
    }

    private IEnumerator DelayedActivateBerserkWeaponsCoroutine()
    {
        yield return new WaitForSeconds(delay);

        SetActiveBerserkWeapons(true);
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        BattleCharacter.ExternalEffectsController.AddBuff(ActionValueIncreaseExternalEffect);

        BattleCharacter.Animator.runtimeAnimatorController = BerserkAnimatorController;
    }

    public override void EndEffect()
    {
        base.EndEffect();

        SetActiveBerserkWeapons(false);

        // The state and both parameters are read before the controller changes, because assigning
        // a new controller resets the animator.
        AnimatorStateInfo animatorStateInfo = BattleCharacter.Animator.GetCurrentAnimatorStateInfo(0);

        float animationSpeed = BattleCharacter.Animator.GetFloat("Speed");
        float movementAnimationSpeed = BattleCharacter.Animator.GetFloat("Movement Animation Speed");

        BattleCharacter.Animator.runtimeAnimatorController = DefaultAnimatorController;

        BattleCharacter.Animator.SetFloat("Speed", animationSpeed);
        BattleCharacter.Animator.SetFloat("Movement Animation Speed", movementAnimationSpeed);

        BattleCharacter.Animator.Play(animatorStateInfo.fullPathHash, 0);
    }

    public void SetActiveBerserkWeapons(bool active)
    {
        for (int i = 0; i < BerserkWeapons.Length; i++)
        {
            BerserkWeapons[i].SetActive(active);
        }

        // The default weapon is always shown opposite to the berserk weapons.
        DefaultWeapon.SetActive(!active);
    }
}
