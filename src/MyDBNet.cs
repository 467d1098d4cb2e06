/*
 * Queues text commands for an HTTP server and downloads images, handling at most one network
 * operation at a time. PhpSendCmd only appends to the static m_MyDBNetList. Each frame, Update
 * calls DBServerProc, which sends the queue head once StartDBProc has run and nothing is in
 * flight; when the queue is empty it fetches the next pending image instead. The coroutines clear
 * m_bServerProc when they finish. The queue head is removed only when the response handler returns
 * true, so a request that is kept is resent on a later frame. All queues and flags are static and
 * shared by every instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// One queued command: m_Id chooses how it is sent and how its reply is handled, and m_ExN is
/// handed back to callers in the payment replies.
/// </summary>
public class CMyDBNetInfo
{
	public string	m_Id;
	public string	m_Msg;
	public string	m_ExStr;
	public int		m_ExN;
	public string	m_PhpFileName;

	public CMyDBNetInfo(){
		m_Id = string.Empty;
		m_Msg = string.Empty;
		m_ExStr = string.Empty;
		m_ExN = 0;
		m_PhpFileName = string.Empty;
	}
}

/// <summary>
/// An image entry keeps m_bNeedUpdate true until its download attempt ends; m_Image stays null if
/// that attempt failed.
/// </summary>
public class CMyImageInfo
{
	public string	m_Url;
	public bool		m_bNeedUpdate;
	public Texture2D m_Image;

	public CMyImageInfo(){
		m_Url = string.Empty;
		m_bNeedUpdate = true;
		m_Image = null;
	}
}

public class MyDBNet : MonoBehaviour {
	/// <summary>
	/// Joins command parts; its first character is also used to split server replies into lines.
	/// </summary>
	public static string m_CmdPattern = "\n";
	static string m_PhpHeadName = "php_bolt_";

	/// <summary>
	/// True while a request or download coroutine is running, which blocks any further send.
	/// </summary>
	public static bool	m_bServerProc = false;
	static bool			m_bMyDBNetStart = false;
	/// <summary>
	/// When false, sends are dropped and Update does nothing; StartDBProc sets it false for one
	/// build type.
	/// </summary>
	static bool			m_bDBNetComm = true;
	public static List <CMyDBNetInfo> m_MyDBNetList = new List<CMyDBNetInfo>();

	public static List <CMyImageInfo> m_MyImageList = new List<CMyImageInfo>();


	void Start () {
	}

	//--------------------------------------------
	public static void StartDBProc(){
		if(GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildNintendoU){
			m_bDBNetComm = false;
			return;
		}

		if(!m_bDBNetComm) return;

		m_bMyDBNetStart = true;
	}

	public static void StopDBProc(){
		m_bMyDBNetStart = false;
	}

	// Update is called once per frame
	void Update () {
		if(m_bDBNetComm)
		{
			DBServerProc();
		}
	}

	//--------------------------------------------
	public static string PhpMakeCmd(params string[] msgs){
		string str = string.Empty;
		for(int i = 0 ; i < msgs.Length ; i++){
			if(i > 0) str += m_CmdPattern;
			str += msgs[i];
		}
		return str;
	}

	/// <summary>
	/// Only enqueues the command; it goes out later from Update, in queue order, once StartDBProc
	/// has run.
	/// </summary>
	public static void PhpSendCmd(string id,string msg,int exN = 0,string exStr = "",string phpFileName = "user.php"){
		if(!m_bDBNetComm) return;

		CMyDBNetInfo info = new CMyDBNetInfo();
		info.m_Id = id;
		info.m_Msg = msg;
		info.m_PhpFileName = phpFileName;
		info.m_ExStr = exStr;
		info.m_ExN = exN;
		m_MyDBNetList.Add(info);
	}

	//--------------------------------------------
	public void DBServerProc(){
		if(m_bServerProc) return;
		if(!m_bMyDBNetStart) return;

		// Queued commands take priority over image downloads.
		if(m_MyDBNetList.Count > 0){
			DBRequest(0);
		}else{
			GetUpdateImage();
		}
	}

	//--------------------------------------------
	public static void AddImageList(string url){
		// Spaces are removed before the duplicate check, so "a b" and "ab" share one entry; empty
		// results are ignored.
		if(string.IsNullOrEmpty(url)) return;
		url = url.Replace(" ","");
		if(string.IsNullOrEmpty(url)) return;

		for(int i = 0; i < m_MyImageList.Count ; i++){
			if(m_MyImageList[i].m_Url == url) return;
		}
		
		CMyImageInfo info = new CMyImageInfo();
		info.m_Url = url;
		info.m_bNeedUpdate = true;
		info.m_Image = null;
		m_MyImageList.Add(info);
	}
	//--------------------------------------------
	public static Texture2D GetImageListImage(string url){
		for(int i = 0 ; i < m_MyImageList.Count ; i++){
			// Returns null until the download attempt has ended, and also when it failed.
			if(!m_MyImageList[i].m_bNeedUpdate && m_MyImageList[i].m_Url == url) return m_MyImageList[i].m_Image;
		}
		return null;
	}

	//--------------------------------------------
	void GetUpdateImage(){
		// Starts only the first pending download, and sets the busy flag so nothing else starts
		// until it ends.
		for(int i = 0 ; i < m_MyImageList.Count ; i++){
			if(m_MyImageList[i].m_bNeedUpdate){
				m_bServerProc = true;
				StartCoroutine(GetUpdateImageSub(m_MyImageList[i].m_Url,i));
				break;
			}
		}
	}
	//--------------------
	IEnumerator GetUpdateImageSub(string url,int c){
		WWW www = new WWW(url);
		yield return www;
		if(www.isDone && www.error == null){
			m_MyImageList[c].m_Image = www.texture;
		}
		m_MyImageList[c].m_bNeedUpdate = false;
		m_bServerProc = false;
	}

	//--------------------------------------------
	void KakaoPayment(int payN){
		string client_id = "YOUR_KAKAO_CLIENT_ID";
		Dictionary<string,string> hp = new Dictionary<string, string>();
		WWWForm form = null;
		string sjson = "{";

		sjson += "\"client_id\":\""+client_id+"\"";
		hp.Add("client_id",client_id);
		form = new WWWForm();
		form.AddField("client_id",client_id);
		sjson += ",\"secret_key\":\"YOUR_KAKAO_SECRET_KEY\"";
		sjson += ",\"service_user_id\":\"";
		sjson += GamePlay.m_UserId;
		sjson += "\"";
		sjson += ",\"platform\":\"";
		hp.Add("secret_key","YOUR_KAKAO_SECRET_KEY");
		form.AddField("secret_key","YOUR_KAKAO_SECRET_KEY");

		hp.Add("service_user_id",GamePlay.m_UserId);
		form.AddField("service_user_id",GamePlay.m_UserId);
		if(GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_PayMarket == PayMarket.TStore){
			sjson += "tstore";
			hp.Add("platform","tstore");
			form.AddField("platform","tstore");
		}else{
			sjson += "google";
			hp.Add("platform","google");
			form.AddField("platform","google");
		}

		string price = GameMainLobby.m_IAPManager.GetComponent<IAPManager>().GetPurchaseItemPrice(payN,true);
		sjson += "\"";
		sjson += ",\"price\":\"";
		sjson += price;
		sjson += "\"";
		sjson += ",\"currency\":\"";
		hp.Add("price",price);
		form.AddField("price",price);
		sjson += "KRW";
		hp.Add("currency","KRW");
		form.AddField("currency","KRW");
		sjson += "\"";
		sjson += ",\"os\":\"";
		sjson += "android";
		hp.Add("os","android");
		form.AddField("os","android");
		sjson += "\"";
		sjson += ",\"buy_no\":";
		// Appends the current seconds to the 20-character prefix and keeps the last 20 characters;
		// a 10-digit seconds value makes 30 characters, so the first 10 are removed.
		string buyno = "12345678901234567890";	//20 string
		ulong ct = (ulong)MyTime.GetMySeconds();
		string cts = ct.ToString();
		buyno += cts;
		int maxlen = 20;
		if(buyno.Length > maxlen){
			buyno = buyno.Remove(0,buyno.Length-maxlen);
		}
		hp.Add("buy_no",buyno);
		form.AddField("buy_no",ct.ToString());
		sjson += ct;
		sjson += "}";
		
		string jsonStr = Json.Serialize(hp);
		Debug.Log("mystr==buy_no:"+ct);
		
		StartCoroutine(KakaoPaymentSub(sjson,form));
	}
	//--------------------
	IEnumerator KakaoPaymentSub(string str,WWWForm form){
		string url = "https://gameapi.kakao.com/payment_v1/payments.json";
		WWW www;
		if(form != null) www = new WWW(url,form);
		else{
			var encoding = new System.Text.ASCIIEncoding();
			byte[] formData = encoding.GetBytes(str);
			Hashtable header = new Hashtable();
			header.Add("Content-Type","application/json");
			header.Add("Content-Length",formData.Length);
			www = new WWW(url,formData,header);
		}
		yield return www;
		if(www.isDone && www.error == null && www.text.Length > 0){
			Debug.Log("---json called---" + www.text);
		}
		m_MyDBNetList.RemoveAt(0);
		m_bServerProc = false;
	}

	//--------------------
	public void DBRequest(int c){
		string sendStr = m_MyDBNetList[c].m_Id;
		if(sendStr == "KakaoPayment"){
			m_bServerProc = true;
			KakaoPayment(m_MyDBNetList[c].m_ExN);
			return;
		}

		sendStr += m_CmdPattern;
		sendStr += m_MyDBNetList[c].m_Msg;
		m_bServerProc = true;
		DBRequestSub(sendStr,m_PhpHeadName+m_MyDBNetList[c].m_PhpFileName);
	}

	//-----------------------------
	void DBRequestSub(string msg,string phpfile){
		WWWForm form = new WWWForm();
		form.AddField("boltcmd",msg);
		StartCoroutine(DBRequestSubEnum(form,phpfile));
	}
	//--------------------
	IEnumerator DBRequestSubEnum(WWWForm form,string phpfile){
		string url = "https://www.gameserver.example/myphp/bolt/"+phpfile;
		// Builds for GameBuildKakao post to a separate server directory.
		if(GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)  url = "https://www.gameserver.example/myphp/bolt_kakao/"+phpfile;
		WWW www = new WWW(url,form);
		yield return www;
		
		bool bProcessed = true;
		if(www.isDone && www.error == null){
			bProcessed = DBNetCompleteProcessComplete(true,www.text);
		}else{
			bProcessed = DBNetCompleteProcessComplete(false,string.Empty);
		}

		// A false result keeps the head queued so it is resent; the busy flag is cleared either
		// way.
		if(bProcessed) m_MyDBNetList.RemoveAt(0);
		m_bServerProc = false;
	}

	//--------------------
	bool DBNetCompleteProcessComplete(bool bSucc,string str = ""){
		string dbcmd = m_MyDBNetList[0].m_Id;
		// Success resets the retry count, and a failure uses up one retry. Once the count is 0, a
		// failure falls through and the request is dropped.
		if(dbcmd == "save_info"){
			if(bSucc) GamePlay.m_SaveInfoCount = 0;
			else
				if(GamePlay.m_SaveInfoCount > 0){
					GamePlay.m_SaveInfoCount--;
					return  false;
				}
		}

		if(dbcmd == "msg_read"){
			if(bSucc){
				if(!string.IsNullOrEmpty(str)){
					// Each line of the reply becomes its own message box.
					string[] strlist = str.Split(m_CmdPattern[0]);
					if(strlist.Length > 0){
						for(int i = 0 ; i < strlist.Length ; i ++){
							GamePlay.CreateMsgBox(strlist[i], true);
						}
					}
				}
			}
		}

		if(dbcmd == "app_ver"){
			if(bSucc){
				if(!string.IsNullOrEmpty(str)){
					if(str.Length > 0){
						// Any non-empty reply locks the game and shows message 40 with the reply
						// text attached.
						GamePlay.m_bGameLock = true;
						GamePlay.CreateMsgBox(Camera.main.GetComponent<GamePlay>().GetMsgStr(40),true,"MsgBox_AppVer",0,str);
					}
				}
			}
		}

		if(dbcmd == "rank_list"){
			if(bSucc){
				if(!string.IsNullOrEmpty(str)){
					UIRank.ParseRankList(str);
				}
			}
		}

		if(dbcmd == "pay_ready")
		{
			MyMsgTipBar.SetMsgOff();
			bool bOk = false;
			if(bSucc){
				// A non-empty reply is passed on with m_ExN; an empty reply or a failure shows
				// message 14.
				if(!string.IsNullOrEmpty(str)){
					GamePlay.CreateMyCaller("pay_ready",m_MyDBNetList[0].m_ExN,str);
					bOk = true;
				}
			}
			if(!bOk) Camera.main.GetComponent<GamePlay>().CreateMsgBox(14, true);
		}
		if(dbcmd == "pay_complete")
		{
			MyMsgTipBar.SetMsgOff();
			bool bOk = false;
			if(bSucc){
				if(!string.IsNullOrEmpty(str)){
					string[] strlist = str.Split(m_CmdPattern[0]);
					// Success needs at least two lines: "1001" first and an integer second.
					// Otherwise message 12 is shown.
					if(strlist.Length >= 2){
						if(strlist[0] == "1001"){
							int rubycount = 0;
							if(int.TryParse(strlist[1],out rubycount)){
								GamePlay.CreateMyCaller("pay_complete",m_MyDBNetList[0].m_ExN);
								bOk = true;
							}
						}
					}
				}
			}
			if(!bOk) Camera.main.GetComponent<GamePlay>().CreateMsgBox(12, true);
		}
		if(dbcmd == "login" || dbcmd == "kakao_login" || dbcmd == "facebook_login"){
			if(bSucc){
				if(SetLoginedValue(str)) return true;
				else{
					// Reply codes other than these three show nothing when the login data does not
					// parse.
					if(str == "2") MyMsgTipBar.SetMsg("Invalid input.",3,0.5f,false,false);
					if(str == "1") MyMsgTipBar.SetMsg("No exist ID.",3,0.5f,false,false);
					if(str == "-1") MyMsgTipBar.SetMsg("Unknown error.",3,0.5f,false,false);
				}
			}else{
				MyMsgTipBar.SetMsg("Can't connect to server.",3,0.5f,false,false);
			}
		}
		return true;
	}

	/// <summary>
	/// Needs exactly five lines starting with "1001". The third line is loaded as save data. A
	/// non-negative fourth line that differs from the local ruby count replaces it, and the message
	/// shows the difference: local 40 and server 55 give 15, while local 55 and server 40 give -15.
	/// </summary>
	bool SetLoginedValue(string str){
		string[] strlist = str.Split(m_CmdPattern[0]);
		//1001
		//1001,0,40,0,0
		if(strlist.Length == 5){
			if(strlist[0] == "1001"){
				GamePlay.m_SaveDataStr = strlist[2];
				GamePlay.ParseLoadGameInfo();
				int mygetRuby = -1;
				if(!int.TryParse(strlist[3],out mygetRuby)) mygetRuby = -1;
				if(mygetRuby >= 0 && GamePlay.m_RubyCount != mygetRuby){
					int add = mygetRuby-GamePlay.m_RubyCount;
					GamePlay.m_RubyCount = mygetRuby;
					string mymsg =Camera.main.GetComponent<GamePlay>().GetMsgStr(31);
					mymsg = mymsg.Replace("#",add.ToString());
					GamePlay.CreateMsgBox(mymsg, true);
				}
				GamePlay.Login();
				return true;
			}
		}

		return false;
	}
}
