/*
 * Starts or stops every listed particle system at once, in array order.
 */
using UnityEngine;

public class ParticlePlayer : MonoBehaviour 
{
	#region Attributes

	public ParticleSystem[] ParticleSystems;

	#endregion

	#region Methods

	public void Play()
	{
		for(int i = 0; i < ParticleSystems.Length; i++)
		{
			ParticleSystems[i].Play();
		}
	}

	public void Stop()
	{
		for(int i = 0; i < ParticleSystems.Length; i++)
		{
			ParticleSystems[i].Stop();
		}
	}

	#endregion

}
