/*
 * Calls StopSpawn on the infinite enemy spawn controller when the ending runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StopInfiniteSpawnEventAction : EventAction
{
    public InfiniteEnemySpawnController InfiniteEnemySpawnController;

    public override void EventEndingAction()
    {
        this.InfiniteEnemySpawnController.StopSpawn();
    }
}
