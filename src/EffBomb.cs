/*
 * Fades the white screen texture to transparent over half a second, then onCompleteEffBomb
 * destroys this effect object.
 */
using UnityEngine;

public class EffBomb : MonoBehaviour {

	public GUITexture m_TexWhiteScr;

	void Start () {
		float dt = 0.5f;
		iTween.FadeTo(m_TexWhiteScr.gameObject, iTween.Hash(
			"onCompletetarget",this.gameObject,
			"onComplete","onCompleteEffBomb",
			"alpha",0f,
			"time",dt,
			"easetype",iTween.EaseType.easeOutExpo));
	}

	void onCompleteEffBomb(){
		Destroy (this.gameObject);
	}
}
