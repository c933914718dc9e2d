/*
 * Runs a fixed wave alongside an endless spawner. When every enemy of the fixed wave has died, it
 * stops the endless spawner, places an optional plasma field, and after 3 seconds kills every
 * Enemy-tagged object, ending the event 3 seconds later.
 */
using System.Collections;
using UnityEngine;

public class InfiniteEndEventTriggerEnemySpawnController : EnemySpawnController
{
    const float delay = 3;

    public GameObject PlasmaField;
    public InfiniteEnemySpawnController InifiniteEnemySpawnController;

    public override void Initialize()
    {
        base.Initialize();
        InifiniteEnemySpawnController.Initialize();
    }

    public override void SetSpawnDied(Enemy enemy)
    {
        // Enemies spawned by the endless controller report to it, not here.
        DeathCount++;

        // Equality fires this once, on the last wave death.
        if (DeathCount == Spawns.Length)
        {
            InstantiatePlasmaField();
            StartCoroutine(EndEventDelayCoroutine());
            InifiniteEnemySpawnController.StopSpawn();
        }

        // Unlike the base overload, no kill count or gauntlet score is recorded.
        BattleArchitect.DjSkillController.AddEnemyKillPoint(enemy.EnemyHitPoint.DjSkillIncrement);
        EnemyHashSet.Remove(enemy);
    }

    public override void SetSpawnDied()
    {
        DeathCount++;

        if (DeathCount == Spawns.Length)
        {
            InstantiatePlasmaField();
            StartCoroutine(EndEventDelayCoroutine());
            InifiniteEnemySpawnController.StopSpawn();
        }
    }

    void InstantiatePlasmaField()
    {
        if (PlasmaField != null)
        {
            Instantiate(PlasmaField, Vector2.zero, Quaternion.identity);
        }
    }

    IEnumerator EndEventDelayCoroutine()
    {
        yield return new WaitForSeconds(delay);
        DestroyAllEnemies();
        yield return new WaitForSeconds(delay);
        InGameEvent.EndEvent();
    }

    public override void SpawnEndEvent()
    {
        base.SpawnEndEvent();
    }

    public void DestroyAllEnemies()
    {
        var enemies = GameObject.FindGameObjectsWithTag("Enemy");

        for (int i = 0; i < enemies.Length; i++)
        {
            var enemyHitPoint = enemies[i].GetComponent<HitPoint>();
            // Each tagged object must carry a HitPoint; its own CurrentLife goes through the
            // virtual Damage(float).
            enemyHitPoint.Damage(enemyHitPoint.CurrentLife);
        }
    }
}
