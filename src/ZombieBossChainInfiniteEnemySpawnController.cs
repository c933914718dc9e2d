/*
 * Endless spawner that runs its Spawns list as waves without restarting on its own. Deaths from
 * either report path are counted; when a whole wave is dead the count resets, the boss moves to a
 * random position, and the next wave waits until CanSpawn becomes true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieBossChainInfiniteEnemySpawnController : InfiniteEnemySpawnController
{
    public ZombieBossChainSoloMovement ZombieBossChainSoloMovement;
    public bool CanSpawn;

    public override void SpawnEndEvent()
    {
    }

    IEnumerator DelayedSpawnCaller()
    {
        while (!CanSpawn)
        {
            yield return null;
        }

        SpawnCaller();
    }

    public override void SetSpawnDied()
    {
        base.SetSpawnDied();
        CheckDeath();
    }

    void CheckDeath()
    {
        DeathCount++;

        if (DeathCount == Spawns.Length)
        {
            DeathCount = 0;
            CanSpawn = false;
            ZombieBossChainSoloMovement.CompletedMovementCount = false;
            ZombieBossChainSoloMovement.GoToRandomPosition();
            StartCoroutine(DelayedSpawnCaller());
        }
    }

    public override void SetSpawnDied(Enemy enemy)
    {
        base.SetSpawnDied(enemy);
        CheckDeath();
    }
}
