/*
 * Melee default action that clears the character's debuffs and activates smoke form on the first
 * frame the flag is set, then clears the flag.
 */
using UnityEngine;
using System.Collections;

public class BossSmokerComboDefaultAction : MeleeDefaultAction
{
    private const float SmokeFormTimerCooldown = 10f; // 10seconds

    public SmokeForm2 SmokeForm;
    public bool WillSmokeForm = true;

    protected override void Update()
    {
        base.Update();

        if (WillSmokeForm)
        {
            BattleCharacter.ExternalEffectsController.RemoveAllDebuffs();

            SmokeForm.Activate();

            WillSmokeForm = false;
        }
    }

    /// <summary>
    /// Sets the flag again ten seconds after the call; each call starts its own independent timer.
    /// </summary>
    public void SmokeFormTimerCaller()
    {
        StartCoroutine(SmokeFormTimer());
    }

    private IEnumerator SmokeFormTimer()
    {
        yield return new WaitForSeconds(SmokeFormTimerCooldown);

        WillSmokeForm = true;
    }
}
