/*
 * A timed buff or debuff. Effect shows the optional animation object and, if this object is
 * active, starts a countdown of CurrentDuration scaled seconds. After the countdown, EndEffect
 * hides the animation and destroys the whole object. Subclasses override Effect or EndEffect to
 * add behavior around this timing.
 */
using System.Collections;
using UnityEngine;

public class ExternalEffect : MonoBehaviour
{
	public GameObject Animation;

	protected const float destroyDuration = 0.3f;

	public ExternalEffectsController ExternalEffectsController;

	public Sprite Icon; 
	public float CurrentDuration;
	public float Value;

	private IEnumerator currentCountdownCoroutine;

	public virtual void Effect()
	{
        if (Animation != null)
            Animation.SetActive(true);

		CountdownCaller();
	}

    /// <summary>
    /// This wrapper calls Object.Destroy on its own GameObject, which is removed at the end of the
    /// frame.
    /// </summary>
    public void Destroy()
    {
        Destroy(gameObject);
    }

    private IEnumerator DestroyCoroutine()
	{
		float startTime = Time.time;
		Vector2 startScale = transform.localScale;
		while (Time.time < startTime + destroyDuration)
		{
			transform.localScale = Vector2.Lerp(startScale, Vector2.zero, (Time.time - startTime) / CurrentDuration);

			yield return null;
		}

		Destroy(gameObject);
	}

	private IEnumerator CountdownCoroutine()
	{
		// The wait uses scaled time, so the countdown pauses while timeScale is 0.
		yield return new WaitForSeconds(CurrentDuration);

		EndEffect();
	}

	private void StopCountdown()
	{
		if (currentCountdownCoroutine != null)
			StopCoroutine(currentCountdownCoroutine);
	}

	private void CountdownCaller()
	{
		// Coroutines cannot start on an inactive object, so an inactive effect never counts down
		// or ends on its own.
		if (gameObject.activeSelf == false)
			return;

		currentCountdownCoroutine = CountdownCoroutine();
		StartCoroutine(currentCountdownCoroutine);
	}

	public virtual void EndEffect()
	{
        if (Animation != null)
            Animation.SetActive(false);

		// EndEffect can also be called early; destroying the object stops its countdown as well.
		Destroy();
	}
}
