using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Walks a character to a position or a target at CurrentSpeed, turns it by the sign of
/// localScale.x (positive faces right) and sorts it by y. One walk runs at a time: every Caller
/// stops the walk before it.
/// </summary>
public class Movement : MonoBehaviour
{
    public enum MovementState
    {
        Idle,
        Moving
    }

    /// <summary>
    /// Melee reach. The attack slots sit 7 units beside the target and up to 3.5 above or below it,
    /// so about 7.8 away.
    /// </summary>
    private const float meleeRange = 8.5f;
    private const float bumpDistance = 1f;
    private const float bumpDuration = 0.2f;
    private const float fieldMinY = -20f;
    private const float fieldMaxY = 7f;

    public DefaultAction DefaultAction;
    public SortingGroup SortingGroup;
    public MovementState CurrentMovementState;
    public float Speed = 10f;
    public float CurrentSpeed;
    public Vector2 CurrentTargetPosition;
    public bool isDisabled;
    public bool isDirectionDisabled;

    private float speedMultiplier = 1f;
    private IEnumerator currentMovementCoroutine;

    protected virtual void Awake()
    {
        if (SortingGroup == null)
        {
            SortingGroup = GetComponent<SortingGroup>();
        }
        CurrentSpeed = Speed * speedMultiplier;
        CurrentTargetPosition = transform.position;
    }

    protected virtual void LateUpdate()
    {
        SetOrderInLayer();
    }

    public virtual void SetOrderInLayer()
    {
        // A lower y gives a higher order, so it is drawn in front. Example: at y = 2 the order is
        // (100 - 2) * 10 = 980.
        SortingGroup.sortingOrder = (int)((100 - transform.position.y) * 10);
    }

    public virtual bool InRange(Vector2 targetPosition)
    {
        return Vector2.Distance(transform.position, targetPosition) <= meleeRange;
    }

    /// <summary>
    /// A disabled mover stands still; a walk in progress waits and carries on once enabled again.
    /// </summary>
    public void DisableMovement()
    {
        isDisabled = true;
        SetMovementState(MovementState.Idle);
    }

    /// <summary>
    /// Clears the disabled flag and leaves the movement state as it is.
    /// </summary>
    public void EnableMovement()
    {
        isDisabled = false;
    }

    /// <summary>
    /// Also puts the state back to Idle, as ForceMovementEnablerEventAction does.
    /// </summary>
    public void ForceEnableMovement()
    {
        isDisabled = false;
        SetMovementState(MovementState.Idle);
    }

    public void StopMovement()
    {
        StopMovementCoroutine();
        SetMovementState(MovementState.Idle);
    }

    /// <summary>
    /// Idle also ends the walk in progress, so a dialogue stops the band where it stands.
    /// </summary>
    public void SetIdle()
    {
        StopMovement();
    }

    /// <summary>
    /// Only the state and the animation: the runner keeps the band running in place.
    /// </summary>
    public void SetMoving()
    {
        SetMovementState(MovementState.Moving);
    }

    /// <summary>
    /// Faces the current target of the default action.
    /// </summary>
    public void SetDirection()
    {
        TargetGetter target = DefaultAction.TargetSetterComponent.GetCurrentTarget();
        if (target == null)
        {
            return;
        }
        SetDirection(target.transform.position);
    }

    public void SetDirection(Vector2 targetPosition)
    {
        if (isDirectionDisabled)
        {
            return;
        }
        SetSprite(targetPosition);
    }

    /// <summary>
    /// Turns toward the position even while the facing is locked. Vector2.zero faces the middle of
    /// the field.
    /// </summary>
    public void ForceSetDirection(Vector2 direction)
    {
        SetSprite(direction);
    }

    public void CopyDirection(Movement movement)
    {
        Vector3 scale = transform.localScale;
        scale.x = movement.transform.localScale.x < 0 ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
        transform.localScale = scale;
    }

    /// <summary>
    /// Positive x scale faces right. A position straight above or below keeps the current facing.
    /// </summary>
    public void SetSprite(Vector2 targetPosition)
    {
        float xDifference = targetPosition.x - transform.position.x;
        if (xDifference == 0)
        {
            return;
        }
        Vector3 scale = transform.localScale;
        scale.x = xDifference > 0 ? Mathf.Abs(scale.x) : -Mathf.Abs(scale.x);
        transform.localScale = scale;
    }

    public void MoveToPositionCaller(Vector2 position)
    {
        MoveToPositionCaller(position, true);
    }

    /// <summary>
    /// Ignored while disabled. With active false the mover is disabled once it arrives, so it stays
    /// where it was sent.
    /// </summary>
    public void MoveToPositionCaller(Vector2 position, bool active)
    {
        if (isDisabled)
        {
            return;
        }
        StartMovementCoroutine(MoveToPositionCoroutine(position, active));
    }

    /// <summary>
    /// A scripted move that takes exactly duration seconds whatever the speed, disabled or not.
    /// </summary>
    public void MoveToPositionCaller(Vector2 position, float duration)
    {
        StartMovementCoroutine(MoveToPositionCoroutine(position, duration));
    }

    public void MoveToTargetCaller(TargetGetter target)
    {
        StartMovementCoroutine(MoveToTargetCoroutine(target));
    }

    public virtual void MoveToTargetRangeCaller(TargetGetter target)
    {
        StartMovementCoroutine(MoveToTargetRangeCoroutine(target));
    }

    /// <summary>
    /// Walks straight at the target until it is in range and keeps following it, then asks for a
    /// new target once it is gone.
    /// </summary>
    protected virtual IEnumerator MoveToTargetCoroutine(TargetGetter target)
    {
        WaitForEndOfFrame delay = new WaitForEndOfFrame();
        while (target != null)
        {
            // An untargetable target is waited for in place.
            if (target.IsTargetable)
            {
                CheckRange(target.transform.position, target.transform.position, target);
            }
            else
            {
                SetMovementState(MovementState.Idle);
            }

            yield return delay;
        }
        DefaultAction.TargetSetterComponent.GetNewTarget();
    }

    /// <summary>
    /// Walks only until the target is in range and stops there; the default action checks the
    /// range again before each attack.
    /// </summary>
    private IEnumerator MoveToTargetRangeCoroutine(TargetGetter target)
    {
        WaitForEndOfFrame delay = new WaitForEndOfFrame();
        while (target != null && !InRange(target.transform.position))
        {
            if (isDisabled || !target.IsTargetable)
            {
                SetMovementState(MovementState.Idle);
            }
            else
            {
                MoveStep(GetApproachPosition(target));
            }

            yield return delay;
        }

        SetMovementState(MovementState.Idle);
        if (target != null)
        {
            DefaultAction.WithinRange = true;
            SetDirection(target.transform.position);
            OnReachedPosition();
        }
    }

    /// <summary>
    /// The point a range approach heads for.
    /// </summary>
    protected virtual Vector2 GetApproachPosition(TargetGetter target)
    {
        return target.transform.position;
    }

    /// <summary>
    /// Tells the default action whether targetActualPosition is in range. In range the mover
    /// stands and faces the target; out of range it steps toward targetPosition (the attack slot).
    /// The range is still read while disabled, but the mover does not step.
    /// </summary>
    protected void CheckRange(Vector2 targetPosition, Vector2 targetActualPosition, TargetGetter target)
    {
        DefaultAction.WithinRange = InRange(targetActualPosition);

        if (isDisabled)
        {
            return;
        }

        if (DefaultAction.WithinRange)
        {
            SetMovementState(MovementState.Idle);
            SetDirection(target.transform.position);
            OnReachedPosition();
            return;
        }

        MoveStep(targetPosition);
    }

    protected IEnumerator MoveToPositionCoroutine(Vector2 position, bool active)
    {
        // The old target no longer counts as in range, so the default action does not pull the
        // mover back while it walks.
        ClearWithinRange();

        WaitForEndOfFrame delay = new WaitForEndOfFrame();
        while (Vector2.Distance(transform.position, position) > 0)
        {
            if (!isDisabled)
            {
                MoveStep(position);
            }

            yield return delay;
        }

        SetArrived();

        if (!active)
        {
            DisableMovement();
        }
    }

    private IEnumerator MoveToPositionCoroutine(Vector2 position, float duration)
    {
        ClearWithinRange();

        float startTime = Time.time;
        Vector2 startPosition = transform.position;
        CurrentTargetPosition = position;
        SetMovementState(MovementState.Moving);
        SetDirection(position);

        WaitForEndOfFrame delay = new WaitForEndOfFrame();
        while (Time.time < startTime + duration)
        {
            transform.position = Vector2.Lerp(startPosition, position, (Time.time - startTime) / duration);
            yield return delay;
        }

        // The end position is set exactly, so the Lerp cannot stop short.
        transform.position = position;
        SetArrived();
    }

    /// <summary>
    /// Ends the walk, steps back a little from what it walked into, and clears the clicker's
    /// Collided flag when done.
    /// </summary>
    public void Bump(Clicker clicker)
    {
        StopMovement();
        StartCoroutine(BumpCoroutine(clicker));
    }

    private IEnumerator BumpCoroutine(Clicker clicker)
    {
        Vector2 startPosition = transform.position;
        // Away from the point it was heading for.
        Vector3 direction = ((Vector3)(startPosition - CurrentTargetPosition)).normalized;
        Vector2 endPosition = startPosition + (Vector2)(direction * bumpDistance);
        float startTime = Time.time;

        while (Time.time < startTime + bumpDuration)
        {
            transform.position = Vector2.Lerp(startPosition, endPosition, (Time.time - startTime) / bumpDuration);
            yield return null;
        }

        transform.position = endPosition;
        clicker.Collided = false;
    }

    /// <summary>
    /// Adds to the multiplier, so a value added once and taken off later cancels out. For example,
    /// speed 10 with +0.5 walks at 15.
    /// </summary>
    public void AddSpeedMultiplier(float value)
    {
        speedMultiplier += value;
        ApplySpeedMultiplier();
    }

    public void ResetSpeedMultiplier()
    {
        speedMultiplier = 1f;
        ApplySpeedMultiplier();
    }

    private void ApplySpeedMultiplier()
    {
        CurrentSpeed = Speed * speedMultiplier;
        // The walk (and the runner's run) animation plays faster by the same multiplier.
        if (DefaultAction != null)
        {
            DefaultAction.BattleCharacter.Animator.SetFloat("Movement Animation Speed", speedMultiplier);
        }
    }

    /// <summary>
    /// One frame of walking toward position at CurrentSpeed, facing it.
    /// </summary>
    protected void MoveStep(Vector2 position)
    {
        CurrentTargetPosition = position;
        SetMovementState(MovementState.Moving);
        SetDirection(position);
        transform.position = Vector2.MoveTowards(transform.position, position, CurrentSpeed * Time.deltaTime);
    }

    protected void SetMovementState(MovementState movementState)
    {
        CurrentMovementState = movementState;
        // The animator walks while "Speed" is above zero.
        if (DefaultAction != null)
        {
            DefaultAction.BattleCharacter.Animator.SetFloat("Speed", movementState == MovementState.Moving ? CurrentSpeed : 0);
        }
    }

    /// <summary>
    /// Called whenever a walk ends at its position or in range of its target.
    /// </summary>
    protected virtual void OnReachedPosition()
    {
    }

    /// <summary>
    /// A random point of the field (x within the pointer's limits, y from -20 to 7). A half-field
    /// point stays on the side the mover stands on.
    /// </summary>
    protected Vector2 GetRandomPosition(bool fullScreen)
    {
        float x = Random.Range(fullScreen ? -Pointer.maxXPos : 0, Pointer.maxXPos);
        if (!fullScreen && transform.position.x < 0)
        {
            x = -x;
        }
        return new Vector2(x, Random.Range(fieldMinY, fieldMaxY));
    }

    /// <summary>
    /// The handle is kept so the next Caller can stop this exact walk.
    /// </summary>
    protected void StartMovementCoroutine(IEnumerator movementCoroutine)
    {
        StopMovementCoroutine();
        // A change of Speed takes effect from the next walk; CurrentSpeed set directly takes effect
        // at once.
        CurrentSpeed = Speed * speedMultiplier;
        currentMovementCoroutine = movementCoroutine;
        StartCoroutine(currentMovementCoroutine);
    }

    private void StopMovementCoroutine()
    {
        if (currentMovementCoroutine != null)
        {
            StopCoroutine(currentMovementCoroutine);
        }
    }

    private void ClearWithinRange()
    {
        if (DefaultAction != null)
        {
            DefaultAction.WithinRange = false;
        }
    }

    /// <summary>
    /// Stands, and reads again whether the current target can be hit from here.
    /// </summary>
    private void SetArrived()
    {
        SetMovementState(MovementState.Idle);
        if (DefaultAction != null)
        {
            TargetGetter target = DefaultAction.TargetSetterComponent.GetCurrentTarget();
            DefaultAction.WithinRange = target != null && InRange(target.transform.position);
        }
        OnReachedPosition();
    }
}
