using System.Collections;
using UnityEngine;

/// <summary>
/// The hype man heals from afar and never walks at a target: it walks to a random spot on its side
/// of the field when it arrives and again after each hit.
/// </summary>
public class ZombieHypeManMovement : Movement
{
    public bool GotToFirstPosition;

    private Vector2 randomPosition;
    private bool isGoingToRandomPosition;

    private void Start()
    {
        GoToRandomPosition();
    }

    /// <summary>
    /// A dead hype man stays where it fell.
    /// </summary>
    public void GoToRandomPosition()
    {
        if (DefaultAction.BattleCharacter.HitPoint.IsDead)
        {
            return;
        }

        randomPosition = GetRandomPosition(false);
        isGoingToRandomPosition = true;
        StartMovementCoroutine(GoToRandomPositionCoroutine());
    }

    private IEnumerator GoToRandomPositionCoroutine()
    {
        yield return MoveToPositionCoroutine(randomPosition, true);

        isGoingToRandomPosition = false;
        GotToFirstPosition = true;
    }

    /// <summary>
    /// A new target only lets it finish the walk it was on.
    /// </summary>
    protected override IEnumerator MoveToTargetCoroutine(TargetGetter target)
    {
        if (isGoingToRandomPosition)
        {
            yield return GoToRandomPositionCoroutine();
        }
    }
}
