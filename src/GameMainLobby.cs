/*
 * Boot scene. It keeps the IAP and Kakao objects alive across scene loads through static fields,
 * picks the interface language, and starts the license and root checks. It then loads the GameLogo
 * scene once no check flag is pending, the device is not flagged as rooted and two seconds have
 * passed. Other scenes reach those objects through the static fields.
 */
using UnityEngine;

public class GameMainLobby : MonoBehaviour
{
	public static GameObject m_IAPManager = null;
    public GameObject m_IAPManagerTemp;

    public GameObject m_KakaoAPITemp;
    public static GameObject m_KakaoAPI;

    public static bool m_bCheckHacking; // 메모리 핵 체크 실행중
    public static bool m_bRooting; // 루팅폰에서 실행 여부

    private bool m_bCheckLicense; // 라이센스 체크 실행중
    private bool m_bGetUserId; // 유저 아이디 가져오기 실행중

    private float m_TimeWait = 2.0f;

    void Awake()
    {
        GamePlay.InitGameAtFirstStart();
    }

	void Start()
	{
		// Must run before the calls below, because each of them reads m_IAPManager.
		m_IAPManager = m_IAPManagerTemp;
		DontDestroyOnLoad(m_IAPManager);

        m_KakaoAPI = m_KakaoAPITemp;
        DontDestroyOnLoad(m_KakaoAPI);

		LoadGameLanguage();

        GetUserId();

		CheckLicense();
        CheckHacking();

        MyDBNet.StartDBProc();
	}

    void GetUserId()
    {
        GamePlay.m_UserId = "guest"; // 에러시 대비

        if (m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)
        {
            // 로그인 화면에서 가져온다
        }
    }

    void CheckHacking()
    {
        if (m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)
        {
            m_bCheckHacking = true;
            m_IAPManager.GetComponent<IAPManager>().CheckRootingPhone();
        }
    }

	void CheckLicense()
	{
        // The Kakao build is marked free-licensed and skips the check; other builds query the
        // license only when not already free.
        if (m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)
        {
            m_IAPManager.GetComponent<IAPManager>().m_bFreeLicense = true;
        }
        else
        {
            if (!m_IAPManager.GetComponent<IAPManager>().m_bFreeLicense)
            {
                m_bCheckLicense = true;
                m_IAPManager.GetComponent<IAPManager>().CheckLVLLicense();
            }
        }
	}

    void Update()
    {
        m_TimeWait -= Time.deltaTime;

        if (m_bCheckLicense)
        {
            if (IAPManager.m_bLicenseAllow)
            {
                m_bCheckLicense = false;
            }

            // A denied license ends the app, while an allowed one clears the flag that blocks the
            // scene change below.
            if (IAPManager.m_bLicenseDontAllow)
            {
                Application.Quit();
            }
        }

        if (m_bGetUserId)
        {
            if (m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)
            {
            }
            else
            {
                if (!string.IsNullOrEmpty(GamePlay.m_DeviceId))
                {
                    m_bGetUserId = false;
                }
            }
        }

        // While m_bRooting is set, the scene change below is blocked, so Escape is the way out.
        if (m_bRooting && Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (!m_bCheckLicense && !m_bGetUserId && !m_bCheckHacking && !m_bRooting && m_TimeWait <= 0.0f)
        {
            Application.LoadLevel("GameLogo");
        }
    }

	public static void SaveGameLanguage()
	{
		// Any language other than English is stored as Korean.
		string str1 = "Korean";
		if (GamePlay.m_CurLanguage == GameLanguage.English)
		{
			str1 = "English";
		}
		
		PlayerPrefs.SetString("MyGameLanguage", str1);
	}
	
	public static void LoadGameLanguage()
	{
        // English is the fallback when a stored value matches neither name; such a value is not
        // saved again.
        GamePlay.m_CurLanguage = GameLanguage.English;

		string str1 = PlayerPrefs.GetString("MyGameLanguage", string.Empty);
		if (str1 == "Korean")
		{
			GamePlay.m_CurLanguage = GameLanguage.Korean;
		}
		if (str1 == "English")
		{
			GamePlay.m_CurLanguage = GameLanguage.English;
		}
		
		// Happens only when nothing is stored. The system language decides, the Kakao build forces
		// Korean, and the result is saved so that later launches read it back; an English device
		// on the Kakao build thus stores Korean.
		if (string.IsNullOrEmpty(str1))
		{
			str1 = Application.systemLanguage.ToString();
			if (str1 == "Korean")
			{
				GamePlay.m_CurLanguage = GameLanguage.Korean;
			}

            if (m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)
            {
                GamePlay.m_CurLanguage = GameLanguage.Korean;
            }
			
			SaveGameLanguage();
		}
	}
}
