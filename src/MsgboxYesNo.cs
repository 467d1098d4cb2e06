/*
 * Shows a yes/no message box. It draws a dimmed backdrop, a window and buttons from GUITextures in
 * pixel space, then draws the message and the button captions under a GUI matrix scaled from
 * GamePlay's reference size. Update polls each button's MyExButton and latches the result once: 1
 * for yes, 0 for no. IsYes and IsNo read that result, and YesNoCancel resets it to -1 so polling
 * starts again. Button captions come from GamePlay.GetMsgStr by index.
 */
using UnityEngine;

public class MsgboxYesNo : MonoBehaviour {
	public	GUITexture	m_BtnYes;
	public	GUITexture	m_BtnNo;
	public	GUITexture	m_BgBlack;
	public	GUITexture	m_BgWindow;
	public	Font		m_Font;
	public	Font		m_FontButton;
	
	private	int			m_Result = -1;		// 결과 체크
	
	private	Texture2D	m_DrawImg;
	/// <summary>
	/// These are the default caption indices passed to GetMsgStr; SetText can replace them.
	/// </summary>
	private	int			m_TextYesIndex = 52;
	private	int			m_TextNoIndex = 53;
	private	string		m_TextStr = string.Empty;
	private	Color		m_ColorAlpha = new Color(1,1,1,0.5f);
	private	Rect		m_DrawRect = new Rect(0,0,1,1);
	
	// Use this for initialization
	void Start () {
	
	}
	public string GetTextStr() {
		return m_TextStr;
	}
	
	/// <summary>
	/// A negative index leaves the current caption index unchanged.
	/// </summary>
	public void SetText( string str, int textYesIndex = -1, int textNoIndex = -1 ) {
		if(textYesIndex>=0) {
			m_TextYesIndex = textYesIndex;
		}
		if(textNoIndex>=0) {
			m_TextNoIndex = textNoIndex;
		}
		// Literal backslash-n sequences in the text become real line breaks.
		m_TextStr = str.Replace("\\n","\n");	
	}
	
	public void DrawOverGUI() {
		if(m_BgBlack!=null) {
			// The backdrop is drawn at half alpha; white is set again so the rest is drawn opaque.
			GUI.color = m_ColorAlpha;
			DrawTextureSub(m_BgBlack);
		}
		GUI.color = Color.white;
		DrawTextureSub(m_BgWindow);
		DrawTextureSub(m_BtnYes);
		DrawTextureSub(m_BtnNo);
	}
	
	void DrawTextureSub(GUITexture tex) {
		if(tex==null) {
			return;
		}
		float	x = tex.transform.position.x * Screen.width;
		// A viewport fraction becomes GUI pixels with y flipped, as the GUI origin is at the top.
		float	y = (1-tex.transform.position.y) * Screen.height;

		x += tex.pixelInset.x;
		y += tex.pixelInset.y;
		GUI.DrawTexture(new Rect(x,y,tex.pixelInset.width,tex.pixelInset.height),tex.texture);	
	}		
	
	void OnGUI() {
		// A depth of -320 draws in front of GUI that uses a higher depth.
		GUI.depth = -320;
		Font 	oriFont = GUI.skin.font;
		Color	oriColor = GUI.skin.label.normal.textColor;
		TextAnchor	oriAlign = GUI.skin.label.alignment;
		DrawOverGUI();

		Vector3 	s = Vector3.zero;
		float	ox = GamePlay.m_MyGUIScaleXL;
		float	oy = GamePlay.m_MyGUIScaleYL;
		// A reference width of 960 on a 1920 screen gives 2, so the text rects below use reference
		// units.
		s.x = Screen.width / ox;
		s.y = Screen.height / oy;
		s.z = 1;
        Matrix4x4 		matrix = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, s);
		DrawMsgStr(ox, oy);
		if(m_DrawImg!=null) {
        	// m_DrawRect is also in reference units, since it is drawn under the scaled matrix.
        	GUI.DrawTexture(m_DrawRect,m_DrawImg);
		}
		
		GUI.skin.font = oriFont;
		GUI.skin.label.normal.textColor = oriColor;
		GUI.skin.label.alignment = oriAlign;
        GUI.matrix = matrix;
	}
	
	public void SetDrawTexture( Texture2D drawImg, float x, float y, float xl, float yl ) {
		m_DrawRect = new Rect(x,y,xl,yl);
		m_DrawImg = drawImg;
	}

	public void DrawMsgStr(float oriWidth, float oriHeight) {
		float	x = 0;
		float	y = 0.2f;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.font = m_Font;
		// The message spans the full width, from 20% to 58% of the height.
		GUI.Label(new Rect(x*oriWidth,y*oriHeight,1*oriWidth,0.38f*oriHeight), m_TextStr );
		GUI.skin.font = m_FontButton;
		if(m_BtnYes!=null) {
			// The caption is full width and centred on the button. A button at (0.3, 0.25) with a
			// 960x640 reference gives a rect at x -192, y 416, 960 by 128, centred at (288, 480).
			GUI.Label(new Rect( (m_BtnYes.transform.position.x - 0.5f)*oriWidth, (1f-m_BtnYes.transform.position.y - (0.1f))*oriHeight, 1f*oriWidth, 0.2f*oriHeight ), 
					  Camera.main.GetComponent<GamePlay>().GetMsgStr(m_TextYesIndex));
		}
		if(m_BtnNo!=null) {
			GUI.Label(new Rect( (m_BtnNo.transform.position.x - 0.5f)*oriWidth, (1f-m_BtnNo.transform.position.y - (0.1f))*oriHeight, 1f*oriWidth, 0.2f*oriHeight ), 
					  Camera.main.GetComponent<GamePlay>().GetMsgStr(m_TextNoIndex));
		}		
	}
	
	// Update is called once per frame
	void Update () {
		// Once a result is latched, no clicks are read until YesNoCancel.
		if(m_Result>=0) {
			return;
		}
		// 버튼 눌렸는지 체크
		if(m_BtnYes.GetComponent<MyExButton>().IsBtnClicked()) {
			m_Result = 1;
			return;	
		}
		if(m_BtnNo!=null && m_BtnNo.GetComponent<MyExButton>().IsBtnClicked()) {
			m_Result = 0;
			return;	
		}
	}
	
	// 취소
	public void YesNoCancel() {
		m_Result = -1;
	}
	// Yes
	public bool IsYes() {
		if(m_Result==1) {
			return true;	
		}
		return false;
	}
	// No
	public bool IsNo() {
		if(m_Result==0) {
			return true;	
		}
		return false;
	}
}
