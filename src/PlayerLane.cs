/*
 * Moves the player between three lanes, indices 0 to 2, spaced 15 world units apart vertically. A
 * move updates the index immediately. The transform then glides to the new height over 0.2 seconds
 * while the LaneInputController is flagged as moving and sprite sorting is refreshed each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerLane : Lane
{
	private const float laneMoveDuration = 0.2f;

	public void MoveUp (LaneInputController laneInputController) {
		if (CurrentLaneIndex == 2)
		{
			return;
		}

		CurrentLaneIndex ++;
		Vector2 endPosition = new Vector2 (transform.position.x, transform.position.y + 15f);

		StartCoroutine (MoveToPositionCoroutine(endPosition, laneInputController));
	}

	public void MoveDown (LaneInputController laneInputController)
	{
		if (CurrentLaneIndex == 0)
		{
			return;
		}

		CurrentLaneIndex --;
		Vector2 endPosition = new Vector2 (transform.position.x, transform.position.y - 15f);
		StartCoroutine (MoveToPositionCoroutine (endPosition, laneInputController));
	}

	private IEnumerator MoveToPositionCoroutine (Vector2 endPosition, LaneInputController laneInputController)
	{
		laneInputController.Moving = true;

		float startTime = Time.time;

		Vector2 startPosition = gameObject.transform.position;

        var waitForEndOfFrame = new WaitForEndOfFrame();

        while (Time.time < startTime + laneMoveDuration)
		{
			// The interpolation fraction runs from 0 toward 1: 0.1 s into the move it is 0.5,
			// which places the object halfway.
			transform.position = Vector2.Lerp(startPosition, endPosition, (Time.time - startTime)/laneMoveDuration);
            Movement.SetOrderInLayer();
            yield return waitForEndOfFrame;
		}

		// Snaps to the exact end point, because the loop exits before the fraction reaches 1.
		transform.position = endPosition;

		laneInputController.Moving = false;
	}
}
