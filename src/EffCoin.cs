/*
 * Throws a spinning coin with a random velocity and lifetime, pulls it down with gravity that
 * strengthens over time, and destroys it when the lifetime runs out. Start picks the values once.
 * Each frame, Update spins the model, moves the coin, adds gravity and counts down.
 */
using UnityEngine;

public class EffCoin : MonoBehaviour {

	public GameObject m_Model;

	private bool m_bMove;
	public Vector3 m_VelMin = Vector3.zero;
	public Vector3 m_VelMax = Vector3.zero;
	private Vector3 m_Vel = Vector3.zero;						//Vector3型のベクトルのメモリを確保
	public float m_Gravity = -10;								//重力の値
	public float m_GravityPlus = -1;							//重力の増加値
	public float m_DestoryTimeMin = 1f;
	public float m_DestoryTimeMax = 2f;
	public float m_RotateSpeed = 500f;
	private float m_DestroyTime = 1f;
	private int m_N;

	void Start () {
		m_Vel.x = m_VelMax.x;
		// Each axis takes the max value unless max exceeds min, in which case a random value
		// between them is picked.
		float sa = (m_VelMax.x - m_VelMin.x);
		if (sa > 0){
			m_Vel.x = Random.Range(m_VelMin.x, m_VelMax.x);
		}
		m_Vel.y = m_VelMax.y;
		sa = (m_VelMax.y - m_VelMin.y);
		if (sa > 0){
			m_Vel.y = Random.Range(m_VelMin.y, m_VelMax.y);
		}
		m_Vel.z = m_VelMax.z;
		sa = (m_VelMax.z - m_VelMin.z);
		if (sa > 0){
			m_Vel.z = Random.Range(m_VelMin.z, m_VelMax.z);
		}

		float dt = m_DestoryTimeMax;
		if (m_DestoryTimeMax > m_DestoryTimeMin){
			dt = Random.Range(m_DestoryTimeMin, m_DestoryTimeMax);
		}
		// Lifetime is held to 0.5 to 3 seconds, so a pick of 4.2 becomes 3.
		if (dt < 0.5f){
			dt = 0.5f;
		}
		if (dt > 3f){
			dt = 3f;
		}
		m_DestroyTime = dt;
	}

	public void SetN(int n){
		m_N = n;
	}

	void Update () {
		m_DestroyTime -= Time.deltaTime;

		m_Model.transform.Rotate(Vector3.up, Time.deltaTime * m_RotateSpeed, Space.World);

		transform.Translate(m_Vel * Time.deltaTime);

		m_Vel.y += m_Gravity * Time.deltaTime;
		m_Gravity += m_GravityPlus * Time.deltaTime;	//重力をだんだん増やして、落下スピードを早めます			
		
		if (m_DestroyTime <= 0){
			Destroy(gameObject);
		}
	}
}
