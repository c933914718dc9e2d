/*
 * Drives a battle wave event. Triggering clears player system invulnerability. After eventDelay
 * seconds it runs the base trigger, starts the stage timer and initializes the spawn controller.
 * Ending does nothing while the game is over. Otherwise it ends the base event, advances the
 * gauntlet wave count when the gauntlet is enabled, and destroys the remaining ordinary enemies
 * before stopping spawning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleInGameEvent : InGameEvent 
{
    protected const float eventDelay = 0f;

    public SpawnController SpawnController;

    public override void TriggerEvent()
    {
        (Architect as BattleArchitect).PlayerCharactersController.SetPlayerSystemInvulnerable(false);
        StartCoroutine(TriggerEventCoroutine());
    }

    protected virtual IEnumerator TriggerEventCoroutine()
    {
        yield return new WaitForSeconds(eventDelay);

        base.TriggerEvent();
        (Architect as BattleArchitect).StageController.StartTimer();
        SpawnController.Initialize();
    }

    public override void EndEvent()
    {
        if ((Architect as BattleArchitect).GameOverController.IsGameOver)
        {
            return;
        }

        base.EndEvent();
        CheckIfGauntlet();
        DestroyAllEnemies();
    }

    private void CheckIfGauntlet()
    {
        Gauntlet gauntlet = (global::Architect.Instance as BattleArchitect).Gauntlet;

        if (gauntlet.IsEnabled)
        {
            gauntlet.IncrementWaveCount();
        }
    }

    private void DestroyAllEnemies()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        for (int i = 0; i < enemies.Length; i ++)
        {
            // Tutorial and boss enemies are checked first, so they are kept without needing a
            // TargetGetter. Any other Enemy-tagged object must carry a TargetGetter.
            // Non-targetable ones are also kept.
            if (enemies[i].GetComponent<TutorialEnemyHitPoint>() != null || enemies[i].GetComponent<BossEnemyHitPoint>() != null || !enemies[i].GetComponent<TargetGetter>().IsTargetable)
            {
                continue;
            }

            Destroy(enemies[i]);
        }

        SpawnController.StopSpawn();
    }
}
