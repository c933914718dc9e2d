/*
 * On Start, runs a coroutine that waits Duration seconds of scaled time.
 */
using System.Collections;
using UnityEngine;

public class ExternalEffectInstance : MonoBehaviour
{
	public float Duration;

	public ExternalEffect ExerternalEffect;

	private void Start()
	{
		StartCoroutine(StunCoroutine());
	}

	private IEnumerator StunCoroutine()
	{
		yield return new WaitForSeconds(Duration);
	}
}
