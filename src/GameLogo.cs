/*
 * Runs the login screen before the game scene. In the Kakao build it hides the guest button and
 * starts the Kakao login once per process, then, after Kakao reports success, sends a single
 * server login and waits for it. Other builds count as logged in at once. Static setters can be
 * called outside the frame loop and only raise flags, and Update copies them to the interface each
 * frame. It loads the GamePlay scene once login holds and the two-second wait has run out.
 */
using UnityEngine;
using System.Collections;

public class GameLogo : MonoBehaviour
{
    public static bool m_bKakaoLoginButtonShow; // "로그인" 버튼 표시
	public static bool m_bKakaoAutoLogin = true; // 실행시 자동으로 로그인 버튼을 누른다
	public GameObject m_KakaoLoginGroup;
	public GameObject m_ButtonLoginKakao; // KAKAO 로그인 버튼
	public GameObject m_ButtonLoginGuest; // Guest 로그인 버튼
	public GUIText m_TextKakaoMsg;
	
	private static string m_KakaoMsg = string.Empty;
	private static bool m_bKakaoMsgChanged;

	private static bool m_bKakaoLoginComplete; // KAKAO 로그인 완료
    private bool m_bLoading = false;
    private float m_TimeWait = 2.0f;

	private static bool m_bKakaoLoginButtonStateChanged;
	public static bool m_bTryServerLogin;

    void Start()
    {
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)
        {
            m_bTryServerLogin = true;

			m_KakaoLoginGroup.SetActive(true);
			m_ButtonLoginGuest.SetActive(false);

			// 실행시 자동으로 kakao 로그인 버튼을 누른다.
			if (m_bKakaoAutoLogin)
			{
				// The flag is static, so the automatic login fires only on the first visit to this
				// scene in a process.
				m_bKakaoAutoLogin = false;
				m_bKakaoLoginButtonShow = false; // 로그인버튼을 숨겨야 카카오 로그인창이 뜬다.
				KakaoNeedLoginSub(m_bKakaoLoginButtonShow);
				
				GameMainLobby.m_KakaoAPI.GetComponent<KakaoAPI>().KakaoReady();
			}
        }
        else
        {
            KakaoLoginComplete();
            GamePlay.Login();
        }
    }

    void GameLoading()
    {
        // Set before the coroutine so that Update returns early and the load starts only once.
        m_bLoading = true;
        StartCoroutine(LoadMyGame());
    }

    public static void SetKakaoMsg(string msg)
    {
        m_KakaoMsg = msg;
        m_bKakaoMsgChanged = true;
    }

	public static void KakaoLogout()
	{
		m_bKakaoLoginComplete = false;
        KakaoNeedLogin(true);
	}

    public static void KakaoLoginComplete()
    {
        m_bKakaoLoginComplete = true;
    }

	public static void KakaoNeedLogin(bool bShow)
	{
		m_bKakaoLoginButtonStateChanged = true;
		// Only records the state; Update applies it to the buttons while login is not complete.
		m_bKakaoLoginButtonShow = bShow;

		if (bShow)
		{
			SetKakaoMsg(string.Empty);
		}
	}

	private void KakaoNeedLoginSub(bool bShow)
	{
		m_ButtonLoginKakao.SetActive(bShow);

		if (!bShow)
		{
			m_ButtonLoginGuest.SetActive(false);
		}
	}

    IEnumerator LoadMyGame()
    {
        AsyncOperation async = Application.LoadLevelAsync("GamePlay");
        yield return async;
    }

    void Update()
    {
        if (m_bLoading)
            return;

        // Counts down even while waiting on the server, so a login that finishes after two seconds
        // loads the game on that same frame.
        m_TimeWait -= Time.deltaTime;
		
		if (m_bKakaoMsgChanged)
		{
			m_bKakaoMsgChanged = false;
			m_TextKakaoMsg.text = m_KakaoMsg;
		}
		
		if (m_bKakaoLoginComplete)
		{
			if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)
			{
				if (!GamePlay.IsLogin())
				{
					// Cleared on first use, so kakao_login is sent once, while Update keeps
					// returning until GamePlay reports the user as logged in.
					if (m_bTryServerLogin)
					{
						m_bTryServerLogin = false;
						SetKakaoMsg("Please wait... Connecting to Server.");
						MyDBNet.PhpSendCmd("kakao_login", MyDBNet.PhpMakeCmd(new string[] { GamePlay.m_UserId }), 0, string.Empty, "user.php");
					}

					return;
				}
			}

			if (m_TimeWait <= 0.0f)
            {
                GameLoading();
            }
		}
		else
		{
			if (m_bKakaoLoginButtonStateChanged)
			{
				m_bKakaoLoginButtonStateChanged = false;
				KakaoNeedLoginSub(m_bKakaoLoginButtonShow);
			}
			
			if (m_ButtonLoginKakao.GetComponent<MyExButton>().IsBtnClicked())
			{
				SetKakaoMsg("Connecting...");
				GameMainLobby.m_KakaoAPI.GetComponent<KakaoAPI>().KakaoUserLogin();
			}
		}
    }
}
