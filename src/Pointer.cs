/*
 * Draws an aiming line from a clicked character to a pointer head and picks the target under the
 * mouse. A coroutine started by Initialize runs at each frame's end, moving this object to the
 * mouse and placing the head on the current Target or at the clamped mouse position. It then
 * stretches every LineRenderer from the character to the head. Update tests the object's position
 * against CurrentTargetLayerMask and swaps Target and its indicator when the hit changes;
 * Deactivate stops the coroutine, drops the target and hides the object.
 */
using System.Collections;
using UnityEngine;

public class Pointer : MonoBehaviour
{
    #region FIELDS
    /// <summary>
    /// Half-width of the horizontal clamp in GetTranslatedMousePosition; the vertical limits, -20
    /// and 7, are written inline.
    /// </summary>
    public const float maxXPos = 40;

    public LineRenderer[] LineRenderers;
    public GameObject PointerHead;
    public LayerMask CurrentTargetLayerMask;
    public TargetGetter Target;
    public SpriteRenderer PointerHeadSpriteRenderer;
    public Animator Animator;

    public float CircleCastRadius;

    private float ClosestDistance = float.PositiveInfinity;
    private RaycastHit2D circleCastResults = new RaycastHit2D();
    private IEnumerator currentLineRendererFollowPointerCoroutine;
    #endregion FIELDS
    //============================================================================//
    //============================================================================//
    //============================================================================//
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position, CircleCastRadius);
    }
    //============================================================================//

    //============================================================================//
    public void Initialize(Clicker playerCharacter)
    {
        LineRendererFollowPointerCaller(playerCharacter);
    }

    private void ResetTarget()
    {
        if(Target == null)
        {
            return;
        }
        Target.GetComponent<Indicator>().SetTargetIndicatorActive(false);
        Target = null;
    }

    private void Update()
    {
        // A zero direction with zero distance makes this a point test at the object's current
        // position, set by the coroutine at the end of the previous frame; only colliders on the
        // mask with depth 0 to 5 count.
        circleCastResults = Physics2D.Raycast(transform.position, Vector2.zero, 0, (int)CurrentTargetLayerMask, 0, 5);
        
        if (circleCastResults.collider == null)
        {
            ResetTarget();
            return;
        }

        // Staying on the same object keeps the target and does not re-fire the Enter animation.
        if (Target != null && Target.gameObject.GetInstanceID() == circleCastResults.collider.gameObject.GetInstanceID())
        {
            return;
        }

        ResetTarget();
        Animator.SetTrigger("Enter");
        DeactivateTargetIndicator();
        // Every collider on the mask needs a TargetGetter with an Indicator, as both are used
        // without checks.
        Target = circleCastResults.collider.GetComponent<TargetGetter>();
        Target.GetComponent<Indicator>().SetTargetIndicatorActive(true);
    }

    public void Deactivate()
    {
        if (currentLineRendererFollowPointerCoroutine != null)
        {
            StopCoroutine(currentLineRendererFollowPointerCoroutine);
        }

        DeactivateTargetIndicator();
        Target = null;

        DeactivateTargetIndicator();

        gameObject.SetActive(false);
    }
    //============================================================================//

    private void LineRendererFollowPointerCaller(Clicker playerCharacter)
    {
        currentLineRendererFollowPointerCoroutine = LineRendererFollowPointerCoroutine(playerCharacter);
        StartCoroutine(currentLineRendererFollowPointerCoroutine);
    }
    //============================================================================//
    private IEnumerator LineRendererFollowPointerCoroutine(Clicker playerCharacter)
    {
        // One instance is reused across iterations.
        WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
        while (true)
        {
            if (Target == null)
            {
                SetFollowMousePos(playerCharacter);
            }
            else
            {
                SetSnapToTarget();
            }

            SetLineRenderersPositionIndeces(playerCharacter);

            yield return waitForEndOfFrame;
        }
    }

    /// <summary>
    /// This object still follows the mouse while only the head jumps to the target, so the hit test
    /// in Update keeps tracking the mouse and drops the target once it leaves.
    /// </summary>
    private void SetSnapToTarget()
    {
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        gameObject.transform.position = mousePos;
        Vector2 snapTargetPos = Target.transform.position;
        PointerHead.transform.position = snapTargetPos;
    }

    private void SetFollowMousePos(Clicker playerCharacter)
    {
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        gameObject.transform.position = mousePos;
        SetPointerHeadPosition(mousePos);
    }

    /// <summary>
    /// Runs after the head has moved, so each line spans the character's position at index 1 and
    /// the head's new position at index 0.
    /// </summary>
    private void SetLineRenderersPositionIndeces(Clicker playerCharacter)
    {
        SetLineRenderersPosition(1, playerCharacter.transform.position, PointerHeadSpriteRenderer.sortingOrder);
        SetLineRenderersPosition(0, PointerHead.transform.position, PointerHeadSpriteRenderer.sortingOrder);
    }

    private void SetPointerHeadPosition(Vector2 mousePos)
    {
        Vector2 translatedMousePosition = GetTranslatedMousePosition(mousePos);
        PointerHead.transform.position = new Vector3(translatedMousePosition.x, translatedMousePosition.y);
    }

    /// <summary>
    /// Clamps x to -40..40 and y to -20..7: a mouse at (50, -30) gives (40, -20), one at (3, 5) is
    /// unchanged.
    /// </summary>
    private Vector2 GetTranslatedMousePosition(Vector2 mousePos)
    {
        float x = mousePos.x < -maxXPos ? -maxXPos : mousePos.x;
        x = mousePos.x > maxXPos ? maxXPos : x;
        float y = mousePos.y < -20 ? -20 : mousePos.y;
        y = mousePos.y > 7 ? 7 : y;
        return new Vector2(x, y);
    }

    private void DeactivateTargetIndicator()
    {
        if (Target != null)
        {
            Target.GetComponent<Indicator>().SetTargetIndicatorActive(false);
        }
    }

    private void SetLineRenderersPosition(int positionIndex, Vector2 pos, int sortingOrder)
    {
        for (int i = 0; i < LineRenderers.Length; i++)
        {
            LineRenderers[i].SetPosition(positionIndex, new Vector3(pos.x, pos.y, 0));
            LineRenderers[i].sortingOrder = sortingOrder - (1 + i);
        }
    }
}
