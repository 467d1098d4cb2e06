/*
 * Hides the given button, waits, then shows the given image laid over the button's texture. It
 * collapses the image's vertical scale to zero while fading it out, then re-enables the button and
 * destroys itself. Appear stores the button, which the coroutine and the completion callback read
 * later.
 */
using UnityEngine;
using System.Collections;

public class AppearButton : MonoBehaviour {

	public GUITexture m_Texture;
	private GameObject m_ActionBtn;
	private Color m_Color = Color.white;

	void Start(){
	}

	public void Appear(GameObject btn,Texture2D img,float delayTime = 0,float appearTime = 0.3f){
		m_ActionBtn = btn;
		m_Texture.texture = img;
		m_ActionBtn.SetActive (false);
		if (delayTime <= 0) delayTime = 0.001f;
		m_Texture.gameObject.SetActive (false);
		StartCoroutine (AppearSub (delayTime, appearTime));
	}

	IEnumerator AppearSub(float delayTime,float appearTime){
		yield return new WaitForSeconds (delayTime);
		m_Texture.gameObject.SetActive (true);
		GUITexture btnTex = m_ActionBtn.GetComponent<MyExButton>().m_TexButton;
		// Copying the inset and position makes the overlay cover the button's texture exactly.
		m_Texture.pixelInset = new Rect(btnTex.pixelInset.x,btnTex.pixelInset.y,btnTex.pixelInset.width,btnTex.pixelInset.height);
		m_Texture.transform.position = new Vector3(btnTex.transform.position.x,btnTex.transform.position.y,btnTex.transform.position.z);
		m_Texture.transform.localScale = new Vector3(m_Texture.transform.localScale.x,-0.04f,m_Texture.transform.localScale.z);

		iTween.ScaleTo (m_Texture.gameObject,
		                iTween.Hash (
			"islocal",true,
			"y",0,
			"time",appearTime,
			"easetype",iTween.EaseType.easeOutExpo));

		// iTween calls the update and completion methods by name on this object, so renaming them
		// stops the fade.
		iTween.ValueTo (this.gameObject, iTween.Hash (
			"from",1,
			"to",0,
			"onCompletetarget",this.gameObject,
			"onUpdate", "onUpdateAppearButton1",
			"onComplete", "onCompleteAppearButton1",
			"time",appearTime, 
			"easetype", iTween.EaseType.linear));
	}

	void onUpdateAppearButton1(float v){
		m_Color.a = v;
		m_Texture.color = m_Color;
	}

	void onCompleteAppearButton1(){
		m_ActionBtn.SetActive (true);
		Destroy(gameObject);
	}
}
