/*
 * Spawns m_Num copies of a particle prefab, each at a random offset of up to m_RandomPos per axis
 * with a random rotation. Each copy is destroyed after m_ParticleLifeTime, and the spawner
 * destroys itself after m_DestroyTime.
 */
using UnityEngine;

public class MyParticleSpawn : MonoBehaviour {

	public int  m_Num = 1;
	public GameObject m_ParticleObject;
	public Vector3	m_Foce = Vector3.zero;
	public float	m_ParticleLifeTime = 0.1f;
	public float	m_DestroyTime = 0.1f;
	public float	m_RandomPos = 0.0f;

	void Start () {
		for(int i = 0 ; i< m_Num ; i++){
			float rx = Random.Range(-m_RandomPos,m_RandomPos);
			float ry = Random.Range(-m_RandomPos,m_RandomPos);
			float rz = Random.Range(-m_RandomPos,m_RandomPos);
			Vector3 rpos = new Vector3(rx,ry,rz);

			GameObject go = (GameObject)Instantiate(m_ParticleObject, transform.position+rpos, Random.rotation);
			Destroy(go, m_ParticleLifeTime);
		}

		Destroy(gameObject,m_DestroyTime);
	}

}
