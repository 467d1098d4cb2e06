/*
 * Holds a target position and ease type for one enemy move. Clone copies the position and ease
 * into an existing instance, but not m_MoveTime.
 */
using UnityEngine;

public class CEnemyMove{

	public Vector3 m_TargetPos;
	public float m_MoveTime;
	public iTween.EaseType m_EaseType;

	public CEnemyMove(){
		m_TargetPos = Vector3.zero;
		m_EaseType = iTween.EaseType.linear;
	}
	public void Set(Vector3 p, iTween.EaseType ease = iTween.EaseType.linear){
		m_TargetPos = p;
		m_EaseType = ease;
	}
	public void Clone(ref CEnemyMove mv){
		mv.m_TargetPos.Set (this.m_TargetPos.x, this.m_TargetPos.y, this.m_TargetPos.z);
		mv.m_EaseType = this.m_EaseType;
	}
}
