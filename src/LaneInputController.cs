/*
 * Turns vertical mouse drags into lane changes for every current player character. A coroutine
 * started by Initialize polls the left button once per frame. A press stores the world-space start
 * point and opens a gesture. A vertical drag of more than minYSwipeDistance calls MoveUp or
 * MoveDown on each character's PlayerLane and moves the start point to the mouse. A release closes
 * the gesture, and the Moving flag, read every frame, suspends press and drag handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaneInputController : Controller
{
    /// <summary>
    /// Measured in world units, since both points come from ScreenToWorldPoint; the test is strict,
    /// so a drift of exactly 10 does not count.
    /// </summary>
    private const float minYSwipeDistance = 10;

    public PlayerCharactersController PlayerCharactersController;
    public RunningInGameEvent RunningInGameEvent;
    private IEnumerator currentLaneInputCoroutine;
    
    private Vector2 clickedStartPos;

    public bool Moving;
    
    //============================================================================//
    public override void Initialize()
    {
        currentLaneInputCoroutine = LaneInputCoroutine();
        StartCoroutine(currentLaneInputCoroutine);
    }

    /// <summary>
    /// Stops the polling only if Initialize has stored the coroutine; otherwise nothing happens.
    /// </summary>
    public void Deactivate()
    {
        if (currentLaneInputCoroutine != null)
        {
            StopCoroutine(currentLaneInputCoroutine);
        }
    }

    private IEnumerator LaneInputCoroutine()
    {
        while (true)
        {
            // While Moving is set, press and drag are ignored; a release still ends the gesture.
            if (!Moving)
            {
                DetectMouseDown();

                DetectSwipeMinimumDistance();

                DetectMouseUp();
            }
            else
            {
                DetectMouseUp();
            }
            
            yield return null;
        }
    }

    /// <summary>
    /// Stays true after a swipe and is cleared only on release, so one held drag can swipe more
    /// than once.
    /// </summary>
    private bool hasStartedGesture = false;
    private void DetectSwipeMinimumDistance()
    {
        if (hasStartedGesture)
        {
            Vector2 mousePosTranslated = (Vector2) Camera.main.ScreenToWorldPoint(Input.mousePosition);
            List<PlayerCharacter> currentPlayerCharacters = PlayerCharactersController.CurrentPlayerCharacters;
            CheckSwipeDistance(mousePosTranslated, currentPlayerCharacters);
        }
    }
    
    private void DetectMouseUp()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (hasStartedGesture)
            {
                hasStartedGesture = false;
                SetTap();
            }
        }
    }

    private void CheckSwipeDistance(Vector2 mousePosTranslated, List<PlayerCharacter> currentPlayerCharacters)
    {
        float distance = Mathf.Abs(mousePosTranslated.y - clickedStartPos.y);
        if (distance > minYSwipeDistance)
        {
            SetSwipe(mousePosTranslated, currentPlayerCharacters);
        }
    }

    private void SetTap()
    {
    }

    private void SetSwipe(Vector2 mousePosTranslated, List<PlayerCharacter> currentPlayerCharacters)
    {
        if (mousePosTranslated.y > clickedStartPos.y)
        {
            SetSwipeUp(currentPlayerCharacters);
        }
        else
        {
            SetSwipeDown(currentPlayerCharacters);
        }

        // Moving the start point to the current position lets one held drag fire several lane
        // changes: start y 0, drag to 12 moves up and resets to 12; dragging back to 1 is 11 away
        // and moves down.
        clickedStartPos = mousePosTranslated;
    }

    private void SetSwipeUp(List<PlayerCharacter> currentPlayerCharacters)
    {
        for (int i = 0; i < currentPlayerCharacters.Count; i++)
        {
            currentPlayerCharacters[i].PlayerLane.MoveUp(this);
        }
    }
    
    private void SetSwipeDown(List<PlayerCharacter> currentPlayerCharacters)
    {
        for (int i = 0; i < currentPlayerCharacters.Count; i++)
        {
            currentPlayerCharacters[i].PlayerLane.MoveDown(this);
        }
    }

    private void DetectMouseDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            clickedStartPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            hasStartedGesture = true;
        }
    }
}
