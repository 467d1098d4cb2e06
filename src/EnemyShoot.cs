/*
 * Times an enemy's shots. It waits a random interval between min and max, calls Shoot, and after
 * m_ShootCount shots it pauses for m_ShootDelayTime plus or minus 30%. Shoot only turns m_Turret
 * toward GameFly.m_Player on the horizontal plane. It does nothing while m_BulletN is negative,
 * which is the default of -1.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour {
	public	int			m_BulletN = -1;
	public	float		m_ShootDelayTime;
	public	float		m_ShootTimeMin = 1.0f;
	public	float		m_ShootTimeMax = 2.0f;
	public	float		m_ShootCount = 1.0f;
	public	GameObject	m_Turret;
	public	Vector3		m_TurretPlusAngle;
	
	private	float		m_NextShootTime;
	private	float		m_CurTime;
	private	int			m_Count;
	private	float		m_DelayTime;
		
    // Use this for initialization
    void Start () {
		GetNextShootTime();
	}

	void GetNextShootTime() {
		m_CurTime = 0;
		// The minimum is used when max is not above min, and the result is never less than 0.1
		// seconds.
		m_NextShootTime = m_ShootTimeMin;
		if(m_ShootTimeMax>m_ShootTimeMin) {
			m_NextShootTime = Random.Range(m_ShootTimeMin,m_ShootTimeMax);
		}
		if(m_NextShootTime<0.1f) {
			m_NextShootTime = 0.1f;
		}
	}
	
	void Shoot() {
		if(m_BulletN<0) {
			return;
		}
		if(m_Turret!=null) {
			Vector3	v = GameFly.m_Player.transform.position - m_Turret.transform.position;
			// Zeroing y keeps the turret turning only around the vertical axis.
			v.y = 0;
			Quaternion	q = Quaternion.Euler(m_TurretPlusAngle);
			// m_TurretPlusAngle is applied after the look rotation, as a local offset.
			m_Turret.transform.rotation = Quaternion.LookRotation(v.normalized) * q;
		}
	}

    // Update is called once per frame
    void Update () {
		// m_CurTime does not advance during the pause.
		if(m_DelayTime>0) {
			m_DelayTime -= Time.deltaTime;
			if(m_DelayTime>0) {
				return;	
			}
			m_DelayTime = 0;
		}
		m_CurTime += Time.deltaTime;
		if(m_CurTime>=m_NextShootTime) {
			Shoot();
			GetNextShootTime();
			
			m_Count++;
			// m_ShootCount is a float: 1.0 pauses after every shot, and 2.5 pauses after the
			// third.
			if(m_Count>=m_ShootCount) {
				m_Count = 0;
				float	d = m_ShootDelayTime*0.3f;		// 30%	
				// The pause is exactly one of two values, not a range: a delay of 2 gives 1.4 or
				// 2.6.
				if(Random.Range(0,2)==0) {
					d = -d;	
				}
				m_DelayTime = m_ShootDelayTime + d;
				if(m_DelayTime<0) {
					m_DelayTime = 0;
				}
			}
		}
	}
}
