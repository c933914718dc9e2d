/// <summary>
/// On death, also calls KillChain on the linked smoker chain skill.
/// </summary>
public class BossSmokerSoloHitPoint : EnemyHitPoint
{
    public SmokerThrowChainEnemySkill SmokerThrowChainEnemySkill;

    public override void SetDie()
    {
        base.SetDie();
        SmokerThrowChainEnemySkill.KillChain();
    }
}
