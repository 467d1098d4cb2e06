/*
 * Shows the end-of-stage result window and reports which button the player picked. Start slides
 * the window in from x = -1 with iTween. When the slide ends, onCompleteGameScoreShow does one of
 * two things: in the ending it loads the ending object; otherwise it spawns the win or lose banner
 * and runs a 0-to-1 count-up tween whose updates drive m_DrawGoldScore and whose completion
 * reveals the buttons. OnGUI draws the labels only after the first count-up update and offsets
 * them by the window's position, so they travel with the slide. Update turns button clicks into
 * m_Res, which IsClose and IsNextPlay read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// One row of the score ranking; the constructor resets every field to false, zero, empty or null.
/// </summary>
public class CScoreRankInfo {
	
	public bool m_bMine;
	public string m_Nickname;
	public int m_Score;
	public int m_FightScore;
	public int m_BonusGoldCount;
	public bool m_bWin;
	public Texture2D m_TexNationFlag;
	public CScoreRankInfo ()
	{
		m_bMine = false;
		m_Nickname = string.Empty;
		m_Score = 0;
		m_FightScore = 0;
		m_BonusGoldCount = 0;
		m_bWin = false;
		m_TexNationFlag = null;
	}
}
public class GameScore : MonoBehaviour
{
	public GameObject m_BtnClose;
	public GameObject m_BtnPlayNext;
	public GameObject m_BtnPlayRetry;
	
	public GameObject m_BgBlack;
	public GameObject m_BgWindow;
	
	public Font m_FontText1;
	public Texture2D m_WinMark;
	private GameObject m_GameWin;
	private GameObject m_GameLose;
	private string m_StrMissionProgress = string.Empty;
	public Texture2D m_ImgRankBar;

	private GameObject m_PlayerModel;
	
	int m_EffCoinCount;
	

	/// <summary>
	/// Stays -1 until a button is handled, then becomes 1 for close or 2 for next stage or retry.
	/// </summary>
	private int m_Res = -1;
	private string m_PlayTime = string.Empty;
	/// <summary>
	/// Set by the first count-up update; OnGUI draws nothing while it is false.
	/// </summary>
	private bool m_bShowTime;
	
	/// <summary>
	/// m_DrawGoldScore is the value on screen during the count-up, and m_GoldScore is the total it
	/// counts toward.
	/// </summary>
	int m_DrawGoldScore;
	int m_GoldScore;
	
	/// <summary>
	/// Static, so every instance shares one list, and Awake empties it each time a score window is
	/// created.
	/// </summary>
	public static List<CScoreRankInfo> m_ScoreRankList = new List<CScoreRankInfo>();
	private GameObject m_GameEnding;
	
	void Awake ()
	{
		GetRankUser();
	}
	/// <summary>
	/// Formats without zero padding, so 125 seconds gives "2 : 5" and 45 seconds gives "45  Sec". A
	/// won Survive mission shows the target time instead of the measured one.
	/// </summary>
	private void GetPlayTime()
	{
		float val = GameFly.m_PlayTime;
		if( GameFly.m_GameMission == GameMission.Survive &&
			GamePlay.m_GameResult == GameResult.Win )
		{
			val = GameFly.m_MissionTimeTarget;
		}
		
		// Casting drops the fraction, so 59.9 seconds counts as 59.
		int nVal = (int)val;
		
		int minute = nVal / 60;
		int second = nVal % 60;

		if( minute > 0 )
		{
			m_PlayTime = minute.ToString();
			m_PlayTime += " : ";
			m_PlayTime += second.ToString();
		}
		else
		{
			m_PlayTime = second.ToString();
			m_PlayTime += "  Sec";
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Taken once here, so OnGUI keeps showing the mission text as it stood when the window
		// opened.
		m_StrMissionProgress = GamePlay.m_GameFly.GetComponent<GameFly>().m_TextMissionValue.text;
		GetPlayTime();	
		
		m_BtnClose.SetActive(false);
		m_BtnPlayNext.SetActive(false);
		m_BtnPlayRetry.SetActive(false);

		
		if (GameFly.IsGameEnding()) {
			Camera.main.GetComponent<GamePlay>().PlayBgm(BgmType.Ending);
			
			Camera.main.GetComponent<GamePlay>().PlayWav(GamePlay.m_GameFly.GetComponent<GameFly>().m_Wavs[16], false);
			
			m_BgBlack.SetActive(false);
			m_BgWindow.SetActive(false);
			
			
			m_PlayerModel = (GameObject)Instantiate( Resources.Load("PlayerModel" + GameFly.m_SelectedPlayer, typeof(GameObject)) );
			m_PlayerModel.transform.parent = this.transform;
			
			GamePlay.ChangeLayer(m_PlayerModel.transform, "UI3D");
			
			m_PlayerModel.transform.position = new Vector3(45f, 0f, -14);
			m_PlayerModel.transform.rotation = Quaternion.Euler(36f, 252f, 0f);
			
			float moveTime = 2.0f;
			// When this 2-second walk ends, onCompletePlayerModelShow starts the model bobbing.
			iTween.MoveTo(m_PlayerModel, iTween.Hash("onCompletetarget", gameObject, "onComplete", "onCompletePlayerModelShow", "x", 18, "z", 72,  "time", moveTime, "easetype", iTween.EaseType.linear));
		}
		
		

		
		// OnGUI multiplies position.x by the virtual GUI width, so at x = -1 the labels sit a full
		// screen to the left, and they reach their place at x = 0.
		transform.position = new Vector3(-1f, 0f, 0f);
		iTween.MoveTo(gameObject, iTween.Hash("onCompletetarget", gameObject, "onComplete", "onCompleteGameScoreShow", "x", 0, "time", 0.7f, "easetype", iTween.EaseType.easeInExpo));
		
		if( !GameFly.IsGameEnding() )
		{
			gameObject.GetComponent<PopWindow>().WindowStart();
		}
	}

	void onCompletePlayerModelShow()
	{
		// pingPong moves the model 2 units up and back with no end; nothing in this class stops
		// it.
		iTween.MoveBy(m_PlayerModel, iTween.Hash("islocal", true, "y", 2f, "time", 1.0f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}
	
	void onCompleteGameScoreShow()
	{
		if (GameFly.IsGameEnding()) {
			m_GameEnding = (GameObject)Instantiate( Resources.Load("GameEnding", typeof(GameObject)) );
			m_GameEnding.transform.parent = this.transform;
			m_GameEnding.transform.localPosition = Vector3.zero;
			
			
			
			m_BtnClose.SetActive(true);
			m_BtnClose.transform.position = new Vector3(0.85f, 0.12f, 0);
			
		}
		else
		{
			SetWinLoseSub();

			
			m_GoldScore = GamePlay.m_PlusGoldCount;
			
			float delayTime = 0.1f;
			// 0.01 s per gold, clamped to 0.1–0.5 s: 30 gold takes 0.3 s, 5 gold takes 0.1 s and
			// 100 gold takes 0.5 s.
			float timeVal = m_GoldScore*0.01f;
			if( timeVal < 0.1f) timeVal = 0.1f;
			if( timeVal > 0.5f) timeVal = 0.5f;
				
			iTween.ValueTo (gameObject, iTween.Hash ("delay", delayTime,"from" , 0, "to", 1, "onCompletetarget", gameObject, "onUpdate", "onUpdateGameScore", "onComplete", "onCompleteGameScore", "time" , timeVal, "easetype", iTween.EaseType.linear));	
		}
	}

	void onUpdateGameScore(float v)
	{
		// Runs only on the first update: it turns on OnGUI drawing and starts the count sound if
		// sound effects are on and the sound is not already playing.
		if( m_bShowTime == false )
		{
			m_bShowTime = true;
			if( GamePlay.m_bSetupSoundEff )
			{
				if( audio.clip != null )
				{
					if( audio.isPlaying == false )
					{
						audio.Play();
					}
				}
			}
		}

		// v runs from 0 to 1, so 250 gold at v = 0.4 shows 100; with zero or negative gold the
		// shown value stays 0.
		if( m_GoldScore > 0 )
		{
			float val = m_GoldScore*v;
			m_DrawGoldScore = (int)val;
		}
		
	}
	
	void onCompleteGameScore()
	{
		Camera.main.GetComponent<GamePlay>().PlayWav(GamePlay.m_GameFly.GetComponent<GameFly>().m_Wavs[13], false);

		
		// Close and retry always appear; next appears only on a win.
		m_BtnClose.SetActive(true);
		m_BtnPlayRetry.SetActive(true);
		if (GamePlay.m_GameResult == GameResult.Win) {
			m_BtnPlayNext.SetActive(true);
			
		}
		else
		{
			m_BtnPlayNext.SetActive(false);

		}
		
		if( GamePlay.m_bSetupSoundEff )
		{
			if( audio.clip != null )
			{
				if( audio.isPlaying == true )
				{
					audio.Stop();
				}
			}
		}
		
		// Sets the exact total, whatever truncated value the last update left.
		m_DrawGoldScore = m_GoldScore;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Once a result is set, later clicks are ignored.
		if (m_Res >= 0) {
			return;
		}
		
		if (m_BtnClose.GetComponent<MyExButton>().IsBtnClicked()) {
			m_Res = 1;
			return;
		}
		// In the ending only the close button is checked.
		if (GameFly.IsGameEnding()) {
			return;
		}
		if (m_BtnPlayNext.GetComponent<MyExButton>().IsBtnClicked()) {
			m_Res = 2;
		}
		else if (m_BtnPlayRetry.GetComponent<MyExButton>().IsBtnClicked()) {
			// Retry puts GameFly.m_Stage back to m_PlayStage and reports the same 2 as next, so
			// IsNextPlay covers both.
			GameFly.m_Stage = GameFly.m_PlayStage;
			m_Res = 2;
		}
	}
	
	private void AddScoreRank(GameObject gobj, PhotonPlayer player)
	{
		CScoreRankInfo rank = new CScoreRankInfo();
		
	
		AddScoreRankSub(rank);
	}
	
	/// <summary>
	/// Keeps winners first and sorts each group by score, highest first. A new row goes before the
	/// first row of its group that it beats; ties go after. With W100, W50, L80: W70 goes to index
	/// 1, W10 to index 2 before L80, and L90 before L80.
	/// </summary>
	private void AddScoreRankSub(CScoreRankInfo rank)
	{
		if (m_ScoreRankList.Count <= 0) {
			m_ScoreRankList.Add(rank);
			return;
		}

		for( int i=0; i<m_ScoreRankList.Count; i++ )
		{
			if( rank.m_bWin )
			{
				if( m_ScoreRankList[i].m_bWin )
				{
					if( rank.m_Score > m_ScoreRankList[i].m_Score )
					{
						m_ScoreRankList.Insert(i, rank);
						return;
					}
				}
				else
				{
					m_ScoreRankList.Insert(i, rank);
					return;
				}
			}
			else
			{
				if( m_ScoreRankList[i].m_bWin == false )
				{
					if( rank.m_Score > m_ScoreRankList[i].m_Score )
					{
						m_ScoreRankList.Insert(i, rank);
						return;
					}
				}
			}
		}
		
		m_ScoreRankList.Add(rank);
	}

	private void GetRankUser ()
	{
		m_ScoreRankList.Clear();
	}
	
	/// <summary>
	/// Any result other than Win or Lose spawns no banner; the lose sound is skipped in ranking
	/// mode.
	/// </summary>
	void SetWinLoseSub()
	{
		// Set Win or Lose
		if (GamePlay.m_GameResult == GameResult.Win) {
			m_GameWin = (GameObject)Instantiate( Resources.Load("GameScoreWin", typeof(GameObject)) );
			m_GameWin.transform.parent = this.transform;

			Camera.main.GetComponent<GamePlay>().PlayWav(2, false);
			
			
		}
		if (GamePlay.m_GameResult == GameResult.Lose) {
			m_GameLose = (GameObject)Instantiate( Resources.Load("GameScoreLose", typeof(GameObject)) );
			m_GameLose.transform.parent = this.transform;

			if( GameFly.m_bRankingMode == false )
			{
				Camera.main.GetComponent<GamePlay>().PlayWav(3, false);
			}
		}
	}
	
	
	public bool IsClose()
	{
		if (m_Res == 1) {
			return true;
		}
		
		return false;
	}
	public bool IsNextPlay()
	{
		if (m_Res == 2) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Treats 128 as the full count, caps the input at 128 and keeps one decimal: 64 gives "50.0 %"
	/// and 200 gives "100.0 %".
	/// </summary>
	public static string GetWinRateStr(int fightScore)
	{
		int allFightCount = 128;
		
		if( fightScore > allFightCount) fightScore = allFightCount;
		
		float winRate = fightScore;
		
		float calcV = allFightCount;
		
		winRate /= calcV;
		winRate *= 100f;
		
		string winStr = string.Format("{0:0.0} %", winRate);
		
		return winStr;
	}
	
	private string GetWinBonusGoldStr(bool bWin)
	{
		int bonusGold = 0;
		string goldStr = bonusGold.ToString();
		
		return goldStr;
	}
	
	void OnGUI()
	{
		if( GameFly.IsGameEnding() ) return;
		if( m_bShowTime == false ) return;
		
		Vector3 computeRes = Vector3.zero;

		float gui_width = GamePlay.m_MyGUIScaleXL;
		float gui_height = GamePlay.m_MyGUIScaleYL;

		// Scales the virtual GamePlay size to the screen, so every rect below is in virtual units.
		computeRes.x = Screen.width/gui_width;
		computeRes.y = Screen.height/gui_height;
		computeRes.z = 1;
			
		// GUI.matrix and GUI.skin are global, so the values changed below are saved here and
		// restored at the end.
		Matrix4x4 matBak = GUI.matrix;
		
		Font fontBak = GUI.skin.font;
		Color colorBak = GUI.skin.label.normal.textColor;
		TextAnchor alignBak = GUI.skin.label.alignment;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, computeRes);

		float posVal_x = transform.position.x;
		float posVal_y = transform.position.y;
		float offsetX = posVal_x * gui_width ;
		float offsetY = posVal_y * gui_height;
		
		GUI.skin.label.alignment = TextAnchor.MiddleRight;
        GUI.skin.font = m_FontText1;
        GUI.skin.label.normal.textColor = Color.white;
		
		float createRectX = (350f) + offsetX;
		float createRectY = 220f + offsetY;
		
		float boxWidth = 200f;
		float boxHeight = 100f;
		
		GUI.skin.label.normal.textColor = new Color(1.0f, 1.0f, 0.7f);
		int msgN = 122;
		if( GameFly.m_bRankingMode )
		{
			msgN = 154;
		}
		GUI.Label(new Rect(createRectX, createRectY, boxWidth, boxHeight), Camera.main.GetComponent<GamePlay>().GetMsgStr(msgN));
		GUI.Label(new Rect(createRectX, createRectY+80, boxWidth, boxHeight), Camera.main.GetComponent<GamePlay>().GetMsgStr(123));
		GUI.Label(new Rect(createRectX, createRectY+160, boxWidth, boxHeight), Camera.main.GetComponent<GamePlay>().GetMsgStr(124));
		
		GUI.skin.label.normal.textColor = Color.white;
		
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		
		if( GameFly.m_bRankingMode )
		{
			string scoreStr = GamePlay.Get3Str(GameFly.m_Score);
		
			GUI.Label(new Rect(createRectX+400f, createRectY, boxWidth, boxHeight), scoreStr);
		}
		else
		{
			GUI.Label(new Rect(createRectX+400f, createRectY, boxWidth, boxHeight), m_StrMissionProgress);
		}
		GUI.Label(new Rect(createRectX+400f, createRectY+80, boxWidth, boxHeight), GamePlay.Get3Str(m_DrawGoldScore));
		// The total gold row appears only once the close button is shown, after the count-up.
		if( m_BtnClose.activeSelf == true )
		{
			// goldCount
			GUI.Label(new Rect(createRectX+400f, createRectY+160, boxWidth, boxHeight), GamePlay.Get3Str(GamePlay.m_GoldCount));
		}
		
		GUI.matrix = matBak;		
        GUI.skin.font = fontBak;
        GUI.skin.label.normal.textColor = colorBak;
        GUI.skin.label.alignment = alignBak;
	}
}
