/// <summary>
/// Endless spawner: SpawnEndEvent restarts the Spawns loop, and SpawnCount, raised per spawn and
/// lowered per reported death, stops spawning at Limit when HasLimit is set.
/// </summary>
public class InfiniteEnemySpawnController : EnemySpawnController
{
    public int SpawnCount;
    public int Limit = 15;
    public bool HasLimit = true;

    public override void SetSpawnDied(Enemy enemy)
    {
        BattleArchitect.DjSkillController.AddEnemyKillPoint(enemy.EnemyHitPoint.DjSkillIncrement);
        SpawnCount--;
    }

    public override void SetSpawnDied()
    {
    }

    public override void SpawnEndEvent()
    {
        base.SpawnEndEvent();
        SpawnCaller();
    }

    protected override void Spawn(int spawnCount)
    {
        if (HasLimit)
        {
            if (SpawnCount == Limit)
            {
                // The coroutine still advances, so this entry is skipped for this pass.
                return;
            }
        }

        base.Spawn(spawnCount);
        SpawnCount++;
    }
}
