/*
 * Flies an object along an arc between two screen points: MoveStart places it and starts a 0-to-1
 * tween, each update sets its position, and completion marks it done and deactivates it.
 */
using UnityEngine;

public class GemMove : MonoBehaviour
{
	// Use this for initialization
	
	Vector3 m_StartPos = Vector3.zero;
	Vector3 m_EndPos = Vector3.zero;
	bool m_bMoveComplete ;
	
	void Start ()
	{
	
	}
	
	void onUpdateGemValue(float v)
	{
		Vector3 lerpPos;
		lerpPos = Vector3.Lerp(m_StartPos, m_EndPos, v);
				
		// Adds a hump that peaks at v = 0.5, 10 units up in the middle and none at either end.
		float upV = Mathf.Sin(180f * v * Mathf.Deg2Rad);
		Vector3 addPosY = new Vector3(0, 10f*upV, 0);
		
		transform.position = lerpPos+addPosY;
	}
	
	void onCompleteGemMove()
	{
		m_bMoveComplete = true;
		
		gameObject.SetActive(false);
	}
	
	public bool IsMoveComplete()
	{
		return m_bMoveComplete;
	}
	
	public void MoveStart(float x, float y, Vector3 endPos, float delayTime=0, float moveTime = 0.6f)
	{
		// x and y are screen fractions (0.5 is the centre), while endPos is already in pixels; the
		// two points are taken at different depths, 20 and 90.
		Vector3 pos = new Vector3(x*Screen.width, y*Screen.height, 20);
		
		m_StartPos = Camera.main.GetComponent<GamePlay>().m_UICamera.ScreenToWorldPoint(pos);
		
		pos.Set(endPos.x, endPos.y, 90);
		m_EndPos = Camera.main.GetComponent<GamePlay>().m_UICamera.ScreenToWorldPoint(pos);
		
		gameObject.transform.position = m_StartPos;
		
		iTween.ValueTo (gameObject, iTween.Hash ("delay", delayTime,"from" , 0, "to", 1,  "onCompletetarget", gameObject, "onUpdatetarget", gameObject, "onUpdate", "onUpdateGemValue", "onComplete", "onCompleteGemMove", "time", moveTime, "easetype", iTween.EaseType.linear));	
	}
}
