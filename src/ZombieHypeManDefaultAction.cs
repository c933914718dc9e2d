/*
 * Support enemy that heals every GameObject tagged Enemy by ActionValue, and also heals itself
 * when SelfHeal is set. It skips the base action flow. PerformAction marks it busy and starts a
 * coroutine that waits out the scaled animation minus the effect offset, clears the busy flag,
 * then heals. CanPerform also waits until a ZombieHypeManMovement has reached its first position.
 */
using UnityEngine;
using System.Collections;

public class ZombieHypeManDefaultAction : DefaultAction
{
    public GameObject HealAnimation;

    private ZombieHypeManMovement zombieHypeManMovement;

    public bool SelfHeal;

    private void Start()
    {
        // This is null when Movement is of another type, and the first-position check in
        // CanPerform then passes.
        zombieHypeManMovement = Movement as ZombieHypeManMovement;
    }
    //checks for cooldown, if character is performing an action and if the character is moving
    public override bool CanPerform()
    {
        if (zombieHypeManMovement != null && !zombieHypeManMovement.GotToFirstPosition)
        {
            return false;
        }

        if (IsOnCooldown || IsPerformingAction || CurrentDefaultActionState == DefaultActionState.Disabled || Movement.CurrentMovementState == Movement.MovementState.Moving)
        {
            return false;
        }

        return true;
    }

    protected override void ActionEffect() //heal all zombies in scene
    {
        base.ActionEffect();

        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Enemy");

        if (zombies == null)
        {
            return;
        }

        foreach (GameObject zombie in zombies)
        {
            // Each tagged object needs a HitPoint component, since GetComponent returns null
            // otherwise.
            zombie.GetComponent<HitPoint>().Heal(ActionValue, HealAnimation);
        }

        if (SelfHeal)
        {
            BattleCharacter.HitPoint.Heal(ActionValue, HealAnimation);
        }
    }
    //for zombies to request an attack animation
    public override void PerformAction()
    {
        SetPerformingAction(true);
        CallPerformActionCoroutine();
    }

    protected override IEnumerator PerformActionCoroutine()
    {
        // For example, a 2 s clip with multiplier 0.5 and offset 0.4 waits 1.0 - 0.2 = 0.8 s.
        yield return new WaitForSeconds(ActionAnimationClip.length * AttackAnimationSpeedMultiplier - ActionEffectOffset * AttackAnimationSpeedMultiplier);
        SetPerformingAction(false);
        ActionEffect();
    }
}
