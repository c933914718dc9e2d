/*
 * Drops tesla coils one after another. After a one-second wait, each coil is activated and slides
 * to its end position over DropDuration, and the camera shakes as each one lands.
 */
using System.Collections;
using UnityEngine;

public class TeslaCoilDropEventEnding : EventAction
{
    private const int shakeCount = 2;

    public float DropDuration;
    public TeslaCoilEndPosition[] TeslaCoilEndPositions;
    public CameraController CameraController;

    public override void EventEndingAction()
    {
        Debug.Log("Drop");
        StartCoroutine(DropAllTeslaCoils());
    }

    private IEnumerator DropAllTeslaCoils()
    {
        yield return new WaitForSeconds(1f);
        // i is incremented before the yield, and each entry's Delay is the gap before the next
        // coil starts, so drops can overlap.
        for (int i = 0; i < this.TeslaCoilEndPositions.Length;)
        {
            this.TeslaCoilEndPositions[i].TeslaCoil.SetActive(true);
            var currentTeslaCoilEndPosition = TeslaCoilEndPositions[i];

            StartCoroutine(DropCoroutine(currentTeslaCoilEndPosition.TeslaCoil, currentTeslaCoilEndPosition.EndPosition));
            i++;
            yield return new WaitForSeconds(currentTeslaCoilEndPosition.Delay);
        }
    }

    private IEnumerator DropCoroutine(GameObject teslaCoil, Vector2 endPosition)
    {
        Vector2 startPosition = teslaCoil.transform.position;
        float startTime = Time.time;

        while (Time.time < startTime + DropDuration)
        {
            // Progress is elapsed time over DropDuration: with 0.5 seconds, a frame at 0.25
            // seconds puts the coil halfway.
            teslaCoil.transform.position = Vector2.Lerp(startPosition, endPosition, (Time.time - startTime) / DropDuration);
            yield return null;
        }

        // The final snap lands the coil exactly; with a DropDuration of 0 the loop is skipped and
        // the coil lands at once.
        teslaCoil.transform.position = endPosition;
        CameraController.Shake(shakeCount, 0f);
    }
}
