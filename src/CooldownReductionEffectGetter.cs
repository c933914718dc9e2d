/// <summary>
/// Cuts each equipped active skill's cooldown by each added fraction.
/// </summary>
public class CooldownReductionEffectGetter : ItemEffectGetter
{
    protected override void Effect(float value)
    {
        base.Effect(value);

        var activeSkills = PlayerCharacter.EquippedSkillsController.EquippedActiveSkills;

        for (int i = 0; i < activeSkills.Count; i++)
        {
            // A cooldown of 10 at 0.2 drops to 8, and a second 0.2 gives 6.4.
            var decrement = (activeSkills[i].Cooldown * value);
            activeSkills[i].Cooldown -= decrement;
        }
    }
}
