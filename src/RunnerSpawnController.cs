/*
 * Spawns runner objects at x 74 on one of three lanes at y -15, 0 or 15, with each entry's lane
 * taken from LaneSpawnIndeces. Delays shrink as the running event's increment count grows, and
 * DebrisSpeed can be pushed further negative.
 */
using UnityEngine;

public class RunnerSpawnController : SpawnController
{
    public const float StartPositionX = 74;
    public const float YLanePositionIncrement = 15f;
    public const float debrisSpeedDecrement = 0.9f;
    public const float spawnDelayPercentageDecrement = 0.02f;
    public const int LaneCount = 3;

    readonly float[] YLanePositions = new float[]
    {
        -YLanePositionIncrement,
        0,
        YLanePositionIncrement
    };

    /// <summary>
    /// Parallel to Spawns; each value must be 0, 1 or 2.
    /// </summary>
    public int[] LaneSpawnIndeces;
    public float DebrisSpeed = -45;

    public override void Initialize()
    {
        // The first spawn waits no time.
        Spawns[0].Delay = 0f;
        base.Initialize();
    }

    Vector2 GetSpawnPosition(int laneIndex)
    {
        return new Vector2(StartPositionX, YLanePositions[laneIndex]);
    }

    protected override void Spawn(int spawnCount)
    {
	    GetSpawnGameObject(spawnCount);
    }

	protected override GameObject GetSpawnGameObject(int spawnCount)
	{
		Vector2 spawnPosition = GetSpawnPosition(LaneSpawnIndeces[spawnCount]);

		var enemyGameObject = Instantiate(Spawns[spawnCount].Prefab, spawnPosition, Quaternion.identity);

		// The prefab needs Lane, RunnerSpawn and Movement components.
		enemyGameObject.GetComponent<Lane>().CurrentLaneIndex = LaneSpawnIndeces[spawnCount];

		enemyGameObject.GetComponent<RunnerSpawn>().RunnerSpawnController = this;
		enemyGameObject.GetComponent<Movement>().SetOrderInLayer();

		return enemyGameObject;
	}


	public void IncrementDebrisSpeed()
    {
        // -45 becomes -45.9 after one call.
        DebrisSpeed -= debrisSpeedDecrement;
    }

    protected override float GetSpawnDelay(int spawnCount)
    {
        var spawnDelay = Spawns[spawnCount].Delay;

        // InGameEvent must be a RunningInGameEvent. Delay 2 at increment count 5: 2 × 0.1 = 0.2,
        // so 1.8 is used; at count 50 it reaches 0.
        var decrementedDelay = spawnDelay * (spawnDelayPercentageDecrement * ((RunningInGameEvent)InGameEvent).CurrentIncrementCount);

        return spawnDelay - decrementedDelay;
    }

}
