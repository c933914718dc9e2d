/// <summary>
/// The boss chain's skill: heals the smoker boss's HitPoint by Value.
/// </summary>
public class ZombieBossChainHealSkill : EnemySkill
{
    public HitPoint ZombieBossSmokerHitPoint;

    protected override void DelayedEffect()
    {
        // A chain that died during the wind-up heals nothing.
        if (this.BattleCharacter.HitPoint.IsDead)
        {
            return;
        }

        base.DelayedEffect();
        this.ZombieBossSmokerHitPoint.Heal(this.Value);
    }
}
