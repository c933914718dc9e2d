/*
 * Waits in real time regardless of time scale, and sets the global time scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeScaleUtil : MonoBehaviour
{
	#region Methods

	public static IEnumerator WaitForRealSeconds(float time)
	{
		// A 2 s wait begun at 5.0 ends on the first frame at or after 7.0.
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time)
		{
			yield return null;
		}
	}

  public void SetTimeScale(float timeScale)
  {
    Time.timeScale = timeScale;
  }

	#endregion

}
