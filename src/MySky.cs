using UnityEngine;

public class MySky : MonoBehaviour {

	public float	m_RotateSpeed = -3.0f;
	Vector3			m_Rot = Vector3.zero;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Degrees per second scaled by frame time, so the spin speed does not depend on frame
		// rate.
		m_Rot.y = m_RotateSpeed * Time.deltaTime;
		transform.Rotate(m_Rot);
	}
}
