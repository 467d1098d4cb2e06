/*
 * Full-screen fade overlay used as a door between UI steps. DoorOpen fades from opaque to clear
 * and DoorClose from clear to opaque, each over 0.5 s through iTween. When the tween ends, the
 * caller's object is sent onCompleteDoorOpened, or onCompleteDoorClosed with the stored UIStep.
 * OnGUI draws the overlay every frame at the current alpha, scaled from the GamePlay virtual
 * resolution to the screen.
 */
using UnityEngine;

public class UIDoor : MonoBehaviour
{
	public Texture2D m_TexBlack;
	
	public Texture2D m_ImgLoading;
	
	private float m_AlphaV = 0;
	
	private GameObject m_TargetGameObject = null;
	
	private UIStep m_Step;
	
	public int m_GuiDepth = -200;
	
	private Color m_Color = Color.white;
	
	void Start ()
	{
	
	}
	
	/// <summary>
	/// Receives each tweened alpha, which DrawMyGUI reads on the next OnGUI.
	/// </summary>
	void onUpdateFadeValue(float v)
	{
		m_AlphaV = v;
	}
	
	void onCompleteFadeOpen()
	{
		m_AlphaV = 0;
		
		m_TargetGameObject.SendMessage("onCompleteDoorOpened");
	}
	
	void onCompleteFadeClose()
	{
		m_AlphaV = 1;
		// SendMessage without options requires a receiver, so Unity logs an error if the target
		// has no onCompleteDoorClosed method.
		m_TargetGameObject.SendMessage("onCompleteDoorClosed",m_Step);
	}
	
	public void DoorOpen(GameObject gobj)
	{
		m_TargetGameObject = gobj;
		
		m_AlphaV = 1;
		
		float _time = 0.5f;
		iTween.ValueTo(gameObject,
			iTween.Hash(
			"from",1,
			"to",0,
			"onCompletetarget",gameObject,
			"onUpdatetarget",gameObject,
			"onUpdate","onUpdateFadeValue",
			"onComplete","onCompleteFadeOpen",
			"time",_time,
			"easetype",iTween.EaseType.linear));
	}
		
	public void DoorClose(GameObject gobj,UIStep step)
	{
		m_TargetGameObject = gobj;
		m_Step = step;
		
		m_AlphaV = 0;
		
		float _time = 0.5f;
		iTween.ValueTo(gameObject,
			iTween.Hash(
			"from",0,
			"to",1,
			"onCompletetarget",gameObject,
			"onUpdatetarget",gameObject,
			"onUpdate","onUpdateFadeValue",
			"onComplete","onCompleteFadeClose",
			"time",_time,
			"easetype",iTween.EaseType.linear));
	}
	
	void DrawMyGUI()
	{
		float __ScreenWidth = GamePlay.m_MyGUIScaleXL;
		float __ScreenHeight = GamePlay.m_MyGUIScaleYL;
		
		GUI.skin.label.alignment 
			= TextAnchor.MiddleRight;
		
		m_Color.a = m_AlphaV;
		GUI.color = m_Color;
		
		// The loading image replaces the black fill only while closing toward Play and while the
		// current step has not yet become Play.
		if ( GamePlay.m_CurUIStep != UIStep.Play 
			&& m_Step == UIStep.Play )
		{

			GUI.DrawTexture(
				new Rect(0,0,__ScreenWidth,__ScreenHeight),	
				m_ImgLoading);

		}
		else
		{

			GUI.DrawTexture(
				new Rect(0,0,__ScreenWidth,__ScreenHeight),	
				m_TexBlack);



		}
		
	}
	
	void OnGUI()
	{
		
		// A lower GUI.depth draws on top of other OnGUI scripts, so -200 keeps the fade above UI
		// with higher depths.
		GUI.depth = m_GuiDepth;
		Vector3 scaleVec = new Vector3();
		float __ScreenWidthL = GamePlay.m_MyGUIScaleXL;
		float __ScreenHeightL = GamePlay.m_MyGUIScaleYL;
		
		// Maps virtual GUI units to pixels: a screen twice the virtual width gives an x scale of
		// 2.
		scaleVec.x = Screen.width / __ScreenWidthL;
		scaleVec.y = Screen.height / __ScreenHeightL;
		scaleVec.z=1;
		
		//backup original state:
		Matrix4x4  svMat=GUI.matrix;
		Font svFont=GUI.skin.font;
		Color svFontColor=GUI.skin.label.normal.textColor;
		
		TextAnchor _svTextAnchor = GUI.skin.label.alignment;
		
		//every time we change gui scaling, we should restore it's original:
		GUI.matrix= Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scaleVec);
		
		
		DrawMyGUI();
		
		
		//restore backuped originals:
		GUI.matrix=svMat;
		GUI.skin.font=svFont;
		GUI.skin.label.normal.textColor=svFontColor;
		GUI.skin.label.alignment = _svTextAnchor;
	}
}
