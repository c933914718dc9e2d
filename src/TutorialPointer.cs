/*
 * Animates a pointer that slides from a start position to an end position, spawns a tap effect at
 * the end, pauses 0.25 s and repeats until Deactivate. Initialize cancels any previous loop first,
 * so only one path runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialPointer : MonoBehaviour
{
    private const float waitTime = 0.25f;

    public float MovementDuration;
    public GameObject TutorialPointAnimation;

    private IEnumerator currentMovementLoopCoroutine;

    public void Initialize(Vector2 startPos, Vector2 endPos)
    {
        Deactivate();
        currentMovementLoopCoroutine = MovementLoopCoroutine(startPos, endPos);
        // Activated first because Unity cannot start coroutines on an inactive object.
        gameObject.SetActive(true);
        StartCoroutine(currentMovementLoopCoroutine);
    }

    private IEnumerator MovementLoopCoroutine(Vector2 startPos, Vector2 endPos)
    {
        while (true)
        {
            yield return StartCoroutine(MoveToCoroutine(startPos, endPos));
            Instantiate(TutorialPointAnimation, endPos, Quaternion.identity);
            yield return new WaitForSeconds(waitTime);
        }
    }

    private IEnumerator MoveToCoroutine(Vector2 startPos, Vector2 endPos)
    {
        float startTime = Time.time;
        WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
        while (Time.time < startTime + MovementDuration)
        {
            // Progress is elapsed time over duration: with a 1 s duration, 0.5 s in gives the
            // midpoint.
            transform.position = Vector2.Lerp(startPos, endPos, (Time.time - startTime) / MovementDuration);
            yield return waitForEndOfFrame;
        }
        transform.position = endPos;
    }

    public void Deactivate()
    {
        if (currentMovementLoopCoroutine != null)
        {
            StopCoroutine(currentMovementLoopCoroutine);
        }
        // Deactivating the object also stops the nested MoveToCoroutine, which stopping the outer
        // loop alone leaves running.
        gameObject.SetActive(false);
    }
}
