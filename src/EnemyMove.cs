/*
 * Moves an object along positions read from the m_MoveList transforms at Start, at m_MoveSpeed
 * units per second, while turning smoothly toward each leg. Unless m_bMoveFirst is set, the inner
 * points are appended in reverse so the route runs there and back. A single waypoint gets the
 * object's own start position added, so the object shuttles between the two. PathMoveStop halts
 * the motion and PathMoveStart restarts it from the first point.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyMove : MonoBehaviour {
	public bool m_bMoveFirst = false;
	public GameObject[] m_MoveList;
	
	private List<Vector3>	m_MovePosList = new List<Vector3>();
	private int				m_Cur = -1;
	
	Vector3	m_StartPos = Vector3.zero;
	Vector3	m_EndPos = Vector3.zero;
	
	Quaternion	m_StartQt = Quaternion.identity;
	Quaternion	m_EndQt = Quaternion.identity;
	Quaternion	m_WantQt = Quaternion.identity;
	
	float	m_MoveDist = 1.0f;
	
	public float	m_AttackDistance = 100.0f;
	public float	m_MoveSpeed = 20.0f;
	private float	m_Dist;
	
	// Use this for initialization
	void Start () {
		EnemyMoveStart();
	}
	
	void EnemyMoveStart() {
		if (m_MoveList.Length <= 0) {
			return;
		}
	
		for (int i = 0; i < m_MoveList.Length; i++) {
			Vector3 v = new Vector3(m_MoveList[i].transform.position.x, m_MoveList[i].transform.position.y, m_MoveList[i].transform.position.z);
			m_MovePosList.Add(v);
		}
		if (m_MoveList.Length == 1) {
			Vector3 v = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
			m_MovePosList.Add(v);
		}
				
		// Points A, B, C and D become A, B, C, D, C, B; wrapping to index 0 then returns to A.
		if (!m_bMoveFirst) {
			if (m_MoveList.Length > 2) {
				for (int i = m_MoveList.Length-2; i > 0; i--) {
					Vector3 v = new Vector3(m_MoveList[i].transform.position.x, m_MoveList[i].transform.position.y, m_MoveList[i].transform.position.z);
					m_MovePosList.Add(v);
				}
			}
		}
			
		PathMoveStart();
	}
	
	public void PathMoveStart() {
		if (m_MovePosList.Count <= 0) {
			return;
		}
						
		m_Dist = 0.0f;
		m_Cur = 0;
		SetNextPath();
	}
	public void PathMoveStop() {
		m_Cur = -1;
	}
	
	private void SetNextPath() {
		m_StartPos = this.transform.position;
		m_EndPos = m_MovePosList[m_Cur];
		m_MoveDist = Vector3.Distance(m_StartPos, m_EndPos);
		
		Vector3 dir = m_EndPos - m_StartPos;
		dir.Normalize();
		m_WantQt = Quaternion.LookRotation(dir);
	}
	
	private void PathMoveProc() {
		if (m_Cur < 0) {
			return;
		}
		float	_dist = m_MoveSpeed * Time.deltaTime;
		m_Dist += _dist;
		
		PathMoveSub();
	}
	
	void PathMoveSub() {
		float _v = 1.0f;
		float	_all = m_MoveDist;
		// A zero-length leg gives progress 1 and moves on at once.
		if (_all > 0.0f) {
			_v = m_Dist / _all;
		}
	
		if (_v >= 1.0f) {
			_v = 1.0f;
		}
					
		this.transform.position = Vector3.Lerp(m_StartPos, m_EndPos, _v);
		this.transform.rotation = Quaternion.Lerp(this.transform.rotation, m_WantQt, Time.deltaTime * 5.0f);
		if (_v >= 1.0f) {
			// Leftover distance carries into the next leg, so overshoot from a long frame is kept.
			m_Dist -= _all;
			m_Cur++;
			if (m_Cur >= m_MovePosList.Count) {
				m_Cur = 0;
			}
			SetNextPath();
		}
	}
	// Update is called once per frame
	void Update () {
		PathMoveProc();
	}
}
