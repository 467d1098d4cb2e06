using System;
using UnityEngine;

public class EffectSelfDestruct : MonoBehaviour
{
	private void Start()
	{
		ParticleSystem component = base.gameObject.GetComponent("ParticleSystem") as ParticleSystem;
		// Delay equals one system duration; looping or longer-lived particles get cut off.
		UnityEngine.Object.Destroy(base.gameObject, component.duration);
	}
}
