/// <summary>
/// Melee default action that counts attack effects and, once the count reaches MaxAttackCount,
/// kills any existing boss chain, clears debuffs, activates smoke form and restarts the count.
/// </summary>
public class BossSmokerDefaultAction : MeleeDefaultAction
{
    public SmokeForm SmokeForm;

    public SmokerThrowChainEnemySkill SmokerThrowChainEnemySkill;

    public int MaxAttackCount;
    private int attackCount;

    protected override void Update()
    {
        base.Update();

        // Checked every frame; with MaxAttackCount at zero or below, this branch runs every frame
        // because the count starts at zero.
        if (attackCount >= MaxAttackCount)
        {
            if (SmokerThrowChainEnemySkill.BossChainInstance != null)
            {
                SmokerThrowChainEnemySkill.BossChainInstance.GetComponent<HitPoint>().SetDie();
            }

            BattleCharacter.ExternalEffectsController.RemoveAllDebuffs();

            SmokeForm.Activate();

            attackCount = 0;
        }
    }

    protected override void ActionEffect()
    {
        base.ActionEffect();

        attackCount++;
    }
}
