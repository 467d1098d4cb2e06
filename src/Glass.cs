/*
 * Shows a damage flash. SetDamageEffect reactivates the object and puts a random crack texture at
 * a random spot, then runs a 1-to-0 tween. Its updates fade both textures, and its completion
 * hides the object again.
 */
using UnityEngine;

public class Glass : MonoBehaviour {

	// Use this for initialization
	public GUITexture m_TexGlass;
	public GUITexture m_TexRedScr;
	public Texture2D[] m_GlassImages;
	private Color m_Color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	
	void Start () {
	
	}
	
	public void SetDamageEffect()
	{
		if( gameObject.activeSelf == false )
		{
			gameObject.SetActive(true);
		}
		
		m_Color.a = 0.5f;
		
		float time = 0.8f;
		
		if( m_TexGlass != null )
		{
			if( m_GlassImages.Length > 0 )
			{
				int rnd = Random.Range(0, m_GlassImages.Length);
				m_TexGlass.texture = m_GlassImages[rnd];
			}
			
			// GUITexture positions are viewport fractions, so the crack lands in the middle 40% of
			// the screen on each axis.
			float vX = Random.Range(0.3f, 0.7f);
			float vY = Random.Range(0.3f, 0.7f);
			
			m_TexGlass.transform.position = new Vector3(vX, vY, transform.position.z);
			
			m_TexGlass.color = m_Color;
		}
		
		m_TexRedScr.transform.localScale = new Vector3(0,0,m_TexRedScr.transform.localScale.z);
		m_TexRedScr.color = m_Color;
		
		iTween.ValueTo (gameObject, iTween.Hash("onCompletetarget", gameObject, "onComplete", "onCompleteGlass", "onUpdateTarget", gameObject, "onUpdate", "onUpdateGlass", "from" , 1, "to", 0, "time", time, "easetype", iTween.EaseType.easeOutQuad));	
	}
	
	void onUpdateGlass(float v)
	{
		m_Color.a = v*0.5f;
		
		if( m_TexGlass != null )
		{
			m_TexGlass.color = m_Color;
		}
		m_TexRedScr.color = m_Color;
		
		// The red overlay grows as it fades: at v = 0.5 alpha is 0.25 and scale is 0.2, and it
		// ends at scale 0.4 with alpha 0.
		v = 1f-v;
		v = v * 0.4f;
		
		m_TexRedScr.transform.localScale = new Vector3(v, v, m_TexRedScr.transform.localScale.z);
	}
	
	void onCompleteGlass()
	{
		gameObject.SetActive(false);
	}
}
