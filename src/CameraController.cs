using System.Collections;
using UnityEngine;

/// <summary>
/// Pans the camera along x and shakes it. Both move the camera by steps, so a shake during a pan
/// still ends where the pan ends. The default position is where the camera starts.
/// </summary>
public class CameraController : MonoBehaviour
{
    public float MoveDuration = 1f;
    public float ShakeMagnitude = 0.3f;

    private Vector3 defaultPosition;
    private IEnumerator currentMoveCameraCoroutine;

    private void Awake()
    {
        defaultPosition = transform.position;
    }

    public void MoveCameraCaller(float x)
    {
        StartMoveCamera(MoveCameraCoroutine(x));
    }

    public IEnumerator MoveCameraCoroutine(float x)
    {
        return MoveCameraCoroutine(x, MoveDuration);
    }

    public void ReturnCameraToDefaultPositionCaller()
    {
        ReturnCameraToDefaultPositionCaller(MoveDuration);
    }

    /// <summary>
    /// A duration of 0 puts the camera back at once.
    /// </summary>
    public void ReturnCameraToDefaultPositionCaller(float duration)
    {
        if (duration <= 0)
        {
            StopMoveCamera();
            transform.position = defaultPosition;
            return;
        }
        StartMoveCamera(MoveCameraCoroutine(defaultPosition.x, duration));
    }

    private void StartMoveCamera(IEnumerator moveCameraCoroutine)
    {
        // A new pan replaces the one still running.
        StopMoveCamera();
        currentMoveCameraCoroutine = moveCameraCoroutine;
        StartCoroutine(currentMoveCameraCoroutine);
    }

    private void StopMoveCamera()
    {
        if (currentMoveCameraCoroutine != null)
        {
            StopCoroutine(currentMoveCameraCoroutine);
            currentMoveCameraCoroutine = null;
        }
    }

    private IEnumerator MoveCameraCoroutine(float x, float duration)
    {
        float startTime = Time.time;
        float startX = transform.position.x;
        float previousX = startX;
        while (Time.time < startTime + duration)
        {
            float currentX = Mathf.Lerp(startX, x, (Time.time - startTime) / duration);
            transform.position += new Vector3(currentX - previousX, 0, 0);
            previousX = currentX;
            yield return null;
        }
        transform.position += new Vector3(x - previousX, 0, 0);
    }

    public void Shake(int count, float delay)
    {
        StartCoroutine(ShakeCoroutine(count, delay));
    }

    /// <summary>
    /// Each shake offsets the camera for delay seconds (at least one frame), then takes the offset
    /// back.
    /// </summary>
    private IEnumerator ShakeCoroutine(int count, float delay)
    {
        for (int i = 0; i < count; i++)
        {
            Vector3 offset = new Vector3(Random.Range(-ShakeMagnitude, ShakeMagnitude), Random.Range(-ShakeMagnitude, ShakeMagnitude), 0);
            transform.position += offset;
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            else
            {
                yield return null;
            }
            transform.position -= offset;
        }
    }
}
