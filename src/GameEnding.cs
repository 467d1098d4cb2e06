/*
 * Plays an ending intro in which the background slides in from the left while the texture's scale
 * is tweened in two stages, and then the texture's frame animation starts.
 */
using UnityEngine;

public class GameEnding : MonoBehaviour {
	public GUITexture m_Tex;
	public GUITexture m_BgImage;
	
	// Use this for initialization
	void Start () 
	{
		m_BgImage.transform.position = new Vector3(-1.0f, 0 , 0);
		m_Tex.transform.localScale = new Vector3(-0.5f, -0.2f, 1);
		
		float animTime = 0.4f;
		// iTween calls the onComplete method by name on this object. If onCompleteGameScoreWin or
		// onCompleteGameScoreWin2 is renamed without updating these strings, the chain silently
		// stops.
		iTween.ScaleTo(m_Tex.gameObject, iTween.Hash("onCompletetarget", this.gameObject , "onComplete", "onCompleteGameScoreWin", "x" , 0.3f, "time", animTime, "easetype", iTween.EaseType.easeInExpo));
		iTween.MoveTo(m_BgImage.gameObject, iTween.Hash("x" , 0, "time", 1.0f , "easetype", iTween.EaseType.linear));			
	}
	
	void onCompleteGameScoreWin()
	{
		float animTime = 0.2f;
		iTween.ScaleTo(m_Tex.gameObject, iTween.Hash("onCompletetarget", this.gameObject , "onComplete", "onCompleteGameScoreWin2", "x" , 0 ,"y" , 0, "time", animTime, "easetype", iTween.EaseType.easeOutElastic));		
	}
	
	void onCompleteGameScoreWin2()
	{
		m_Tex.GetComponent<MyTextureAnimate>().Play(true);
	}
}
