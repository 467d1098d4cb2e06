using UnityEngine;

public class AutoDestroyTimed : MonoBehaviour
{
	public float m_DestroyTime = 2.0f;
	// Use this for initialization
	void Start()
	{
		// The timer starts in Start, so changing m_DestroyTime later has no effect.
		Destroy( gameObject, m_DestroyTime );
	}
}
