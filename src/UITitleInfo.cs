/*
 * Runs the lobby title bar. Awake loads the PlayerInfoWindow prefab from Resources and parents it
 * under this object, and Start hides the star and free-charge widgets outside the Kakao build.
 * Other UI code calls ShowItemsOnShop and ShowPlayerInfoWindow to toggle buttons and that window.
 * Every frame, in the Kakao build only, it refreshes a countdown to the next free star charge.
 */
using UnityEngine;

public class UITitleInfo : MonoBehaviour
{
    public GameObject m_BarTop;
    public GameObject m_BtnGamePlay;
    /// <summary>
    /// Created in Awake, not assigned in the inspector; the null checks below cover a failed load.
    /// </summary>
    GameObject m_PlayerInfoWindow;
    public GameObject m_BtnMainWeapon;
    public GameObject m_BtnValcanWeapon;
    public GameObject m_BtnShop;
    public GameObject m_BtnSetup;
    public GameObject m_BtnMyInfo;
    public GameObject m_BtnPlusRuby;

    public GUIText m_TextRuby;
    public GUIText m_TextGold;
    public GUIText m_TextStar;
    public GUIText m_TextFreeCharge;
    public GUITexture m_GImgStar;

    /// <summary>
    /// Accumulates frame time so the countdown text is rebuilt about once per second, not every
    /// frame.
    /// </summary>
    float m_TimeT = 0;
    
    // Use this for initialization
    void Awake ()
    {
        m_PlayerInfoWindow = (GameObject)Instantiate(Resources.Load("PlayerInfoWindow", typeof(GameObject)));
        m_PlayerInfoWindow.transform.parent = transform;
        m_PlayerInfoWindow.transform.localPosition = Vector3.zero;
    }

    void Start()
    {
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild != GameBuild.GameBuildKakao)
        {
            m_TextFreeCharge.gameObject.SetActive( false );
            m_TextStar.gameObject.SetActive( false );
            m_GImgStar.gameObject.SetActive( false );
        }
    }
    
    
    public void ShowPlayerInfoWindow(bool bShow)
    {
        if (m_PlayerInfoWindow != null)
        {
            m_PlayerInfoWindow.SetActive( bShow );
        }
    }


    public void ShowItemsOnShop(bool bShow)
    {
        // 상점 처리.. 숨길 것은 숨기고, 보여줄 것은 보여준다..

        m_BtnMainWeapon.SetActive( bShow );
        m_BtnValcanWeapon.SetActive( bShow );

        m_BtnSetup.SetActive( bShow );
        m_BtnShop.SetActive( bShow );
        // The weapon, setup and shop buttons follow bShow as given. The play button and the info
        // window are forced hidden while the UI step is Setup or MyInfo.
        if (GamePlay.m_CurUIStep == UIStep.Setup || GamePlay.m_CurUIStep == UIStep.MyInfo)
            bShow = false;

        m_BtnGamePlay.SetActive( bShow );

        // 자신의 정보보기 창도 숨겨준다.
        if (m_PlayerInfoWindow != null)
        {
            m_PlayerInfoWindow.SetActive( bShow );
        }
    }

    void onUpdatePlayerInfoWindow(float v)
    {
    }

    public GameObject GetPlayerInfoWindow()
    {
        return m_PlayerInfoWindow;
    }


    void Update()
    {
        FreeChargeProc();
    }

    void FreeChargeProc()
    {
        // 카카오가 아닌경우 무료 충전하지 않음.
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild != GameBuild.GameBuildKakao)
            return;

        // Once stars reach the free maximum the countdown stops updating, and the text keeps its
        // last value.
        if (GamePlay.m_StarCount >= GamePlay.m_MaxFreeHeart)
        {
            // 최대 충전..
            return;
        }

        // 1초 단위..
        m_TimeT += Time.deltaTime;
        if (m_TimeT >= 1)
        {
            // Resetting to 0 rather than subtracting 1 drops any extra time, so updates drift
            // slightly later than one per second.
            m_TimeT = 0;

            string str = Camera.main.GetComponent<GamePlay>().GetMsgStr(16);
            str += "\n";

            int s = MyTime.GetHeartFreeChargeTimeRemainSec();
            // Shows minutes and zero-padded seconds; for example s = 125 gives "2 : 05".
            str += string.Format("{0} : {1,2:D2}" , s / 60, s % 60);
            m_TextFreeCharge.text = str;
        }

    }


}
