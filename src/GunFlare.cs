/*
 * Plays a muzzle flash. FlareOn picks a random texture, size and alpha, then starts a 1-to-0
 * tween. Each update shrinks the scale object and fades the plane's _TintColor, and
 * onCompleteFlare clears the color. Update keeps the flare facing the main camera while m_bLook is
 * set.
 */
using UnityEngine;

public class GunFlare : MonoBehaviour
{
	public GameObject m_ScaleGameObject;
	public GameObject m_Plane;
	public Texture2D[] m_Texures;
	
	public float m_T = 0.25f;
	public bool m_bLook = true;
	
	public float m_ColorAlpha = 0.5f;
	public float m_ColorAlphaVari = 0.1f;
	
	public float m_VMin = 0.4f;
	public float m_VMinVari = 0.2f;
	public float m_VMax = 1.1f;
	public float m_VMaxVari = 0.2f;
	float m_V = 1f;
	/// <summary>
	/// m_V is the starting scale, m_VL how much it shrinks over the tween, and m_AL the starting
	/// alpha.
	/// </summary>
	float m_VL;
	float m_AL;
	
	Color m_Color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	Vector3 m_Scale = Vector3.zero;
	// Use this for initialization
	void Start()
	{
	}
	
	public void FlareOn()
	{
		if( m_Texures.Length > 0 )
		{
			int rnd = Random.Range(0, m_Texures.Length);
			
			m_Plane.renderer.material.mainTexture = m_Texures[rnd];
		}
		
		// m_V
		float vMin = m_VMin;
		if( m_VMinVari > 0 )
		{
			vMin += Random.Range(0f, m_VMinVari);
		}
		
		float vMax = m_VMax;
		if( m_VMaxVari > 0 )
		{
			vMax += Random.Range(0f, m_VMaxVari);
		}
		
		// With no variance, 0.4 and 1.1 give a shrink of 0.7, so the flare scales from 1.1 down to
		// 0.4; if vMax is not above vMin, the shrink is 0.01.
		m_VL = 0.01f;
		if( vMax < 0.1f ) vMax = 0.1f;
		
		if( vMax > vMin )
		{
			m_VL = vMax-vMin;
		}
		
		m_V = vMax;
		
		
		// alpha
		float alpha = m_ColorAlpha;
		if( m_ColorAlphaVari > 0 )
		{
			alpha += Random.Range(0f, m_ColorAlphaVari);
		}
		m_AL = alpha;
		
		m_Color.a = alpha;
		m_Plane.renderer.material.SetColor("_TintColor", m_Color);

		
		float time = m_T;
		
		m_Scale.Set(m_V, 1f, m_V);
		m_ScaleGameObject.transform.localScale = m_Scale;
		
		iTween.ValueTo (gameObject, iTween.Hash ("from", 1, "to", 0,  "onCompletetarget", gameObject, "onUpdatetarget", gameObject, "onUpdate", "onUpdateFlare", "onComplete", "onCompleteFlare", "time" , time, "easetype", iTween.EaseType.easeOutExpo));	
		
	}
	
	void onUpdateFlare(float v)
	{
		m_Color.a = m_AL*v;
		m_Plane.renderer.material.SetColor("_TintColor", m_Color);
		
		// v = 1 gives scale m_V and v = 0 gives m_V - m_VL, which is vMin.
		v = m_VL-(m_VL*v);
		m_Scale.Set(m_V-v, 1f, m_V-v);
		m_ScaleGameObject.transform.localScale = m_Scale;
	}
	
	void onCompleteFlare()
	{
		m_Color.a = 0;
		m_Plane.renderer.material.SetColor("_TintColor", m_Color);
	}
	
	// Update is called once per frame
	void Update()
	{
		if( m_bLook )
		{
			transform.LookAt(Camera.main.transform.position);
		}
	}
}
