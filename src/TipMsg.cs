/*
 * Shows a timed tip bar, fits its background around the message text, and hides the bar when the
 * time runs out.
 */
using UnityEngine;

public class TipMsg : MonoBehaviour
{
	
	public GameObject m_MsgBar;
	
	public GUITexture m_GuiBar;
	
	public GUIText m_TextMsg;
	
	private float m_ShowTime = 0.0f;
	
	void Awake()
	{
		m_MsgBar.SetActive(false);
	}
	
	void Start ()
	{
	
	}
	
	/// <summary>
	/// Calling again replaces the text and restarts the countdown.
	/// </summary>
	public void ShowTipMsg(string msg,
		float showTime = 5)
	{
		m_ShowTime = showTime;
		m_MsgBar.SetActive(true);
		
		m_TextMsg.text = msg;
		
		ResetText();
	}
	
	/// <summary>
	/// Sizes the bar to the text's screen rect plus 10 px on every side, centred on the anchor:
	/// 200×30 text gives the inset (-110, -25, 220, 50).
	/// </summary>
	void ResetText()
	{
		float wid, hei, posOfsX, posOfsY;
		Rect r=m_TextMsg.GetScreenRect();
		
		wid = r.width;
		hei = r.height;
		
		float ofsMarginX = 10.0f;
		float ofsMarginY = 10.0f;
		//centered:
		posOfsX=(-wid)*0.5f;
		posOfsY=(-hei)*0.5f;
		
		posOfsX -= ofsMarginX;
		posOfsY -= ofsMarginY;
		wid += ofsMarginX * 2;
		hei += ofsMarginY * 2;
		
		m_GuiBar.pixelInset = new Rect(posOfsX,posOfsY,wid,hei);
	}
	
	
	void Update ()
	{
		if ( m_MsgBar.activeSelf )
		{
			m_ShowTime -= Time.deltaTime;
			if ( m_ShowTime <= 0.0f )
			{
				m_MsgBar.SetActive(false);
			}
		}
	}
}
