/*
 * Spawns enemies at the left or right edge at a random height, counts spawns and kills per enemy
 * name, and tracks live enemies in a set. Initialize builds the set, starts the base spawn
 * coroutine, fills the per-name counts from the prefabs, and ends the event at once if there are
 * no spawns. Each spawned enemy's EnemyHitPoint is pointed back here, so its death returns through
 * SetSpawnDied(Enemy), which counts it, awards DJ kill points and gauntlet score, and removes it
 * from the set.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawnController : SpawnController
{
    /// <summary>
    /// Spawn x is ±53 unless OneSideX scales it.
    /// </summary>
    const float maxXPos = 53;
    public Dictionary<string, int> SpawnCountByName;
    public Dictionary<string, int> KillCountByName;
    public bool OverrideSpawnY;
    public float OverrideMaxY = 7;
    public float OverrideMinY = -20;
    /// <summary>
    /// Nonzero pins spawns to one side: -1 gives x = -53, 1 gives 53.
    /// </summary>
    public int OneSideX;
    public bool OverrideDelayForInstantiated;

    public HashSet<Enemy> EnemyHashSet;

    public override void Initialize()
    {
        // Created before base.Initialize starts spawning, because Spawn adds every enemy to it.
        EnemyHashSet = new HashSet<Enemy>();

        base.Initialize();
        InitializeStageDataByEnemy();
        CheckNoPrefab();
    }

    void CheckNoPrefab()
    {
        // With no entries no enemy can die, so the event would never end through SetSpawnDied.
        if (Spawns.Length == 0)
        {
            InGameEvent.EndEvent();
        }
    }

    void InitializeStageDataByEnemy()
    { 
        SpawnCountByName = new Dictionary<string, int>();
        KillCountByName = new Dictionary<string, int>();
        for (int i = 0; i < Spawns.Length; i++)
        {
            CheckIfSpawnContains(i);
        }
    }

    void CheckIfSpawnContains(int index)
    {
        // Every prefab needs an Enemy component. Prefabs named A, A and B give spawn counts A 2
        // and B 1, with kill counts of 0.
        string currentSpawnName = Spawns[index].Prefab.GetComponent<Enemy>().EnemyName;

        if (SpawnCountByName.ContainsKey(currentSpawnName))
        {
            ReplaceSpawn(currentSpawnName);
        }
        else
        {
            AddSpawnCount(currentSpawnName);
        }
    }

    void ReplaceSpawn(string currentSpawnName)
    {
        int value;
        SpawnCountByName.TryGetValue(currentSpawnName, out value);
        SpawnCountByName[currentSpawnName] = value + 1;
    }

    void AddSpawnCount(string currentSpawnName)
    {
        SpawnCountByName.Add(currentSpawnName, 1);
        KillCountByName.Add(currentSpawnName, 0);
    }

    protected override Vector2 GetSpawnPosition()
    {
        Vector2 returnPosition = Vector2.zero;
        GetXSpawnPosition(ref returnPosition);
        GetYSpawnPosition(ref returnPosition);

        return returnPosition;
    }

    void GetXSpawnPosition(ref Vector2 returnPosition)
    {
        if (OneSideX != 0)
        {
            returnPosition.x = maxXPos * OneSideX;
            return;
        }

        // The int overload excludes the max, so 0 or 1, each half the time.
        int rand = Random.Range(0, 2);
        returnPosition.x = rand == 0 ? -maxXPos : maxXPos;
    }

    void GetYSpawnPosition(ref Vector2 returnPosition)
    {
        if (OverrideSpawnY)
        {
            returnPosition.y = Random.Range(OverrideMinY, OverrideMaxY);
            return;
        }

        // Same range as the override defaults.
        returnPosition.y = Random.Range(-20f, 7f);
    }

    public virtual void SetSpawnDied(Enemy enemy)
    {
        // Counts the death and may end the event; the scoring below still runs afterwards.
        SetSpawnDied();
        BattleArchitect.DjSkillController.AddEnemyKillPoint(enemy.EnemyHitPoint.DjSkillIncrement);
        SetCurrentKillCountByName(enemy.EnemyName);
        ((BattleArchitect)Architect.Instance).Gauntlet.IncreaseScore(enemy.DjGauntletPoint);
        EnemyHashSet.Remove(enemy);
    }

    protected void SetStageDataValueLabel()
    {
        foreach (KeyValuePair<string, int> pair in SpawnCountByName)
        {
            string key = pair.Key;
            int spawnCount = pair.Value;
            int killCount;
            KillCountByName.TryGetValue(key, out killCount);
        }
    }

    void SetCurrentKillCountByName(string enemyName)
    {
        int currentKillCount;
        // TryGetValue leaves 0 for a name not seen at startup, and the indexer then adds it with
        // 1.
        KillCountByName.TryGetValue(enemyName, out currentKillCount);
        currentKillCount++;
        KillCountByName[enemyName] = currentKillCount;
        SetStageDataValueLabel();
    }

    protected override void Spawn(int spawnCount)
    {
        Enemy enemy;
        if (!Spawns[spawnCount].Instantiated)
        {
            var enemyGameObject = GetSpawnGameObject(spawnCount);
            // Links the hit point back here so its death is reported.
            enemyGameObject.GetComponent<EnemyHitPoint>().SpawnController = this;

            enemy = enemyGameObject.GetComponent<Enemy>();
            enemy.BattleArchitect = BattleArchitect;
        }
        else
        {
            // Instantiated entries are used as they are, without Instantiate.
            enemy = (Spawns[spawnCount].Prefab).GetComponent<Enemy>();
        }

        enemy.Initialize();
        EnemyHashSet.Add(enemy);
    }

    protected override float GetSpawnDelay(int spawnCount)
    {
        // Already placed enemies appear with no wait unless OverrideDelayForInstantiated is set.
        if (Spawns[spawnCount].Instantiated)
        {
            if (OverrideDelayForInstantiated)
            {
                return base.GetSpawnDelay(spawnCount);
            }
            else
            {
                return 0;
            }
        }
        else
        {
            return base.GetSpawnDelay(spawnCount);
        }
    }
}
