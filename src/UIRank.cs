/*
 * Holds a static ranking list that is filled from a server reply or a saved file, and draws it
 * with IMGUI as a scrollable list with drag and flick scrolling. Update runs DragFunc, which
 * starts, follows and ends a drag from mouse input and then coasts any flick speed, and
 * RankListProc, which polls once a second for when to request a fresh list. ParseRankList checks
 * the reply's field count, saves a valid reply through SaveRankList, rebuilds the list with
 * AddUser and appends the current user when absent. OnGUI lays rows out at m_ScrollY plus a fixed
 * pitch, and DragLimit tweens the scroll back in range, locking new drags until the tween ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUserRankInfo
{
	public string m_Id;
	public string m_Name;
	public int m_Score;
	public int m_Rank;
	public int m_NationFlag;
	public Texture2D m_Image;
	public string m_ImageUrl;
	public int m_MaxWinStreak;
	public bool m_bOnline;
	public string m_RoomName;
	public bool m_bMessageOn;
	public bool m_bSupportedDevice;

	public CUserRankInfo()
	{
		m_Id = string.Empty;
		m_Name = string.Empty;
		m_Score = 0;
		// A rank of -1 marks an entry whose rank was never set.
		m_Rank = -1;
		m_NationFlag = 0;
		m_Image = null;
		m_ImageUrl = string.Empty;
		m_MaxWinStreak = 0;
		m_bOnline = false;
		m_RoomName = string.Empty;
		m_bMessageOn = false;
		m_bSupportedDevice = true;
	}
}

public class UIRank : MonoBehaviour
{
	/// <summary>
	/// Static, so the list outlives this component and is shared by the parse, load and lookup
	/// helpers.
	/// </summary>
	public static List<CUserRankInfo> m_UserRankList = new List<CUserRankInfo>();
	/// <summary>
	/// Ranks above this count draw as "NO RANK"; the current user is added at this value plus one
	/// when the server list leaves them out.
	/// </summary>
	public static int m_RankableMaxCount = 1000;
	public static bool m_bNeedUpdateRankList = false;

	/// <summary>
	/// Sizes are fractions of the scaled GUI area: row width, row height and the gap between rows,
	/// giving a row pitch of 0.121.
	/// </summary>
	const float XL = 0.58f;
	const float YL = 0.113f;
	const float EmptyYL = 0.008f;
	int m_CurIndex = -1;
	int m_MaxRow = 5;
	int m_DownIndex = -1;				// Clicking Index

	// Drag
	float m_ScrollY = 0.0f;		// position form start

	bool m_bClick = false;		// For Dragging Sub
	float m_ClickY = 0;			// y position in screen when drag start
	float m_PreY = 0;			// y position at Interval
	float m_PreTime = 0;		// time at Interval
	float m_AccelY = 0;			// Scroll y-delta/sec
	float m_ClickScrollY = 0;	// Dragging End Position

	float m_IntervalY = 0;		// y interval form PreTime
	float m_IntervalTime = 0;	// time interval form PreTime

	/// <summary>
	/// True while a spring-back tween runs; DragStart refuses to start a drag meanwhile.
	/// </summary>
	bool m_bLock = false;
	// Font
	public Font m_FontSmall;
	public Font m_FontBig;
	public Font m_FontName;

	bool m_bMouseDown = false;

	// =========================================================
	// initial
	void Start()
	{
		Camera.main.GetComponent<GamePlay>().UIDoorOpen();

		if (m_UserRankList.Count <= 0)
		{
			// Ten placeholder users with ranks 1 to 10 and random scores from 100 to 1999 fill an
			// empty list.
			for (int i = 0; i < 10; i++)
			{
				int sc = Random.Range(100, 2000);
				AddUser("user" + i, "Player" + i, i + 1, sc, 0, 0);
			}
		}
	}

	public void DragStop()
	{
		m_bClick = false;
		m_AccelY = 0;
	}

	/// <summary>
	/// Example: 12 users with 5 visible rows gives 7 * 0.121 = 0.847 of hidden height to scroll
	/// through; 5 or fewer users give 0.
	/// </summary>
	float GetAvailableYL()
	{
		int mX = m_MaxRow;
		int uX = m_UserRankList.Count - mX;

		if (uX <= 0)
			return 0;

		float a = uX * (YL + EmptyYL);

		return a;
	}

	/// <summary>
	/// The first entry whose id matches the current user wins; 0 when the user is not listed.
	/// </summary>
	public static int GetMyRankedScore()
	{
		for (int i = 0; i < m_UserRankList.Count; i++)
		{
			if (m_UserRankList[i].m_Id == GamePlay.m_UserId)
			{
				return m_UserRankList[i].m_Score;
			}
		}

		return 0;
	}

	public static CUserRankInfo GetMyUserRankInfo()
	{
		for (int i = 0; i < m_UserRankList.Count; i++)
		{
			if (m_UserRankList[i].m_Id == GamePlay.m_UserId)
			{
				return m_UserRankList[i];
			}
		}

		return null;
	}

	public static void AddUser(string idstr, string name, int rank, int score, int nationFlag, int winStreak, string imageUrl="")
	{
		if (idstr == GamePlay.m_UserId)
		{
			imageUrl = GamePlay.m_UserImageUrl;
		}
		imageUrl = string.Empty;		// dont use image
		CUserRankInfo ri = new CUserRankInfo();
		ri.m_Id = idstr;
		ri.m_Name = name;
		ri.m_Rank = rank;
		ri.m_Score = score;
		ri.m_NationFlag = nationFlag;
		ri.m_Image = null;
		ri.m_MaxWinStreak = winStreak;
		ri.m_ImageUrl = imageUrl;

		m_UserRankList.Add(ri);

		MyDBNet.AddImageList(imageUrl);
	}

	/// <summary>
	/// Removes only the first entry with that id.
	/// </summary>
	public static void RemoveUser(string id)
	{
		for (int i = 0; i < m_UserRankList.Count; i++)
		{
			if (m_UserRankList[i].m_Id == id)
			{
				m_UserRankList.RemoveAt(i);
				break;
			}
		}
	}

	public bool IsDragging()
	{
		return m_bClick;
	}

	/// <summary>
	/// A drag starts only on a press inside the list rectangle, with a non-empty list and no drag
	/// or spring-back already running.
	/// </summary>
	void DragStart()
	{
		if (m_bLock) return;

		if (m_bClick)
			return;

		if (!IsListArea())
			return;

		if(m_UserRankList.Count <= 0)	// no user
			return;

		m_bClick = true;
		m_AccelY = 0;
		m_PreY = GetY();
		m_ClickY = m_PreY;
		m_PreTime = Time.time;
		m_AccelY = 0;
		m_ClickScrollY = m_ScrollY;

	}

	float GetX()
	{
		float x = Input.mousePosition.x;
		float screenxl = Screen.width;
		if (screenxl < 1) screenxl = 1;

		if (x < 0) x = 0;
		if (x > screenxl)
			x = screenxl;

		return x / screenxl;
	}

	/// <summary>
	/// Flipped so 0 is the top of the screen and 1 the bottom, matching GUI coordinates; e.g.
	/// height 800 and mouse y 600 gives 0.25.
	/// </summary>
	float GetY()
	{
		float y = Input.mousePosition.y;
		float screenyl = Screen.height;
		if (screenyl < 1) screenyl = 1;

		if (y < 0) y = 0;
		if (y > screenyl)
			y = screenyl;

		return (screenyl - y) / screenyl;
	}

	/// <summary>
	/// A release counts as a flick only if the last frame's move was nonzero and took under 0.3 s;
	/// otherwise the list stops and springs back if it is out of range.
	/// </summary>
	void DragEnd()
	{
		if (!m_bClick)
			return;

		m_bClick = false;

		// Accleration
		if (m_IntervalTime > 0
			&& m_IntervalTime < 0.3f
			&& m_IntervalY != 0)
		{
			// Example: 0.02 moved in 0.016 s gives 0.02 * 0.6 / 0.016 = 0.75 per second, clamped
			// to ±5.
			m_AccelY = m_IntervalY * 0.6f / m_IntervalTime;

			if (m_AccelY > 5) m_AccelY = 5;
			if (m_AccelY < -5) m_AccelY = -5;

			return;
		}

		m_AccelY = 0;

		DragLimit();
	}

	/// <summary>
	/// Tweens m_ScrollY over 0.2 s back to 0 when pulled past the top or to -ayl when pushed past
	/// the bottom, clearing the flick speed and locking drags until onCompleteDragValue.
	/// </summary>
	void DragLimit()
	{
		float ayl = GetAvailableYL();

		float t = 0.2f;

		if (m_ScrollY > 0)
		{
			m_bLock = true;
			m_AccelY = 0;

			iTween.ValueTo(gameObject,
							iTween.Hash(
							"from", m_ScrollY,
							"to", 0,
							"onCompletetarget", gameObject,
							"onUpdate", "onUpdateDragValue",
							"onComplete", "onCompleteDragValue",
							"time", t,
							"easetype", iTween.EaseType.easeOutExpo));
			return;
		}

		if (m_ScrollY < -ayl)
		{
			m_bLock = true;
			m_AccelY = 0;

			iTween.ValueTo(gameObject,
							iTween.Hash(
							"from", m_ScrollY,
							"to", -ayl,
							"onCompletetarget", gameObject,
							"onUpdate", "onUpdateDragValue",
							"onComplete", "onCompleteDragValue",
							"time", t,
							"easetype", iTween.EaseType.easeOutExpo));
			return;
		}
	}

	void onUpdateDragValue(float v)
	{
		m_ScrollY = v;
	}

	void onCompleteDragValue()
	{
		m_bLock = false;
		DragStop();
	}

	/// <summary>
	/// Coasting after a flick: speed 0.75 at a 0.02 s frame scrolls 0.75 * 1.4 * 0.02 = 0.021 and
	/// drops to 0.69; it loses 3 per second and snaps to 0 under 0.1.
	/// </summary>
	void Accel()
	{
		if (m_AccelY == 0)
			return;

		// Y Axis Accel
		m_ScrollY += m_AccelY * 1.4f * Time.deltaTime;

		float AccelXL = 3.0f;

		if (m_AccelY > 0)
		{
			m_AccelY -= AccelXL * Time.deltaTime;
			if (m_AccelY < 0)
				m_AccelY = 0;
		}

		if (m_AccelY < 0)
		{
			m_AccelY += AccelXL * Time.deltaTime;
			if (m_AccelY > 0)
				m_AccelY = 0;
		}

		float ss = 0.1f;
		if (Mathf.Abs(m_AccelY) < ss)
			m_AccelY = 0;



		// Checked every coasting frame so a flick past either end springs back at once; the tween
		// clears m_AccelY, so Accel does not start another.
		DragLimit();
	}

	void Dragging()
	{
		if (!m_bClick)
		{
			// Accel    
			Accel();
			return;
		}

		float curY = GetY();

		// Scroll is rebuilt each frame from the position at press plus total pointer travel, so
		// small per-frame errors do not add up.
		m_ScrollY = m_ClickScrollY;
		m_ScrollY += curY - m_ClickY;

		float curTime = Time.time;

		// Accel Delta
		m_IntervalTime = curTime - m_PreTime;
		// The last frame's movement and duration are kept for DragEnd's flick speed.
		m_IntervalY = curY - m_PreY;

		m_PreY = curY;
		m_PreTime = Time.time;
	}

	void DragFunc()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// m_bMouseDown is true only on the frame of the press, which is when OnGUI records
			// m_DownIndex.
			m_bMouseDown = true;
			DragStart();
		}
		else
		{
			m_bMouseDown = false;
			if (Input.GetMouseButtonUp(0))
				DragEnd();
		}

		Dragging();
	}

	// =========================================================
	// command loop
	void Update()
	{
		DragFunc();

		RankListProc();
	}

	// =========================================================
	// Rank List
	public static void NeedUpdateRankList()
	{
		m_bNeedUpdateRankList = true;
	}

	float m_RankTime = 0;

	/// <summary>
	/// A pending update request stamps a time through MyTime; once a second MyTime is asked whether
	/// a request is due, and if so the "rank_list" command is sent for the current user.
	/// </summary>
	void RankListProc()
	{
		if(m_bNeedUpdateRankList)
		{
			m_bNeedUpdateRankList = false;
			MyTime.SetNowRankListReceivedTime();
		}

		m_RankTime += Time.deltaTime;

		if (m_RankTime >= 1.0f)
		{
			m_RankTime = 0;					// reset rank time

			if(MyTime.IsRankListReceivedTime())
			{
				Debug.Log("Call-RankList");

				string userid = GamePlay.m_UserId;
				MyDBNet.PhpSendCmd("rank_list", MyDBNet.PhpMakeCmd(new string[] { userid }), 0, string.Empty, "user.php");
			}
		}
	}

	/// <summary>
	/// Expected layout after splitting: arg[0] the rankable count, arg[1] the refresh interval in
	/// seconds, then cnt records of 7 fields, then cnt last; e.g. cnt 2 needs exactly 2 * 7 + 3 =
	/// 17 parts. Any other count leaves the list holding only the current user.
	/// </summary>
	public static void ParseRankList(string str, bool bSave = true)
	{
		Debug.Log("ParseRankList");
		// reset user data list
		m_UserRankList.Clear();

		bool bIncludeMe = true;

		if(!string.IsNullOrEmpty(str))
		{
			string[] arg = str.Split(MyDBNet.m_CmdPattern[0]);

			int MinArgNum = 3;

			if (arg.Length >= MinArgNum)
			{
				int cnt = 0;
				int tmpcnt;

				if (int.TryParse(arg[arg.Length - 1], out tmpcnt))
				{
					cnt = tmpcnt;
				}

				int FieldNum = 7;

				int calcmax = cnt * FieldNum;
				calcmax += MinArgNum;

				if (calcmax == arg.Length)
				{
					// Only a reply whose count checks out is written to disk; loads from disk pass
					// false so the file is not rewritten.
					if(bSave)
					{
						SaveRankList(str);
					}

					if(int.TryParse(arg[0], out tmpcnt))
					{
						m_RankableMaxCount = tmpcnt;
					}

					double tmp;

					if (double.TryParse(arg[1], out tmp))
					{
						double ss = 3600;

						if (tmp < ss)
							tmp = ss;						// minimum time 1 hour

						MyTime.SetRankListTimeInterval(tmp);
					}

					int idx = 2;

					// Record fields in order: rank, id, name, nation flag, score, max win streak,
					// image; empty numeric fields fall back to 0.
					for (int i = 0; i < cnt; i++)
					{
						string rank = arg[idx]; idx++;
						string id = arg[idx]; idx++;
						string name = arg[idx]; idx++;
						string nationflag = arg[idx]; idx++;
						string score = arg[idx]; idx++;
						string maxwin = arg[idx]; idx++;
						string img = arg[idx]; idx++;

						if(string.IsNullOrEmpty(nationflag))
							nationflag = "0";

						if (string.IsNullOrEmpty(score))
							score = "0";

						if (string.IsNullOrEmpty(maxwin))
							maxwin = "0";

						if(string.IsNullOrEmpty(rank))
							rank = "0";

						if (id == GamePlay.m_UserId)
							bIncludeMe = false;

						AddUser(id, name, int.Parse(rank),
							int.Parse(score),
							int.Parse(nationflag),
							int.Parse(maxwin),
							img);
					}
				}
			}
		}

		if(bIncludeMe)
		{
			int rank = m_RankableMaxCount + 1;		// No Rank
			AddUser(GamePlay.m_UserId, GamePlay.m_UserName, rank,
				GamePlay.GetFightResultScore(),
				GamePlay.m_UserNationFlag,
				GamePlay.m_MaxWinStreak,
				GamePlay.m_UserImageUrl);
		}
	}

	/// <summary>
	/// BinaryWriter writes the string with a length prefix, which BinaryReader.ReadString in
	/// LoadRankList expects; FileMode.Create replaces any older file.
	/// </summary>
	public static void SaveRankList(string str)
	{
		Debug.Log("SaveRankList");
		// save data file
		string fname = GamePlay.GetFName("RankList1.dat");

		System.IO.FileStream fs = new System.IO.FileStream(fname, System.IO.FileMode.Create);
		System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fs);

		bw.Write(str);

		bw.Close();
		fs.Close();
	}

	public static void LoadRankList()
	{
		Debug.Log("LoadRankList");
		string fname = GamePlay.GetFName("RankList1.dat");

		// With no saved file, the next RankListProc pass is flagged to request the list from the
		// server.
		if (!System.IO.File.Exists(fname))
		{
			// call server
			NeedUpdateRankList();
			return;
		}

		// read data file
		System.IO.FileStream fs = new System.IO.FileStream(fname, System.IO.FileMode.Open, System.IO.FileAccess.Read);
		System.IO.BinaryReader br = new System.IO.BinaryReader(fs);

		string str = br.ReadString();

		br.Close();
		fs.Close();

		// parse contents
		if (!string.IsNullOrEmpty(str))
			ParseRankList(str, false);
	}

	void CheckButtons()
	{
		if (IsDragging())
			return;

		if (Input.GetMouseButtonUp(0))
		{
			if(IsListArea())
			{
				if (m_DownIndex == m_CurIndex && m_DownIndex >= 0 && m_DownIndex < m_UserRankList.Count)
				{
				}
			}
		}
	}

	/// <summary>
	/// Example: the rectangle spans x 0.0795 to 0.6595 and y 0.315 to 0.315 + 0.121 * 5 = 0.92 in
	/// GetX and GetY units.
	/// </summary>
	void GetListArea(out float x, out float y, out float xl, out float ylmax)
	{
		x = 0.0795f;
		y = 0.315f;
		xl = XL;
		ylmax = (YL + EmptyYL) * m_MaxRow;
	}

	bool IsListArea()
	{
		float x1, y1, xl, ylmax;

		GetListArea(out x1, out y1, out xl, out ylmax);

		float MX = GetX();
		float MY = GetY();

		if (MX >= x1 && MX < x1 + xl
			&& MY >= y1 && MY < y1 + ylmax)
			return true;

		return false;
	}

	// =========================================================
	// draw rank list
	void OnGUI()
	{
		// --- scaleing
		Vector3 s;
		s = Vector3.zero;

		float MyGUIScaleXL = GamePlay.m_MyGUIScaleXL;
		float MyGUIScaleYL = GamePlay.m_MyGUIScaleYL;

		// Virtual GUI coordinates are multiplied up to screen pixels through GUI.matrix, so sizes
		// below are fractions times the virtual width or height.
		s.x = Screen.width / MyGUIScaleXL;
		s.y = Screen.height / MyGUIScaleYL;
		s.z = 1;

		// Matrix, font, color and alignment are saved here and restored at the end so other OnGUI
		// code sees the skin unchanged.
		Matrix4x4 SvMat = GUI.matrix;
		Font SvFt = GUI.skin.font;
		Color SvCl = GUI.skin.label.normal.textColor;
		TextAnchor SvAnc = GUI.skin.label.alignment;

		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, s);

		// locate
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;

		// global
		float x, y, yy, yyy;

		yy = YL;				// y-delta in window
		yyy = EmptyYL;			// blank

		// list area
		float lx, ly, lxl, lyl;
		GetListArea(out lx, out ly, out lxl, out lyl);

		// drawing sub
		m_CurIndex = -1;		// check loop index

		// get mouse states
		float MX = GetX();
		float MY = GetY();

		MX -= lx;
		MY -= ly;

		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.font = m_FontSmall;

		// The group clips drawing to the list rectangle, so rows scrolled partly outside are cut
		// off at its edge.
		GUI.BeginGroup(new Rect(lx * MyGUIScaleXL, ly * MyGUIScaleYL, lxl * MyGUIScaleXL, lyl * MyGUIScaleYL));

		x = 0;
		y = 0;

		bool bOut;

		// Row i starts at m_ScrollY + i * 0.121; e.g. scroll -0.3 puts row 3 at 0.063.
		y += m_ScrollY;

		for (int i = 0; i < m_UserRankList.Count; i++)
		{
			bOut = true;

			// bOut is true only for rows between one row above the area and its bottom edge, so
			// far-off rows skip drawing.
			if (y < -yy)
				bOut = false;

			if (y > (yy + yyy) * m_MaxRow)
				bOut = false;

			GUI.skin.font = m_FontName;

			if (bOut)
			{
				GUI.skin.label.normal.textColor = Color.white;

				GUI.skin.label.alignment = TextAnchor.MiddleCenter;

				// rank similar sub
				int r = m_UserRankList[i].m_Rank;

				// Ranks 1 to 10 get yellow text.
				if (r <= 10)
					GUI.skin.label.normal.textColor = Color.yellow;

				// rankbar
				if(m_UserRankList[i].m_Id == GamePlay.m_UserId)
				{
					GUI.DrawTexture(new Rect(x * MyGUIScaleXL, y * MyGUIScaleYL, lxl * MyGUIScaleXL, YL * MyGUIScaleYL),
						m_ImgRankBarMe);
				}
				else
				{
					GUI.DrawTexture(new Rect(x * MyGUIScaleXL, y * MyGUIScaleYL, lxl * MyGUIScaleXL, YL * MyGUIScaleYL),
						m_ImgRankBar, ScaleMode.StretchToFill);
				}

				// rank
				if(r<=3)
				{
					// Ranks 1 to 3 draw a 50 by 50 image, 5 units below the row top, instead of a
					// number.
					if (r == 1)
					{
						GUI.DrawTexture(
						new Rect((x + 0.04f) * MyGUIScaleXL, y * MyGUIScaleYL + 5, 50, 50),
						m_ImgRankNo1);
					}

					if (r == 2)
					{
						GUI.DrawTexture(
						new Rect((x + 0.04f) * MyGUIScaleXL, y * MyGUIScaleYL + 5, 50, 50),
						m_ImgRankNo2);
					}

					if (r == 3)
					{
						GUI.DrawTexture(
						new Rect((x + 0.04f) * MyGUIScaleXL, y * MyGUIScaleYL + 5, 50, 50),
						m_ImgRankNo3);
					}
				}
				else if(r <= m_RankableMaxCount)
				{
					GUI.skin.font = m_FontBig;

					// N0 formatting adds digit grouping, e.g. 1234 shows as 1,234.
					GUI.Label(new Rect((x - 0.24f) * MyGUIScaleXL, y * MyGUIScaleYL, lxl * MyGUIScaleXL, yy * MyGUIScaleYL),
						string.Format("{0:N0}", r));
				}
				else
				{
					GUI.skin.font = m_FontSmall;

					GUI.Label(new Rect((x - 0.24f) * MyGUIScaleXL, y * MyGUIScaleYL, lxl * MyGUIScaleXL, yy * MyGUIScaleYL),
						"NO RANK");
				}

				// name
				GUI.skin.label.normal.textColor = Color.white;
				GUI.skin.label.alignment = TextAnchor.MiddleLeft;
				GUI.skin.font = m_FontName;
				GUI.Label(new Rect((x + 0.265f) * MyGUIScaleXL, y * MyGUIScaleYL, lxl * MyGUIScaleXL, yy * MyGUIScaleYL), m_UserRankList[i].m_Name);

				// rate
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;
				GUI.Label(new Rect((x + 0.2f) * MyGUIScaleXL, y * MyGUIScaleYL, lxl * MyGUIScaleXL, yy * MyGUIScaleYL),
						GameScore.GetWinRateStr(m_UserRankList[i].m_Score));

				// max winstreak
				GUI.Label(new Rect((x + 0.295f) * MyGUIScaleXL, y * MyGUIScaleYL, lxl * MyGUIScaleXL, yy * MyGUIScaleYL),
						m_UserRankList[i].m_MaxWinStreak.ToString());
			}

			// The offset advances for every row, drawn or not, so row positions depend only on
			// index and scroll.
			y += yy;
			y += yyy;
		}

		// down-check
		if (m_bMouseDown)
			m_DownIndex = m_CurIndex;

		GUI.EndGroup();

		GUI.matrix = SvMat;
		GUI.skin.font = SvFt;
		GUI.skin.label.normal.textColor = SvCl;
		GUI.skin.label.alignment = SvAnc;
	}

	public Texture2D m_ImgRankNo1;
	public Texture2D m_ImgRankNo2;
	public Texture2D m_ImgRankNo3;

	public Texture2D m_ImgRankBar;
	public Texture2D m_ImgRankBarMe;

	public GameObject m_BtnGameReady;
}
