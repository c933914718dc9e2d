/*
 * Steps the attached particle system by real elapsed time each frame, so it keeps animating while
 * Time.timeScale is 0.
 */
using UnityEngine;
public class ParticleUnscaledTimeAnimator : MonoBehaviour 
{
	#region Attributes

	double lastTime;
	ParticleSystem particle;

	#endregion

	#region MonoBehaviour Methods

	void Awake ()
	{
		particle = GetComponent<ParticleSystem>();
	}

	void Start()
	{
		lastTime = Time.realtimeSinceStartup;
	}

	void Update () 
	{
		float deltaTime = Time.realtimeSinceStartup - (float)lastTime;
		// Continues rather than restarting: lastTime 10.000 and now 10.016 advance it by 0.016 s.
		particle.Simulate(deltaTime, true, false);
		lastTime = Time.realtimeSinceStartup;
	}
	
	#endregion

}
