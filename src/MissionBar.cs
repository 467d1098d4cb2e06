/*
 * Plays a stage intro banner and then starts the round. Start shrinks the background's width with
 * a tween, and onCompleteMission1 then shrinks its height. After that, onCompleteMission runs as a
 * step loop: each step re-arms itself through a short ValueTo tween. The loop first plays a sound,
 * then types m_MissionStr one character per step, then blinks the stage number. It ends with a
 * fade and stretch whose completion calls RoundStart, which either shows the help object (polled
 * in Update) or finishes at once through RoundStartSub.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionBar : MonoBehaviour {

	public GameObject	m_Etc;
	public GUITexture	m_Bg;
	public GUIText		m_TextTitle;
	public GUIText		m_TextCount;
	int		m_N;
	bool	m_bShowMission;
	bool	m_bShowCount;
	string	m_MissionStr = string.Empty;
	string	m_MissionCount = string.Empty;
	GameObject m_GameHelp;

	void Start(){
		SetMission();
		transform.position = new Vector3(0.5f,0.8f,0f);
		m_Bg.transform.localScale = new Vector3(-0.8f,-0.05f,m_Bg.transform.localScale.z);
		iTween.ScaleTo(m_Bg.gameObject,iTween.Hash("islocal",true,"onCompletetarget",gameObject,"onComplete","onCompleteMission1" ,"x",0,"time",0.6f,"easetype",iTween.EaseType.easeInExpo));
	}

	/// <summary>
	/// m_MissionStr is consumed character by character in onCompleteMission, so calling this again
	/// restores the full title text; the stage number shown is zero-based m_Stage plus one.
	/// </summary>
	public void SetMission(){
		int strid = 119;
		if(GameFly.m_GameMission == GameMission.BossKill) strid = 121;
		if(GameFly.m_GameMission == GameMission.Survive) strid = 120;

		m_MissionStr = "STAGE";
		int stage = GameFly.m_Stage+1;
		m_MissionCount = stage.ToString();
	}

	void onCompleteMission1(){
		// Chained from the width tween; its completion enters the onCompleteMission step loop.
		iTween.ScaleTo(m_Bg.gameObject,iTween.Hash("islocal",true,"onCompletetarget",gameObject,"onComplete","onCompleteMission" ,"y",0,"time",0.4f,"easetype",iTween.EaseType.easeOutExpo));
	}

	void ShowCount(){
		// m_N even shows the number and odd blanks it, so each step toggles the text and makes it
		// blink.
		if(m_N%2 == 0){
			m_TextCount.text = m_MissionCount;
		}else{
			m_TextCount.text = string.Empty;
		}
	}

	void RoundStartSub(){
		GamePlay.m_bRoundStart = true;
		gameObject.SetActive(false);
	}
	void RoundStart(){
		GamePlay.m_GameFly.GetComponent<GameFly>().ShowPlayUI(true,false);
		// The help flag is cleared and saved first, so the help screen appears only once; Update
		// then waits for it before RoundStartSub runs.
		if(GamePlay.m_bSetupHelp){
			GamePlay.m_bSetupHelp = false;
			GamePlay.SaveGameSetup();
			m_GameHelp = (GameObject)Instantiate(Resources.Load("GameHelp",typeof(GameObject)));
		}else{
			RoundStartSub();
		}
	}

	void onCompleteMission3(){
		RoundStart();
	}

	/// <summary>
	/// Each call is one step lasting t seconds (0.07 by default). For "STAGE" that is one sound
	/// step, five typing steps, one step that switches to the count, and ten blink steps.
	/// </summary>
	void onCompleteMission(){
		float t = 0.07f;

		if(m_bShowMission){
			if(m_bShowCount){
				m_N++;
				ShowCount();
				// At m_N 10 the blinking stops; the return skips re-arming the step tween, so
				// onCompleteMission3 alone carries on.
				if(m_N >= 10){
					m_TextCount.text = m_MissionCount;
					m_TextTitle.gameObject.SetActive(false);
					m_TextCount.gameObject.SetActive(false);

					t = 0.3f;
					float delaytime = 0.1f;
					iTween.FadeTo(m_Bg.gameObject,iTween.Hash ("alpha",0,"delay",delaytime,"time",t,"easetype",iTween.EaseType.easeOutExpo));
					iTween.ScaleTo(m_Bg.gameObject,iTween.Hash("onCompletetarget",gameObject,"onComplete","onCompleteMission3","x",300,"y",-0.1f,"delay",delaytime,"time",t,"easetype",iTween.EaseType.easeOutExpo));
					return;
				}
			}else{
				bool bend = false;
				// An empty m_MissionStr means typing is finished, so the loop switches to the
				// count phase with m_N reset to 0.
				if(string.IsNullOrEmpty(m_MissionStr)) bend = true;
				if(bend){
					m_bShowCount = true;
					m_N = 0;
					ShowCount();
				}else{
					string add = string.Empty;
					add += m_MissionStr[0];
					m_MissionStr = m_MissionStr.Remove(0,1);
					m_TextTitle.text += add;
				}
			}
		}else{
			// The first step shows no text and only marks the banner as started, playing one sound
			// if sound effects are on.
			m_bShowMission = true;
			if(GamePlay.m_bSetupSoundEff){
				GamePlay mani = Camera.main.GetComponent<GamePlay>();
				mani.PlayWav(GamePlay.m_GameFly.GetComponent<GameFly>().m_Wavs[10],false);
			}
		}

		// Re-arms this method after t seconds; the 0-to-1 value itself is ignored by the empty
		// onUpdateMission.
		iTween.ValueTo(gameObject,iTween.Hash("onCompletetarget",gameObject,"onComplete","onCompleteMission",
			"onUpdateTarget",gameObject,"onUpdate","onUpdateMission",
			"from",0,"to",1,
			"time",t,"easetype",iTween.EaseType.linear));
	}
	void onUpdateMission(float v){

	}


	void Update () {
		// Polls each frame until the help object reports completion, then destroys it and releases
		// the round.
		if(m_GameHelp){
			if(m_GameHelp.GetComponent<GameHelp>().IsComplete()){
				Destroy(m_GameHelp);
				m_GameHelp = null;
				RoundStartSub();
			}
		}
	}
}
