/*
 * Each frame, the collision probe runs first. Pointer handling then runs unless this character's
 * panel reports a skill in use. A press counts only when it lands on this character's own Collider
 * while Enabled. The press records the start point and calls SetOnMouseDown. On release, the
 * pointer head's position is read. If it moved at least 1.5 units from the start, the character
 * targets the pointer's Target, or moves to that point when there is none. InitializeClicked runs
 * on every handled release. IsClicked pairs each press with its release, and
 * PointerController.Active blocks new presses until a release clears it.
 */
using UnityEngine;

/// <summary>
/// Class used by player characters to detect clicks whether they hit another character or not
/// Also for processing click and drag movement
/// </summary>
public class Clicker : MonoBehaviour
{
    /// <summary>
    /// The collision probe only looks 1 unit ahead toward the movement target.
    /// </summary>
    private const float raycastLength = 1f;
    /// <summary>
    /// A release at (1, 1) after a press at (0, 0) is about 1.41 units away, under this threshold,
    /// so neither targeting nor movement starts.
    /// </summary>
    private const float willMoveThreshHold = 1.5f;

    public PlayerCharacter PlayerCharacter;
    public LayerMask LayerMask;
    public LayerMask CharacterObjectLayerMask;
    public Collider2D Collider;
    /// <summary>
    /// Once true, the collision probe returns early, so Bump fires at most once while this stays
    /// set.
    /// </summary>
    public bool Collided;
    public bool Enabled;
    public GameObject UnusableNotification;

    private Vector2 clickStartPosition;
    private bool IsClicked;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Debug.DrawLine(transform.position, PlayerCharacter.DefaultAction.Movement.CurrentTargetPosition);
    }

    public void SetEnable(bool enable)
    {
        if (enable)
        {
            Enable();
        }
        else
        {
            Disable();
        }
    }

    public void Enable()
    {
        Enabled = true;
        // The sprite tint shows the state: white when enabled, grey when disabled.
        PlayerCharacter.BattleSpriteRendererController.SetColor(Color.white);
    }

    public void Disable()
    {
        Enabled = false;
        PlayerCharacter.BattleSpriteRendererController.SetColor(Color.grey);
    }

    protected virtual void Update()
    {
        // The collision probe runs even while a skill is in use, before the early return below.
        CheckIfCollidingWithCharacterObject();
        if (PlayerCharacter.BattleArchitect.PlayerCharactersController.CharacterPanels[(int)PlayerCharacter.CurrentCharacterType].IsUsingSkill)
        {
            return;
        }
        // Release is handled before press, so IsClicked is cleared before a new press in the same
        // frame is checked.
        DetectPointerUp();
        DetectPointerDown();
    }

    public void CheckEnabled(Vector2 origin)
    {
        if (Enabled)
        {
            InitialieMouseDownHit(origin);
        }
        else
        {
            // A press on a disabled character only spawns the notification at its position and
            // starts no drag.
            Instantiate(UnusableNotification, transform.position, Quaternion.identity);
        }
    }

    private void CheckIfCollidingWithCharacterObject()
    {
        if (PlayerCharacter.DefaultAction.Movement.CurrentMovementState != Movement.MovementState.Moving || Collided)
        {
            return;
        }

        if (IsCollidingWithCharacterObject())
        {
            Collided = true;
            PlayerCharacter.DefaultAction.Movement.Bump(this);
        }
    }

    public bool IsCollidingWithCharacterObject()
    {
        // The ray is cast toward the current movement target, so only objects in the direction of
        // travel count.
        Vector2 direction = PlayerCharacter.DefaultAction.Movement.CurrentTargetPosition - (Vector2)transform.position;

        RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, raycastLength, CharacterObjectLayerMask);
        if (hit.collider != null)
        {
            return true;
        }
        return false;
    }

    private void DetectPointerUp()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (!IsClicked)
            {
                return;
            }
            InitializePointerUp();
        }
    }

    private void InitializePointerUp()
    {
        IsClicked = false;
        // Clearing Active here lets DetectPointerDown accept the next press.
        PlayerCharacter.BattleArchitect.PointerController.Active = false;
        Vector2 pointerPosition = PlayerCharacter.BattleArchitect.PointerController.Pointer.PointerHead.transform.position;
        CheckIfHasTarget(pointerPosition);
        // InitializeClicked runs even when the drag was below the threshold and nothing was
        // targeted.
        PlayerCharacter.InitializeClicked();
    }

    private void CheckIfHasTarget(Vector2 pointerPosition)
    {
        if (Vector2.Distance(pointerPosition, clickStartPosition) < willMoveThreshHold)
        {
            return;
        }


        if (PlayerCharacter.BattleArchitect.PointerController.Pointer.Target != null)
        {
            PlayerCharacter.InitializeHasTarget(PlayerCharacter.BattleArchitect.PointerController.Pointer.Target);
        }
        else
        {
            PlayerCharacter.InitializeMovement(pointerPosition);
        }
    }

    private void DetectPointerDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (IsClicked)
            {
                return;
            }

            // Presses are ignored outside the Battle input state and while the pointer controller
            // is already active.
            if (PlayerCharacter.BattleArchitect.InputController.CurrentState != InputController.State.Battle)
            {
                return;
            }

            if (PlayerCharacter.BattleArchitect.PointerController.Active)
            {
                return;
            }

            InitializePointerDown();
        }
    }

    private void InitializePointerDown()
    {
        Vector2 origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A zero-length ray at the click point acts as a point query on LayerMask. Only a hit on
        // this character's own Collider goes on.
        RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.zero, 0f, LayerMask);

        if (hit.collider == Collider)
        {
            CheckEnabled(origin);
        }
    }

    private void InitialieMouseDownHit(Vector2 mousePosition)
    {
        // This is checked again because CheckEnabled is public and can be reached without going
        // through Update's skill check.
        if (PlayerCharacter.BattleArchitect.PlayerCharactersController.CharacterPanels[(int)PlayerCharacter.CurrentCharacterType].IsUsingSkill)
        {
            return;
        }

        clickStartPosition = mousePosition;
        PlayerCharacter.SetOnMouseDown();
        IsClicked = true;
    }
}
