/*
 * At start, fades the black GUITexture to 40% alpha over 0.8 seconds.
 */
using UnityEngine;

public class EffBlackBg : MonoBehaviour {

	public GUITexture m_GImgBlack;

	void Start () {
		float dt = 0.8f;		
		iTween.FadeTo(m_GImgBlack.gameObject, iTween.Hash(
			"alpha",0.4f,
			"time", dt,
			"easetype",iTween.EaseType.linear));
	}
}
