/*
 * Links the game to Android through the current activity, which Init caches; most methods just
 * pass a call into that Java object. Billing is set up once, for Google or the T-Store.
 * PayPurchase blocks a second purchase while one is running and sends the request. The
 * single-string public methods take results back; completion or cancel hands off to GamePlay and
 * releases the lock. Other calls cover vibration, device id, language, licence checks and root
 * detection.
 */
using System;
using System.Security.Cryptography;

using UnityEngine;


public class IAPManager : MonoBehaviour
{
	/// <summary>
	/// Static and shared by every instance and the static helpers; OnDestroy disposes it and sets
	/// it to null, so the next Init fetches it again.
	/// </summary>
	public static AndroidJavaObject m_CurActivity;
	public GameBuild m_GameBuild;
	
	public bool m_bFreeLicense;
	public static bool m_bLicenseAllow;
	public static bool m_bLicenseDontAllow;
	/// <summary>
	/// Static lock, set by PurchaseStart and cleared by PurchaseEnd on completion or cancel.
	/// </summary>
	static bool m_bPurchaseLock = false;
	private string m_ItemId = string.Empty;
	private string m_LastError = string.Empty;
	/// <summary>
	/// Starts true, and only InitIAPFailed sets it false, so purchases are allowed before any
	/// billing result arrives.
	/// </summary>
	static bool m_bPurchaseInited = true;
	
	public string m_base64EncodedPublicKey = string.Empty;
	public string m_TStoreAppId = string.Empty;
	
	int m_ItemN;
	static bool m_bBillingStart = false;
	
	/// <summary>
	/// Parallel arrays indexed by item number; CheckItemCount requires all five to have the same
	/// nonzero length.
	/// </summary>
	public string[] m_StoreId_Name;		// GooglePayment, ONE-Store
	public string[] m_TStore_StoreId_Name;
	public string[] m_Item_Kor_Price;
	public string[] m_Item_Eng_Price ;
	public int[] m_Item_Count;
	public PayMarket m_PayMarket;
	public TStorePluginMode m_TStorePluginMode;
	string m_StrJson = string.Empty;
	string m_StrSignature = string.Empty;
	
	void Awake()
	{
		Init();
	}
	public static void Init()
	{
		if( m_CurActivity != null )
		{
			return;
		}
		AndroidJNI.AttachCurrentThread();
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			if (jc != null)
			{
				m_CurActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
				jc.Dispose();
			}
		}
	}
	void OnDestroy()
	{
		if( m_CurActivity != null )
		{
			m_CurActivity.Dispose();
			m_CurActivity = null;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
	}

	public string GetLastError()
	{
		return m_LastError;
	}
	
	public void GetAndroidDeviceLanguage()
	{
		m_CurActivity.Call("GetAndroidDeviceLanguage");
	}
	public void LVLLicenseAllow(string str)
	{
		m_bLicenseAllow = true;
	}
	
	public void LVLLicenseDontAllow(string str)
	{
		m_bLicenseDontAllow = true;
	}
	
	public void ResAndroidDeviceLanguage(string lang)
	{
		Debug.Log(lang);
	}
	
	
	public void GetAndroidDeviceId()
	{
		m_CurActivity.Call("GetAndroidDeviceId");
	}
	public void ResAndroidDeviceId(string deviceId)
	{
		GamePlay.m_DeviceId = deviceId;
	}
	
	public void InitBilling()
	{
		if( m_GameBuild == GameBuild.GameBuildNintendoU )
		{
			return;
		}
		
		if( m_bBillingStart ) return;
		m_bBillingStart = true;
		
		if (m_PayMarket == PayMarket.Google) {
			InitGoogleIAP();
		}
		else
		{
			InitTStoreIAP();
		}
	}

	
	public void InitVibrator()
	{
		m_CurActivity.Call("InitVibrator");
	}
	
	/// <summary>
	/// Static; does nothing until Init has found an activity.
	/// </summary>
	public static void Vibrate(long v)
	{
		if( m_CurActivity != null )
		{
			m_CurActivity.Call("Vibrate", v);
		}
	}
	
	
	/// <summary>
	/// Refuses while another purchase holds the lock or n is outside the item list; on success it
	/// records the item and clears the previous JSON and signature.
	/// </summary>
	bool PurchaseStart(int n)
	{
		if( IsPurchaseing() )
		{
			return false;
		}
		
		if( m_StoreId_Name.Length <= 0 ) return false;
		
		if( n < 0 ) return false;
		if( n >= m_StoreId_Name.Length ) return false;
		
		m_bPurchaseLock = true;
		m_ItemN = n;
		m_ItemId = m_StoreId_Name[n];
		
		m_StrJson = string.Empty;
		m_StrSignature = string.Empty;
		
		return true;
	}
	
	void PurchaseEnd()
	{
		m_bPurchaseLock = false;
		m_ItemId = string.Empty;
	}
	
	public static bool IsPurchaseing()
	{
		return m_bPurchaseLock;
	}
	
	
	bool CheckItemCount()
	{
		if( m_StoreId_Name.Length <= 0 ) return false;
		
		if( m_StoreId_Name.Length != m_TStore_StoreId_Name.Length ) return false;
		if( m_StoreId_Name.Length != m_Item_Count.Length ) return false;
		
		if( m_StoreId_Name.Length != m_Item_Kor_Price.Length ) return false;
		if( m_StoreId_Name.Length != m_Item_Eng_Price.Length ) return false;
		
		return true;
	}
	
	
	public int GetPurchaseItemN()
	{
		return m_ItemN;
	}
	public string GetPurchaseItemPrice(int n, bool bUseOnlyNum = true)
	{
		// Korean prices are used when the language is Korean or the build is Kakao, English prices
		// otherwise; an index out of range gives an empty string.
		bool bC = false;
		bool bK = false;
		
		if( bC == false )
		{
			if( GamePlay.m_CurLanguage == GameLanguage.Korean ) bK = true;
		}
		if( m_GameBuild == GameBuild.GameBuildKakao )
		{
			bK = true;
		}
		
		
		
		string price = string.Empty;
		if( bK )
		{
			if( (n >= 0) && (n < m_Item_Kor_Price.Length) )
			{
				price = m_Item_Kor_Price[n];
			}
		}
		else
		{
			if( (n >= 0) && (n < m_Item_Eng_Price.Length) )
			{
				price = m_Item_Eng_Price[n];
			}
		}
		
		if( bUseOnlyNum )
		{
			price = price.Replace("$", string.Empty);
			price = price.Replace(",", string.Empty);
			price = price.Replace(" ", string.Empty);
			// Strips every non-digit, so "$1,200" becomes "1200".
			price = System.Text.RegularExpressions.Regex.Replace(price, @"\D", string.Empty);
		}
		return price;
	}
	
	public int GetPurchaseItemCount(string item)
	{
		int res = 0;
		
		for( int i=0; i<m_StoreId_Name.Length; i++ )
		{
			string strVal = m_StoreId_Name[i];
			
			if( strVal == item)
			{
				res = m_Item_Count[i];
				break;
			}
		}
		return res;
	}
	
	public int GetPurchaseItemCount(int n)
	{
		int res = 0;
		
		if( n>= 0 && n<m_Item_Count.Length )
		{
			res = m_Item_Count[n];
		}
		return res;
	}
	
	/// <summary>
	/// True means only that the request was sent; the outcome arrives later through
	/// PurchaseComplete or PurchaseCanceled.
	/// </summary>
	public bool PayPurchase(int n, string payLoad = "")
	{
		if( IsInited() == false ) return false;
		if( CheckItemCount() == false ) return false;
		
		if( PurchaseStart(n) == false ) return false;
		
		if (m_PayMarket == PayMarket.Google) {
			PurchaseGoogleItem(m_ItemId, payLoad);
		}
		else
		{
			PurchaseTStoreItem(m_ItemId);
		}
		
		return true;
	}
	public void InitIAPSuccess()
	{
	}
	
	public void InitIAPFailed(string res)
	{
		m_bPurchaseInited = false;
	}
	
	public static bool IsInited()
	{
		return m_bPurchaseInited;
	}
	
	public void PurchaseComplete()
	{
		PurchaseComplete(m_ItemId);
	}
	public void PurchaseCanceled()
	{
		PurchaseCanceled("error");
	}
	
	public void PurchaseCompleteTStore(string receipt)
	{
		// Passes the Google-list id stored by PurchaseStart, since GetPurchaseItemCount looks
		// items up by that id.
		PurchaseComplete(m_ItemId);
	}
	
	public void PurchaseCanceledTStore(string message)
	{
		PurchaseCanceled(message);
	}
	
	public void TStoreCommandComplete(string msg)
	{
	}
	
	public void TStoreCommandFailed(string msg)
	{
	}
	
	public void Unity_Rooting(string res)
	{
		// Only "1" marks the device as rooted, but any reply ends the hacking check.
		if( res == "1")
		{
			GameMainLobby.m_bRooting = true;
			MyMsgTipBar.SetMsg("This game can not run in Rooting-Mode.", 0f, 0.5f, false, false, false);
		}
		
		GameMainLobby.m_bCheckHacking = false;
	}
	
	
	public void PurchaseComplete(string item)
	{	
		Debug.Log("-----Purchase Complete------");
		
		string billType = "iphone";
		int itemCount	= GetPurchaseItemCount(item);
		
		billType = "android";
		Camera.main.GetComponent<GamePlay>().PurchaseCompleteProc(itemCount);
		
		PurchaseEnd();
	}
	
	public void PurchaseCanceled(string res)
	{
		Debug.Log("-----Purchase Canceled------");
		
		Camera.main.GetComponent<GamePlay>().PurchaseFailedProc();
		
		PurchaseEnd();
	}
	
	public void PurchaseCompleteSignature(string strSignature)
	{
		m_StrSignature = strSignature;
	}
	
	public void PurchaseCompleteJson(string strJson)
	{
		m_StrJson = strJson;
	}
	
	public void CheckRootingPhone()
	{
		Debug.Log ("--CheckRootingPhone--");
		m_CurActivity.Call("CheckRootingPhone");
	}
	
	public void InitGoogleIAP()
	{
		string strItemHex = string.Empty;
		
		// Joins the ids with MyDBNet.m_CmdPattern between them, so ids a, b, c become one string
		// with the separator after a and after b.
		for( int i=0; i<m_StoreId_Name.Length; i++ )
		{
			string item = m_StoreId_Name[i];
			if( strItemHex.Length > 0 )
			{
				strItemHex += MyDBNet.m_CmdPattern;
			}
			strItemHex += item;
		}
		
		m_CurActivity.Call("InitGoogleIAP", m_base64EncodedPublicKey, strItemHex);
	}
	
	public void PurchaseGoogleItem(string item, string payLoad)
	{
		m_CurActivity.Call("PurchaseGoogleItem", item, payLoad);
	}
	
	
	public void InitTStoreIAP()
	{
		string strM = "development";
		
		if( m_TStorePluginMode == TStorePluginMode.release )
		{
			strM = "release";
		}
		
		// T-Store
		m_CurActivity.Call("InitTStoreIAP", strM);	
	}

	/// <summary>
	/// Picks the T-Store id by the stored m_ItemN, not by the item argument; if the two lists
	/// differ in length it returns an empty string.
	/// </summary>
	string ChangeTStoreItemId(string item)
	{
		string realTStoreId = string.Empty;
		
		if( m_StoreId_Name.Length != m_TStore_StoreId_Name.Length )
		{
			return realTStoreId;
		}
		
		realTStoreId = m_TStore_StoreId_Name[m_ItemN];
		
		return realTStoreId;
	}
	public void PurchaseTStoreItem(string item)
	{
		item = ChangeTStoreItemId(item);
		
		m_CurActivity.Call("PurchaseTStoreItem", m_TStoreAppId, item);
	}
	
	
	public void CheckLVLLicense()
	{
		m_CurActivity.Call("CheckLVLLicense");
	}
	
}
