/*
 * Destroys this GameObject once its particle system's duration, in seconds, has passed.
 */
using UnityEngine;

public class EffectSelfDestruct : MonoBehaviour
{
	private void Start()
	{
		// A ParticleSystem must be on this same GameObject.
		ParticleSystem ps = gameObject.GetComponent("ParticleSystem") as ParticleSystem;
		Destroy(gameObject, ps.duration);
	}
}
