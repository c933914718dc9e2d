/*
 * Repeatedly damages every Enemy-tagged object until Duration seconds of scaled time have passed,
 * then destroys itself. Each round hits the enemies one per frame and then waits Interval.
 */
using System.Collections;
using UnityEngine;

public class CharlotteScorchedEarth : MonoBehaviour
{
	public float DamagePerSecond;
	public float Interval;
	public float Duration;
		
	private void Start()
	{
		StartCoroutine(ScorchedCoroutine());
	}
	
	private IEnumerator ScorchedCoroutine()
	{
		float startTime = Time.time;
		WaitForSeconds waitForSeconds = new WaitForSeconds(Interval);
		// The time is checked only between rounds, so the last round can start just before
		// Duration ends and finish after it.
		while (Time.time < startTime + Duration)
		{
			yield return StartCoroutine(DamageEnemiesCoroutine());
			yield return waitForSeconds;
		}

		Destroy(gameObject);
	}

	private IEnumerator DamageEnemiesCoroutine()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Debug.Log(DamagePerSecond);
		WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
		for (int i = 0; i < enemies.Length; i++)
		{
			// The array is captured at the start of the round; enemies destroyed during the frame
			// waits compare equal to null here and are skipped.
			if (enemies[i] != null)
			{
				// Each hit deals DamagePerSecond × Interval, for example 20 × 0.5 = 10 every
				// round.
				enemies[i].GetComponent<Enemy>().HitPoint.Damage(DamagePerSecond * Interval);
				
				yield return waitForEndOfFrame;
			}
		}
	}
}
