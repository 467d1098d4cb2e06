using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour 
{
	private ParticleSystem[] systems;

	void OnEnable()
	{
		this.systems = this.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem ps in systems)
		{
			// If the particle system has been loaded from another thread with
			// PreloadRenderData, it cannot emit particles, so we defer its emission.
			ps.enableEmission = false;
		}
		StartCoroutine("WaitFrame");
	}

	// C# 例のコルーチン
	IEnumerator WaitFrame() {
		// The one-frame wait is the deferral; Play(true) then restarts each system together with
		// its children.
		yield return null;

		foreach (ParticleSystem ps in systems) {
			ps.enableEmission = true;
			ps.Play(true);
		}
	}
}
