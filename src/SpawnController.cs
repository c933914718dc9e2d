/*
 * Spawns the Spawns entries in array order from one coroutine, waiting each entry's delay before
 * it, then calls SpawnEndEvent. Subclasses override the delay, spawn and position hooks and report
 * deaths through SetSpawnDied, which ends the InGameEvent when the death count equals the number
 * of entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnController : BattleController
{
    public int DeathCount;
    public Spawn[] Spawns;
    public InGameEvent InGameEvent;
	IEnumerator currentSpawnCoroutine;

    public override void Initialize()
    {
        SpawnCaller();
    }

    public void SpawnCaller()
    {
        // Kept so StopSpawn can stop the running loop.
        currentSpawnCoroutine = SpawnCoroutine();
        StartCoroutine(currentSpawnCoroutine);
    }

	public void StopSpawn()
	{
		if (currentSpawnCoroutine == null)
		{
			return;
		}

		StopCoroutine(currentSpawnCoroutine);
	}

    protected virtual IEnumerator SpawnCoroutine()
    {
        int spawnCount = 0;

        while(spawnCount < Spawns.Length)
        {
            // Delays are relative: entries with 1, 2 and 0 spawn at about 1, 3 and 3 seconds.
            yield return new WaitForSeconds(GetSpawnDelay(spawnCount));

            Spawn(spawnCount);
            spawnCount++;
        }

        SpawnEndEvent();
    }

    protected virtual float GetSpawnDelay(int spawnCount)
    {
        return Spawns[spawnCount].Delay;
    }

    public virtual void SpawnEndEvent()
    {

    }

    protected virtual void Spawn(int spawnCount)
    {
        GetSpawnGameObject(spawnCount);
    }

    protected virtual GameObject GetSpawnGameObject(int spawnCount)
    {
        Vector2 spawnPosition = GetSpawnPosition();

        return Instantiate(Spawns[spawnCount].Prefab, spawnPosition, Quaternion.identity);
    }

    public virtual void SetSpawnDied()
    {
        DeathCount++;

        // Equality ends the event once; later deaths pass it.
        if(DeathCount == Spawns.Length)
        {
            InGameEvent.EndEvent();
        }
    }

    protected virtual Vector2 GetSpawnPosition()
    {
        return Vector2.zero;
    }
}
