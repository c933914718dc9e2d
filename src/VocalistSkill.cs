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
        // The cooldown is saved first because an encore zeroes it for this activation.
        float tempCooldown = Cooldown;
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
        yield return new WaitForSeconds(1f);

        Cooldown = tempCooldown;
    }
}
