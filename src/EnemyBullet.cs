/*
 * Moves a bullet along its forward axis at m_Speed units per second and destroys it once it is
 * farther than the SetBullet distance from where SetBullet was called.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {
	public GameObject m_Model = null;
	public GameObject m_ModelReal = null;
	public GameObject m_EffDestroy = null;
	public AudioClip m_WavDestroy = null;
	public float m_Speed = 2.0f;
	
	// Use this for initialization
	void Start () {
	}
	Vector3 m_StartPos = Vector3.zero;
	float m_BulletDistance = 1.0f;
	/// <summary>
	/// Call this after positioning the bullet; until then, the distance is measured from the world
	/// origin against a limit of 1.
	/// </summary>
	public void SetBullet(float dist) {
		m_StartPos.Set(this.transform.position.x, this.transform.position.y, this.transform.position.z);
		m_BulletDistance = dist;
	}
	// Update is called once per frame
	void Update () {
		this.transform.Translate(this.transform.forward * m_Speed * Time.deltaTime, Space.World);

		if (Vector3.Distance(this.transform.position, m_StartPos) > m_BulletDistance) {
			Destroy(this.gameObject);
		}
	}
}
