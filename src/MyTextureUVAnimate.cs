/*
 * Scrolls the main texture of the renderer's material by adding m_SpeedU and m_SpeedV per second,
 * scaled by m_ScaleValue, to offset each frame. Stop and Play only pause and resume, keeping the
 * accumulated offset.
 */
using UnityEngine;

public class MyTextureUVAnimate : MonoBehaviour
{
	public float	m_SpeedU = 0.1f;
	public float	m_SpeedV = 0.0f;

	public bool		m_bStop = false;

	public Vector2	offset = Vector2.zero;

	private float		m_ScaleValue	= 1.0f;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void SetScaleValue(float v)
	{
		m_ScaleValue = v;
	}

	public void Stop()
	{
		m_bStop = true;
	}

	public void Play()
	{
		m_bStop = false;
	}

	// Update is called once per frame
	void Update ()
	{
		if(m_bStop == false)
		{
			float vx = Time.deltaTime*m_SpeedU;
			vx *= m_ScaleValue;
	
			float vy = Time.deltaTime*m_SpeedV;
			vy *= m_ScaleValue;
	
			offset.x += vx;
			offset.y += vy;
	
			renderer.material.SetTextureOffset("_MainTex", offset);
		}
	}
}
