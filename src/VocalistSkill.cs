using System.Collections;
using UnityEngine;

/// <summary>
/// The Base of all Vocalist Skill
/// </summary>
public class VocalistSkill : PlayerSkill
{
    /// <summary>
    /// EncoreChance is on a 0 to 100 scale and is compared against a random roll.
    /// </summary>
    public float EncoreChance;

    private float savedCooldown;
    private bool isRestoringCooldown;

    protected virtual bool IsEncore()
    {
        // The int overload gives 0 to 99, so a chance of 100 always triggers and 0 never does.
        float randomNumber = Random.Range(0, 100);

        if (randomNumber < EncoreChance)
        {
            return true;
        }

        return false;
    }

    public override void Activate()
    {
        // The cooldown is saved first because an encore zeroes it for this activation. While a
        // restore is pending it may still read the encore's zero, so the saved value is kept.
        if (!isRestoringCooldown)
        {
            savedCooldown = Cooldown;
        }
        float tempCooldown = savedCooldown;
        if (IsEncore())
        {
            SkillButton.EncoreGlow.SetActive(true);
            Cooldown = 0;
        }

        base.Activate();

        // The saved cooldown returns a second later, after base.Activate has read the zero.
        StartCoroutine(GoBackToDefaultCooldown(tempCooldown));
    }

    private IEnumerator GoBackToDefaultCooldown(float tempCooldown)
    {
        isRestoringCooldown = true;
        yield return new WaitForSeconds(1f);

        Cooldown = tempCooldown;
        isRestoringCooldown = false;
    }
}
