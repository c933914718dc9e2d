using System.Collections;
using UnityEngine;

/// <summary>
/// The lone chain boss fights like any mover, but once its spawns are all dead it first walks to a
/// few random spots on its side; when the last one is reached the spawn controller may spawn again.
/// </summary>
public class ZombieBossChainSoloMovement : Movement
{
    private const int movementCount = 3;

    public ZombieBossChainInfiniteEnemySpawnController ZombieBossChainInfiniteEnemySpawnController;
    public bool CompletedMovementCount = true;

    private int currentMovementCount;
    private Vector2 randomPosition;

    public void GoToRandomPosition()
    {
        currentMovementCount = 0;
        randomPosition = GetRandomPosition(false);
        MoveToTargetCaller(DefaultAction.TargetSetterComponent.GetCurrentTarget());
    }

    /// <summary>
    /// A new target does not cut the walks short: they are finished first, then the target is
    /// followed.
    /// </summary>
    protected override IEnumerator MoveToTargetCoroutine(TargetGetter target)
    {
        while (!CompletedMovementCount)
        {
            yield return MoveToPositionCoroutine(randomPosition, true);

            currentMovementCount++;
            if (currentMovementCount < movementCount)
            {
                randomPosition = GetRandomPosition(false);
            }
            else
            {
                CompletedMovementCount = true;
                ZombieBossChainInfiniteEnemySpawnController.CanSpawn = true;
            }
        }

        yield return base.MoveToTargetCoroutine(target);
    }
}
