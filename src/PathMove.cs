/*
 * Moves a transform, by default the main camera, through the m_PathList waypoints in a repeating
 * loop. Each leg interpolates position and rotation from the pose at the start of that leg to the
 * next waypoint's pose. m_Cur of -1 means idle, so nothing moves until PathMoveStart is called.
 */
using UnityEngine;

public class PathMove : MonoBehaviour
{
	public GameObject[]	m_PathList;

	private Transform m_Tr;

	public float	m_Speed = 100;
	private float	m_Dist = 0;

	private int		m_Cur = -1;

	private Vector3		m_StartPos	= Vector3.zero;
	private Vector3		m_EndPos	= Vector3.zero;
	private Quaternion	m_StartQt	= Quaternion.identity;
	private Quaternion	m_EndQt		= Quaternion.identity;

	private float		m_MoveDist	= 1.0f;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void PathMoveStart(Transform tr = null)
	{
		if(m_PathList.Length <= 0)
			return;

		if(tr == null)
		{
			tr = Camera.main.transform;
		}

		m_Tr	= tr;
		m_Dist	= 0;

		m_Cur = 0;
		SetNextPath();
	}

	public void PathMoveStop()
	{
		m_Cur = -1;
	}

	void SetNextPath()
	{
		m_StartPos	= m_Tr.position;
		m_StartQt	= m_Tr.rotation;

		m_EndPos	= m_PathList[m_Cur].transform.position;
		m_EndQt		= m_PathList[m_Cur].transform.rotation;

		m_MoveDist = Vector3.Distance(m_StartPos, m_EndPos);
	}

	void PathMoveProc()
	{
		if(m_Cur < 0)
			return;

		float d = m_Speed*Time.deltaTime;
	
		m_Dist += d;

		PathMoveSub();
	}

	void PathMoveSub()
	{
		float rx = 1.0f;		// 참조 비율값

		float dd = m_MoveDist;	// 전체 거리
		
		if(dd > 0.0f)
		{
			rx = m_Dist/dd;
		}

		if(rx >= 1.0f)
		{
			rx = 1.0f;
		}

		// 포지셔닝 및 회전
		m_Tr.position	= Vector3.Lerp(m_StartPos, m_EndPos, rx);
		m_Tr.rotation	= Quaternion.Lerp(m_StartQt, m_EndQt, rx);

		if(rx >= 1.0f)
		{
			// Overshoot carries into the next leg. With a 10-unit leg and m_Dist at 12, the next
			// leg starts 2 units along instead of losing the excess.
			m_Dist -= dd;
			m_Cur++;
			if(m_Cur >= m_PathList.Length)
			{
				m_Cur = 0;
			}

			SetNextPath();
		}
	}

	// Update is called once per frame
	void Update ()
	{
		PathMoveProc();
	}
}
