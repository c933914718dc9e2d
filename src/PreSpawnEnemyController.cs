/// <summary>
/// The empty Initialize starts no spawning; the listed enemies already exist, DJ points are awarded
/// per reported death, and the event ends once Spawns.Length deaths are reported.
/// </summary>
public class PreSpawnEnemyController : EnemySpawnController
{
    public override void Initialize()
    {

    }

    public override void SetSpawnDied(Enemy enemy)
    {
        BattleArchitect.DjSkillController.AddEnemyKillPoint(enemy.EnemyHitPoint.DjSkillIncrement);
        DeathCount++;

        if (DeathCount == Spawns.Length)
        {
            InGameEvent.EndEvent();
        }
    }
}
