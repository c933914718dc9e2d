/// <summary>
/// Death only grunts and disables targeting; the spawn controller gets no report and no score.
/// </summary>
public class InfiniteEnemyHitPoint : EnemyHitPoint
{
    public override void SetDie()
    {
        PlayDeathGrunt();
        DisableTargeting();
    }

    public override void DjSkillSetDie()
    {
        if (IsDead)
        {
            return;
        }

        PlayDeathGrunt();
        DisableTargeting();
    }
}
