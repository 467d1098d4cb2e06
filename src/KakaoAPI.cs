/*
 * Bridges game code to a native login, messaging and payment layer. The public Kakao* methods
 * forward requests by name through IAPManager.m_CurActivity, and the Unity_* methods take each
 * result back. Login runs as a chain: a successful login requests the local user, and that reply
 * fills GamePlay's user id and message flag. Unity_AddFriendCompleteSuccess then ends the chain
 * through GameLogo.KakaoLoginComplete. A failure at any of those steps falls into KakaoLoginError.
 */
using System;
using UnityEngine;

public class KakaoAPI : MonoBehaviour {

    /// <summary>
    /// Awake runs before any Start in the scene, so IAPManager.Init has run before the forwarding
    /// methods below reach IAPManager.m_CurActivity.
    /// </summary>
    private void Awake()
    {
        IAPManager.Init();    
    }

    // Use this for initialization
    void Start () {
	}

    public static string m_KakaoLastError = string.Empty;

    public void KakaoReady()
    {
        IAPManager.m_CurActivity.Call("Kakao_Ready");        
    }
    public void KakaoUserLogin()
    {
        IAPManager.m_CurActivity.Call("Kakao_LoginFirstUser");
    }
    public void KakaoLocalUser()
    {
        IAPManager.m_CurActivity.Call("Kakao_LocalUser");
    }

    public void KakaoSendMessageInvite(string toidstr, string msg)
    {        
        // Recipient and text travel as one argument joined by the whole MyDBNet.m_CmdPattern
        // string, for example "id" + pattern + "hi"; hearts use the same join.
        IAPManager.m_CurActivity.Call("Kakao_SendMessageInvite", toidstr + MyDBNet.m_CmdPattern + msg);
    }
    public void KakaoSendMessageHeart(string toidstr, string msg)
    {
        IAPManager.m_CurActivity.Call("Kakao_SendMessageHeart", toidstr + MyDBNet.m_CmdPattern + msg);
    }    
    public void KakaoLogout()
    {
        IAPManager.m_CurActivity.Call("Kakao_Logout");        
    }    
    public void KakaoUnregist()
    {
        IAPManager.m_CurActivity.Call("Kakao_Unregist");
    }

    public void KakaoPayment(string price)
    {
        IAPManager.m_CurActivity.Call("Kakao_Payment", price);
    }

	// Update is called once per frame
	void Update () {
    
	}

    public void Unity_SendMessageInviteCompleteSuccess()
    {
    }
    public void Unity_SendMessageInviteCompleteFailed(string res)
    {
    }

    public void Unity_SendMessageHeartCompleteSuccess()
    {
    }
    public void Unity_SendMessageHeartCompleteFailed(string res)
    {
    }

    public void Unity_PaymentCompleteSuccess()
    {
    }
    public void Unity_PaymentCompleteFailed(string res)
    {
    }

    public void Unity_LogoutCompleteSuccess()
    {
        // The lock is cleared first on both outcomes, so the game is not left blocked whichever
        // reply arrives; both paths need a GamePlay component on Camera.main.
        GamePlay.m_bGameLock = false;
        Camera.main.GetComponent<GamePlay>().LogoutSub();
    }
    public void Unity_LogoutCompleteFailed(string res)
    {
        GamePlay.m_bGameLock = false;
        Camera.main.GetComponent<GamePlay>().CreateMsgBox(100, true);
    }

    public void Unity_UnregistCompleteSuccess()
    {
        GamePlay.m_bGameLock = false;
        Camera.main.GetComponent<GamePlay>().UnregistSub();
    }
    public void Unity_UnregistCompleteFailed(string res)
    {
        GamePlay.m_bGameLock = false;
        Camera.main.GetComponent<GamePlay>().CreateMsgBox(102, true);
    }

    public void Unity_FirstUser()
    {
        GameLogo.KakaoNeedLogin(true);        
    }

    //登录成功
    public void Unity_LoginCompleteSuccess()
    {
        Debug.Log("--- kakao Login Success ----");
        GameLogo.SetKakaoMsg("Loading my information...");        
        // Login is not finished here: the next step is the local-user request, whose reply arrives
        // in Unity_LocalUserCompleteSuccess or Unity_LocalUserCompleteFailed.
        KakaoLocalUser();
    }

    //登录失败
    public void Unity_LoginCompleteFailed(string res)
    {
        Debug.Log("--- kakao Login Failed  ----");
        KakaoLoginError();
    }

    public void Unity_LocalUserCompleteSuccess(string res)
    {
        // Splits on only the first character of MyDBNet.m_CmdPattern and accepts exactly five
        // fields; any other count leaves GamePlay's user fields unchanged.
        string[] val = res.Split(MyDBNet.m_CmdPattern[0]);
        if (val.Length == 5)
        {
            GamePlay.m_bUserMessageOn = false;
            // The flag comes from a substring match after lowercasing. "False" or "0", or any
            // value containing a 0 such as "10", makes m_bUserMessageOn true; "true" or "1" leaves
            // it false.
            string str = val[3].ToLower();
            if (str.IndexOf("false") >= 0)
            {
                GamePlay.m_bUserMessageOn = true;
            }
            if (str.IndexOf("0") >= 0)
            {
                GamePlay.m_bUserMessageOn = true;
            }

            // Only field 0, the user id, and field 3 are read from the reply.
            GamePlay.m_UserId = val[0];
        }        
    }
    public void Unity_LocalUserCompleteFailed(string res)
    {
        Debug.Log("--- kakao Login Failed  ----");
        KakaoLoginError();        
    }

    public void Unity_AddAppFriend(string str)
    {
        string[] val = str.Split(MyDBNet.m_CmdPattern[0]);
        if (val.Length == 5)
        {
            bool bInvitable = false;
            string st = val[3].ToLower();
            if (st.IndexOf("false") >= 0)
            {
                bInvitable = true;
            }
            if (st.IndexOf("0") >= 0)
            {
                bInvitable = true;
            }

        }
    }

    public void Unity_AddFriend(string str)
    {
        string[] val = str.Split(MyDBNet.m_CmdPattern[0]);
        if (val.Length == 5)
        {
            bool bInvitable = false;
            string st = val[3].ToLower();
            if (st.IndexOf("false") >= 0)
            {
                bInvitable = true;
            }
            if (st.IndexOf("0") >= 0)
            {
                bInvitable = true;
            }

            bool bRegistered = true;
            st = val[4].ToLower();
            if (st.IndexOf("false") >= 0)
            {
                bRegistered = false;
            }
        }        
        
    }
    public void Unity_AddFriendCompleteSuccess()
    {
        Debug.Log("------Friend_Complete----Success---");
        GameLogo.KakaoLoginComplete();        
    }
    public void Unity_AddFriendCompleteFailed(string res)
    {
        Debug.Log("------Friend_Complete---Failed----" + res);
        KakaoLoginError();
    }

    /// <summary>
    /// Shared failure path for the login, local-user and friend steps: it calls
    /// GameLogo.KakaoNeedLogin(true) and replaces the status text with an error line.
    /// </summary>
    void KakaoLoginError()
    {
        GameLogo.KakaoNeedLogin(true);                
        GameLogo.SetKakaoMsg("Kakao Login ERROR !!");
    }

    public void Unity_OpenURL()
    {
    }
}
