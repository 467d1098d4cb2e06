/*
 * Keeps a wall-clock seconds value in static m_CurTimeSec, refreshed about once a second by
 * Update. Static interval timers are built on it: rank list refresh (saved to PlayerPrefs), game
 * lock, and free heart recharge. Other code uses these through the static methods, so the values
 * move only while an instance is updating. Heart recharge runs only while logged in and while
 * m_bHeartProcStart is set.
 */
using UnityEngine;

public class MyTime : MonoBehaviour {

	static double	m_CurTimeSec = 0.0;				//! time of seconds, every 1 sec
	double			m_CurStartTimeSec = 0.0;		//! time of seconds(start point of elapsedtime)
	double			m_StartTime = 0.0;				//! not use

	public static double	m_RankListInterval = 21600;		//! rank list received time
	static double	m_RankListReceivedTime = 0.0;

	public static double m_HeartFreeChargeTime = 0.0;		//! free heart charge time
	static double m_HeartFreeChargeInterval	= 480.0;	//8(minute)

	static double m_GameLockTime = 0.0;
	static double m_GameLockInterval = 3600.0;
	
	public static bool m_bHeartProcStart = false;
	float	m_dtTime = 0.0f;

	void Awake () {
		//--------------
		double nowsec = GetMySeconds();
		m_StartTime = nowsec;
		m_CurTimeSec = nowsec;
		m_CurStartTimeSec = m_CurTimeSec;
	}

	// Use this for initialization
	void Start () {
		LoadRankListReceivedTime();
		LoadHeartFreeChargeTime();
		ResetGameLockTime();
	}

	/// <summary>
	/// Returns true at most once per interval and restarts the timer from the current time when it
	/// does.
	/// </summary>
	public static bool IsGameLockTime(){
		if(m_CurTimeSec >= m_GameLockTime + m_GameLockInterval){
			m_GameLockTime = m_CurTimeSec;
			return true;
		}
		return false;
	}

	public static void ResetGameLockTime(){
		m_GameLockTime = m_CurTimeSec;
	}

	public static void SetRankListTimeInterval(double t){
		m_RankListInterval = t;
	}

	public static bool IsRankListReceivedTime(){
		if(m_CurTimeSec >= m_RankListReceivedTime + m_RankListInterval){
			m_RankListReceivedTime = m_CurTimeSec;
			SaveRankListReceivedTime();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Backdates the timer by one interval, so the next IsRankListReceivedTime call returns true.
	/// </summary>
	public static void SetNowRankListReceivedTime(){
		m_RankListReceivedTime = m_CurTimeSec - m_RankListInterval;
		SaveRankListReceivedTime();
	}

	public static void ResetRankListReceivedTime(){
		m_RankListReceivedTime = m_CurTimeSec;
		SaveRankListReceivedTime();
	}
	static void SaveRankListReceivedTime(){
		PlayerPrefs.SetString(GamePlay.m_PlayerPrefTitleStr+"RankListReceivedTime",m_RankListReceivedTime.ToString());
	}
	void LoadRankListReceivedTime(){
		m_RankListReceivedTime = 0;
		string tstr = PlayerPrefs.GetString(GamePlay.m_PlayerPrefTitleStr+"RankListReceivedTime",string.Empty);
		// With no stored value the time stays 0, so the first check after launch is due at once.
		if(tstr.Length > 0) m_RankListReceivedTime = double.Parse(tstr);
		SaveRankListReceivedTime();
	}

	/// <summary>
	/// Truncates to whole seconds: after 100.7 seconds this gives 480 - 100 = 380, and 0 once the
	/// interval has passed.
	/// </summary>
	public static int GetHeartFreeChargeTimeRemainSec(){
		double nowsec = m_CurTimeSec - m_HeartFreeChargeTime;
		if(nowsec >= m_HeartFreeChargeInterval) return 0;
		int msec = (int)nowsec;
		int cmpsec = (int)m_HeartFreeChargeInterval;
		return (cmpsec-msec);
	}

	public static void HeartFreeChargeStart(){
		m_HeartFreeChargeTime = m_CurTimeSec;
	}
	/// <summary>
	/// A value of t at or below 0 restarts the timer at the current time. A positive t moves the
	/// start forward by t, but not past the current time, so any partial interval carries over.
	/// </summary>
	public static void ResetHeartFreeChargeTime(double t = 0){
		if(t <= 0) m_HeartFreeChargeTime = m_CurTimeSec;
		else{
			m_HeartFreeChargeTime += t;
			if(m_HeartFreeChargeTime > m_CurTimeSec){
				m_HeartFreeChargeTime = m_CurTimeSec;
			}
		}
		SaveHeartFreeChargeTime();
	}
	static void SaveHeartFreeChargeTime(){
	}
	/// <summary>
	/// Nothing is loaded; the charge timer starts from the current time.
	/// </summary>
	void LoadHeartFreeChargeTime(){
		m_HeartFreeChargeTime = m_CurTimeSec;
	}
	void HeartFreeChargeTimeProc(){
		if(!m_bHeartProcStart) return;

		int maxfreeheart = GamePlay.m_MaxFreeHeart;

		if(GamePlay.m_StarCount >= maxfreeheart) return;
		// Counts whole intervals: 1000 seconds gives 2 hearts, capped at the maximum, and moves
		// the start forward by 960, leaving 40 seconds toward the next heart.
		double temp = m_CurTimeSec - m_HeartFreeChargeTime;
		temp /= m_HeartFreeChargeInterval;
		int t = (int)temp;

		if(t > 0){
			if(GamePlay.m_StarCount < maxfreeheart){
				GamePlay.m_StarCount += t;
				if(GamePlay.m_StarCount > maxfreeheart) GamePlay.m_StarCount = maxfreeheart;
			}
			ResetHeartFreeChargeTime(t*m_HeartFreeChargeInterval);
			Camera.main.GetComponent<GamePlay>().ResetTitleInfoUI();
		}
	}

	
	public static double GetCurTimeSec()
	{
		return m_CurTimeSec;
	}
	
	//check input was elapsed ofr the given point(second)
	public static bool IsTimeElapsed(double startTime,double intervalValue){
		if(m_CurTimeSec >= startTime+intervalValue) return true;
		return false;
	}
	
	//return value is elapsed or ramainded
	public static double GetRemainElapsedTime(double startTime,double intervalValue){
		double time = startTime+intervalValue;
		time = time-m_CurTimeSec;
		if(time < 0) time = 0;
		return time;
	}

	public static double GetMySeconds()
	{
		// DateTime.Now is local time, so this counts local-clock seconds since 1970.
		return (System.DateTime.Now - new System.DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
	}

	// Update is called once per frame
	void Update () {
		m_dtTime += Time.deltaTime;
		// The leftover fraction is dropped, but the value is reread from the clock, so it does not
		// drift.
		if(m_dtTime >= 1){
			m_dtTime = 0;
			double nowsec = GetMySeconds();
			m_CurTimeSec = nowsec;
		}

		if(GamePlay.IsLogin()){
			HeartFreeChargeTimeProc();
		}
	}
}
