/*
 * Account info window. Start picks which account buttons are visible for the current build and
 * guest state, then plays a two-stage pop-in that reveals the extra controls when it finishes.
 * OnGUI draws the info labels in a virtual resolution scaled to the screen, skips drawing while a
 * message box is open, and restores the GUI matrix, font, text colour and alignment it changes.
 */
using UnityEngine;

public class UIMyInfo : MonoBehaviour
{
	public GameObject m_BtnClose;
	public Font m_FontName;
	public Font m_FontName2;
	
	public GameObject m_BtnLogout;
	public GameObject m_BtnUnregist;
	public GameObject m_BtnServerDataRepair;
	
	public GameObject m_Etc;
	
	public GameObject m_Window1;
	
	void Start ()
	{
		bool bShowRepair = false;
		// For the build compared here, only a guest loses the unregister button; all other builds
		// hide both logout and unregister for everyone.
		if ( GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild
			 == GameBuild.GameBuildKakao )
		{
			if ( GamePlay.IsGuest() )
			{
				m_BtnUnregist.SetActive(false);
			}
			
		}
		else
		{
			
			m_BtnLogout.SetActive(false);
			m_BtnUnregist.SetActive(false);
			
			if ( ! GamePlay.IsGuest() )
			{
				bShowRepair = true;
			}
			// This assignment runs after the guest check, so outside Kakao bShowRepair is false and
			// the repair button stays hidden.
			bShowRepair = false;
		}
		
		m_BtnServerDataRepair.SetActive(bShowRepair);
		
		ShowWindowProc();
	}
	/// <summary>
	/// The window starts at -0.5 scale on x and y. It grows x to 0 in 0.1 s, then y to 0 in 0.2 s
	/// with an elastic ease. The last callback snaps the scale to exact zeros and shows m_Etc, so
	/// the controls stay hidden until the pop-in ends.
	/// </summary>
	void ShowWindowProc()
	{
		float _value = -0.5f;
		m_Window1.transform.localScale = new Vector3(_value,_value,m_Window1.transform.localScale.z);
		
		m_Etc.SetActive(false);
		
		float _time = 0.1f;
		
		iTween.ScaleTo(m_Window1,
			iTween.Hash(
			"islocal",true,				
			"onCompletetarget",gameObject,
			"onComplete","onCompleteWindowShow1",
			"x",0,
			"time",_time,
			"easetype",iTween.EaseType.easeOutExpo
			));
		
	}
	
	void onCompleteWindowShow1()
	{
		float _time = 0.2f;
		
		iTween.ScaleTo(m_Window1,
			iTween.Hash(
			"islocal",true,				
			"onCompletetarget",gameObject,
			"onComplete","onCompleteWindowShow2",
			"y",0,
			"time",_time,
			"easetype",iTween.EaseType.easeOutElastic
			));
	}
	
	void onCompleteWindowShow2()
	{
		m_Window1.transform.localScale = new Vector3(0,0,m_Window1.transform.localScale.z);
		m_Etc.SetActive(true);
	}
	
	/// <summary>
	/// Layout in virtual units: right-aligned headings sit on the left and left-aligned values
	/// start 580 units right of the 165 base. The top offset steps 220 → 260 → 300, so the
	/// build-only heading sits at y 260 and the shared row at y 300, with further build-only rows
	/// 60 apart at 360 and 420.
	/// </summary>
	void DrawMyGUI()
	{
		GUI.skin.label.alignment = TextAnchor.MiddleRight;
		GUI.skin.font = m_FontName;
		GUI.skin.label.normal.textColor = Color.white;
		
		float myInfoLeftOfs = 165;
		float myInfoTopOfs = 220;
		float myInfoWidth = 180;
		float myInfoHeight = 40;
		float line = 60;
		
		GUI.skin.font = m_FontName;
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		
		myInfoTopOfs += myInfoHeight;
		
		if ( GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild
			== GameBuild.GameBuildKakao )
		{
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			GUI.skin.font = m_FontName2;
			GUI.Label(
				new Rect(
				myInfoLeftOfs + 50,
				myInfoTopOfs,
				myInfoWidth,myInfoHeight),
				Camera.main.GetComponent<GamePlay>().GetMsgStr(38));
			
		}
		
		myInfoTopOfs += myInfoHeight;
		
		GUI.skin.label.alignment = TextAnchor.MiddleRight;
		GUI.skin.font = m_FontName2;
		GUI.Label(
			new Rect(
			myInfoLeftOfs + 150,
			myInfoTopOfs,
			myInfoWidth*2,myInfoHeight),
			Camera.main.GetComponent<GamePlay>().GetMsgStr(88));
		
		if ( GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild
			== GameBuild.GameBuildKakao )
		{
			GUI.Label(
				new Rect(
				myInfoLeftOfs + 150,
				myInfoTopOfs + line,
				myInfoWidth*2,myInfoHeight),
				
				Camera.main.GetComponent<GamePlay>().GetMsgStr(109));
			
			GUI.Label(
				new Rect(
				myInfoLeftOfs + 150,
				myInfoTopOfs + line*2,
				myInfoWidth*2,myInfoHeight),
				"Game Version");
		}
		
		GUI.skin.font = m_FontName;
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		
		// The contact text in the value column differs by build; user id and app version appear
		// only in the build checked here.
		if ( GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild
			== GameBuild.GameBuildKakao )
		{
		GUI.Label(
			new Rect(
			myInfoLeftOfs + 580,
			myInfoTopOfs,
			myInfoWidth*3,myInfoHeight),
			"support-kakao@game.example");
		}
		else
		{
			GUI.Label(
				new Rect(
				myInfoLeftOfs + 580,
				myInfoTopOfs,
				myInfoWidth*3,myInfoHeight),
				"support@game.example");	
		}
		
		if ( GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild
			== GameBuild.GameBuildKakao )
		{
			GUI.Label(
				new Rect(
				myInfoLeftOfs + 580,
				myInfoTopOfs + line,
				myInfoWidth*3,myInfoHeight),
				GamePlay.m_UserId);
			
			GUI.Label(
				new Rect(
				myInfoLeftOfs + 580,
				myInfoTopOfs + line*2,
				myInfoWidth*3,myInfoHeight),
				GamePlay.m_AppVer);
		}
		
		
	}
	
	void OnGUI()
	{
		// While GamePlay reports an open message box, this window draws nothing.
		if ( Camera.main.GetComponent<GamePlay>().IsMsgBoxOn() )
		{
			return;	
		}
		
		Vector3 scaleVec = new Vector3();
		float __ScreenWidthL = GamePlay.m_MyGUIScaleXL;
		float __ScreenHeightL = GamePlay.m_MyGUIScaleYL;
		
		// Uses the same virtual-to-screen scaling as UIDoor: Screen.width over m_MyGUIScaleXL, and
		// likewise for height.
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
