/*
 * Destroys its GameObject after the particle system's duration plus its start lifetime multiplier.
 */
using UnityEngine;

public class AutoDestroyPS : MonoBehaviour
{
	float timeLeft;
	
 	void Awake()
	{
		var mainModule = GetComponent<ParticleSystem>().main;
		timeLeft = mainModule.startLifetimeMultiplier + mainModule.duration;
		Destroy (gameObject, timeLeft);
	}
}
