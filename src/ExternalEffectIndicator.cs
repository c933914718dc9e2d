/*
 * Floats a sprite up one unit over one second, keeping its draw order tied to its height, then
 * clears its color and destroys it.
 */
using System.Collections;
using UnityEngine;

public class ExternalEffectIndicator : MonoBehaviour
{
	private const float fadeDuration = 1;
	private const float yEndPositionIncrement = 1;

	public SpriteRenderer SpriteRenderer;

	private void Start()
	{
		StartCoroutine(Fade());
	}

	private IEnumerator Fade()
	{
		float startTime = Time.time;
		Vector2 startPosition = transform.position;
		Vector2 endPosition = new Vector2(startPosition.x, startPosition.y + yEndPositionIncrement);
		while (Time.time < startTime + fadeDuration)
		{
			float timeStep = (Time.time - startTime) / fadeDuration;
			transform.position = Vector2.Lerp(startPosition, endPosition, timeStep);
			SetOrderInLayer();
			yield return null;
		}

		// The position snaps to the end because the last loop frame stops short of timeStep 1.
		transform.position = endPosition;
		SpriteRenderer.color = Color.clear;
		Destroy(gameObject);
	}

	public void SetOrderInLayer()
	{
		// Lower objects draw on top: y 2.5 gives (100 - 2.5) × 10 = 975, and y 3.5 gives 965.
		SpriteRenderer.sortingOrder = (int)((100 - transform.position.y) * 10);
	}
}
