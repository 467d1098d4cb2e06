/*
 * Plays the win banner's pop: the texture starts at scale (-0.5, -0.2) and grows its x to 0.3 over
 * 0.4 s, then springs x and y to 0 with an elastic ease over 0.2 s.
 */
using UnityEngine;

public class GameScoreWin : MonoBehaviour
{
	public GUITexture m_Tex;
	
	// Use this for initialization
	void Start ()
	{
		m_Tex.transform.localScale = new Vector3(-0.5f, -0.2f, 1f);
		float moveTime = 0.4f;
		
		iTween.ScaleTo(m_Tex.gameObject, iTween.Hash("onCompletetarget", gameObject, "onComplete", "onCompleteGameScoreWin", "x", 0.3f, "time", moveTime, "easetype", iTween.EaseType.easeInExpo));
	}
	
	void onCompleteGameScoreWin()
	{
		float moveTime = 0.2f;
		iTween.ScaleTo(m_Tex.gameObject, iTween.Hash("onCompletetarget", gameObject, "onComplete", "onCompleteGameScoreWin2", "x", 0, "y", 0, "time", moveTime, "easetype", iTween.EaseType.easeOutElastic));
	}
	
	void onCompleteGameScoreWin2()
	{
	}
}
