/*
 * Runs the lobby and play loop of one Unity scene. It builds and destroys the lobby panels for
 * each UIStep and keeps the player's currencies, purchases and unlocks in static fields. It
 * persists those as a comma-separated code/value string, locally and to a server. Every frame
 * Update runs a fixed chain: the message-box queue, the root check, the game lock, one-shot
 * callers, loop callers, then either the score screen during play or the lobby panel handlers.
 * Screen changes go through a door object: UIDoorClose creates it, onCompleteDoorClosed switches
 * step or starts play, and IsGameLock blocks input while it exists. InitGameAtFirstStart must
 * allocate the per-kind arrays before Start loads or saves anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Prime31;

/// <summary>
/// Mixes per-instance panel references with many static fields; the static ones survive a scene
/// load such as the one in LogoutSub, so values like m_CurUIStep and the currency counters carry
/// over.
/// </summary>
public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Lobby panel instances created from Resources prefabs by ChangeUIStep; each is null whenever
    /// its panel is off screen, and the per-frame handlers test that null to decide which panel
    /// takes input.
    /// </summary>
    private GameObject m_UITitleInfo;
    private GameObject m_UIGameHelp;
    private GameObject m_UIShop;
    private GameObject m_UIMsg;
    private GameObject m_UIRank;
    private GameObject m_UIMainWeapon;
    private GameObject m_UIValcanWeapon;
    private GameObject m_MapSelect;
    private GameObject m_UISetup;
    private GameObject m_UIMyInfo;

    private GameObject m_BgLobby;

    public Camera m_UICamera;

    /// <summary>
    /// Static so that the static IsGameLock can see it; while a door object exists, lobby and play
    /// input are blocked.
    /// </summary>
    private static GameObject m_UIDoor = null;

    /// <summary>
    /// The box on screen, always built for the entry at the front of m_MsgBoxList.
    /// </summary>
    private GameObject m_MsgBox = null;

    public AudioClip m_BgmTitle;
    public AudioClip m_BgmPlay1;
    public AudioClip m_BgmPlay2;
    public AudioClip m_BgmPlay3;
    public AudioClip m_BgmEnding;
    public Texture2D[] m_CellTextures;
    public AudioClip[] m_Wavs;
    /// <summary>
    /// Remembers the playing track so PlayBgm does not restart the same music; Noexist means
    /// nothing is playing.
    /// </summary>
    private BgmType m_CurBgm = BgmType.Noexist;

    private GameObject m_GameScore = null;

    /// <summary>
    /// Reference GUI resolution; m_MyScrScale is the real screen height over the 720 reference, so
    /// 1080 pixels high gives 1.5.
    /// </summary>
    public static float m_MyGUIScaleXL = 1280.0f;
    public static float m_MyGUIScaleYL = 720.0f;
    public static float m_MyScrScale = 1.0f;

    /// <summary>
    /// Objects carrying the AudioSource used for effects; PlayWav uses the high one when bHigh is
    /// set.
    /// </summary>
    public GameObject m_WavTemp1 = null;
    public GameObject m_WavTempHigh = null;

    public Texture2D m_NationFlagDefault;
    public Texture2D[] m_NationFlags;
    public Texture2D[] m_ImgFly;
    public Texture2D[] m_ImgValcan;

    public Texture2D m_ImgItemRuby;
    public Texture2D m_ImgItemGold;
    public Texture2D m_ImgItemStar;
    public Texture2D m_ImgItemBomb;
    public Texture2D m_ImgWon;
    public Texture2D m_ImgDolar;

    public Texture2D m_ImgAppearButton0;
    public Texture2D m_ImgAppearButton1;

    public GameObject m_CameraGroup;

    private GameObject m_SelectedPlayerModel;
    private GameObject m_SelectedValcanModel;

    /// <summary>
    /// Selection buttons in kind order, so list position n is aircraft or valcan kind n; cleared
    /// when the owning panel is destroyed, because the buttons are its children.
    /// </summary>
    private List<GameObject> m_ButtonPlayerModelList = new List<GameObject>();
    private List<GameObject> m_ButtonValcanList = new List<GameObject>();

    public static string m_AppVer = "103";

    /// <summary>
    /// ChangeLanguage picks m_StrMsgEng only for English; any other value uses the Korean table.
    /// </summary>
    public static GameLanguage m_CurLanguage = GameLanguage.Korean;
    public static int m_UserIdMaxLen = 20;
    public static string m_FacebookHeaderId = "facebookidfacebookid";
    public static string m_FacebookIdPass = "<FACEBOOK_ID_PASS>";

    public static bool m_bLogin = false;
    public static string m_UserId = string.Empty;
    public static string m_UserImageUrl = string.Empty;
    public static bool m_bUserMessageOn = false;
    public static bool m_bUserCreated = false;
    public static string m_DeviceId = string.Empty;
    public static string m_UserName = string.Empty;
    public static string m_UserPass = string.Empty;
    public static int m_UserNationFlag = 0;
    public static string m_RecommendId = string.Empty;

    /// <summary>
    /// Built once by CreateCustomRoomProperties with a single platform entry holding the GameBuild
    /// value as an int.
    /// </summary>
    public static ExitGames.Client.Photon.Hashtable m_CustomRoomProperties = null;

    /// <summary>
    /// Room property names listed for the lobby; the one entry matches the key put into
    /// m_CustomRoomProperties.
    /// </summary>
    public static string[] m_RoomPropsInLobby = {
        "platform"
    };

    /// <summary>
    /// Working copy of the save record: short codes and values alternating, separated by commas.
    /// MakeSaveDataStr builds it and GetSaveDataValue reads it. A value containing a comma would
    /// shift every later pair.
    /// </summary>
    public static string m_SaveDataStr = string.Empty;
    public static bool m_bFirstInstalled = false;

    /// <summary>
    /// FIFO of pending message boxes; index 0 is the one shown, and it is removed only after its
    /// answer is processed.
    /// </summary>
    public static List<CMsgBoxInfo> m_MsgBoxList = new List<CMsgBoxInfo>();
    /// <summary>
    /// FIFO of one-shot deferred actions that MyCallerFunc drains in Update.
    /// </summary>
    public static List<CMyCallerInfo> m_MyCallerList = new List<CMyCallerInfo>();
    /// <summary>
    /// Repeating timed entries keyed by id; CreateMyLoopCaller refuses a duplicate id.
    /// </summary>
    public static List<CMyLoopCallerInfo> m_MyLoopCallerList = new List<CMyLoopCallerInfo>();

    /* setup values */
    public static bool m_bSetupSoundEff = true;
    /// <summary>
    /// Option flags; SaveGameSetup writes them to plain PlayerPrefs as 1 or 0, and LoadGameSetup
    /// treats a missing key as 1.
    /// </summary>
    public static bool m_bSetupSoundMusic = true;
    public static bool m_bSetupVibrate = true;
    public static bool m_bSetupNotify = true;
    public static bool m_bSetupHelp = true;

    public static bool m_bNetworkConnected = false;
    /// <summary>
    /// True from GamePlayStart to GamePlayEnd; while it is set, Update polls the score screen
    /// instead of the lobby panels.
    /// </summary>
    public static bool m_bGamePlay = false;
    public static bool m_bGameOver = false;
    public static bool m_bRoundStart = false;

    public static GameResult m_GameResult = GameResult.Noexist;
    public static double m_GamePlayStartTime = 0.0;
    public static double m_GamePlayedTime = 0.0;
    public static int m_MapNo = 0;
    /// <summary>
    /// Current lobby or play step; ChangeUIStep does nothing when asked for the step already stored
    /// here.
    /// </summary>
    public static UIStep m_CurUIStep = UIStep.Noexist;
    public static GameObject m_PlayTemp = null;
    public static GameObject m_GameFly = null;

    /// <summary>
    /// Owned valcan ammunition per kind; InitGameAtFirstStart must allocate it before any save,
    /// load or purchase indexes it.
    /// </summary>
    public static int[] m_BuyValcanCount;

    /// <summary>
    /// When set, Update ignores all input except Escape, which quits; DemoLock, KakaoUnregist and
    /// Logout set it.
    /// </summary>
    public static bool m_bGameLock = false;

    public static int MIN_GAME_PLAYER = 2;
    public static int MAX_GAME_PLAYER = 2;

    /// <summary>
    /// Prefix for every preference key this class reads or writes, so the user name is stored under
    /// "BoltUserName".
    /// </summary>
    public static string m_PlayerPrefTitleStr = "Bolt";

    /// <summary>
    /// Ruby buys gold and stars in the shop, gold buys aircraft and valcan ammunition, and stars
    /// pay for starting a run in the GameBuildKakao build.
    /// </summary>
    public static int m_RubyCount = 0;
    public static int m_StarCount = 0;
    public static int m_GoldCount = 0;
    public static int m_PlusGoldCount = 0;

    /// <summary>
    /// Two 64-bit masks; GetFightResultScore counts the set bits across both.
    /// </summary>
    public static ulong m_FightResult = 0;
    public static ulong m_FightResult2 = 0;

    public static int m_RecommendBonusRubyCount = 0;

    public static int m_EventWriteStarBonusStarCount = 0;

    public static int m_MaxWinStreak = 0;
    public static int m_WinStreak = 0;
    public static int m_SaveInfoCount = 0;

    /// <summary>
    /// Star count at which free charging is idle; HeartMinus starts the charge timer when a star is
    /// spent from this full value.
    /// </summary>
    public static int m_MaxFreeHeart = 5;
    /// <summary>
    /// Seconds summed from Time.deltaTime in Update; IsMyOnTime derives its blink phases from it.
    /// </summary>
    public static float m_MyFrameTime = 0.0f;

    //BulletInfo
    public static float[] m_PlayerCoolTime;
    /// <summary>
    /// Per-kind damage and fire-interval tables filled by InitBulletInfo; the info window derives
    /// its displayed stats from them.
    /// </summary>
    public static float[] m_PlayerPower;
    public static float[] m_ValcanCoolTime;
    public static float[] m_ValcanPower;

    /// <summary>
    /// Progress indices rather than counts: kinds 0..m_BuyPlayer are owned, and kinds
    /// 0..m_UnlockPlayer or 0..m_UnlockValcan are unlocked.
    /// </summary>
    public static int m_BuyPlayer = 0;
    public static int m_UnlockPlayer = 0;
    public static int m_UnlockValcan = 0;

    /// <summary>
    /// Time.time of the last version request; zero means none has been sent yet.
    /// </summary>
    private float m_CheckAppTime = 0.0f;

    /// <summary>
    /// Message table chosen by ChangeLanguage; GetMsgStr indexes it.
    /// </summary>
    private string[] m_StrMsg;
    public string[] m_StrMsgKor;
    public string[] m_StrMsgEng;
    
    /// <summary>
    /// Runs before Start, so the message table and the screen scale are ready before any panel is
    /// built.
    /// </summary>
    void Awake()
    {
        ChangeLanguage();
        GetMyScrScale();
    }

    //첫 게임 시작일 경우
    public static void InitGameAtFirstStart()
    {
        // Must run before PrepareGameSystem, because ParseLoadGameInfo, SaveGameInfo and
        // SetFirstGameValue index m_BuyValcanCount, and the info window reads the bullet tables.
        EncryptedPlayerPrefs.PrepareUse();

        InitBulletInfo();

        // One slot per valcan kind, each starting at zero.
        m_BuyValcanCount = new int[GameFly.m_MaxValcanKind];
        for (int n = 0; n < GameFly.m_MaxValcanKind; n++)
        {
            m_BuyValcanCount[n] = 0;
        }
    }

    private void ChangeLanguage()
    {
        m_StrMsg = m_StrMsgKor;
        if (m_CurLanguage == GameLanguage.English)
        {
            m_StrMsg = m_StrMsgEng;
        }
    }

    //언어 리셋하려고
    public void SetChangeLanguage(GameLanguage lang)
    {
        m_CurLanguage = lang;

        // Saved through GameMainLobby before the table is swapped; this method does not refresh
        // text already on screen.
        GameMainLobby.SaveGameLanguage();

        ChangeLanguage();
    }

    void Start()
    {

        //최초만 호출
        PrepareGameSystem();

        InitBilling();

        GameLobbyStart();
    }

    void InitBilling()
    {
        // GameMainLobby.m_IAPManager must already exist here; PrepareGameSystem and many handlers
        // below read it as well.
        GameMainLobby.m_IAPManager.GetComponent<IAPManager>().InitBilling();
    }

    static void InitBulletInfo()
    {
        // The fixed index writes below need GameFly.m_MaxPlayerKind to be at least 8 and
        // m_MaxValcanKind at least 10.
        m_PlayerCoolTime = new float[GameFly.m_MaxPlayerKind];
        m_PlayerCoolTime[0] = 0.04f;
        m_PlayerCoolTime[1] = 0.04f;
        m_PlayerCoolTime[2] = 0.04f;
        m_PlayerCoolTime[3] = 0.04f;
        m_PlayerCoolTime[4] = 0.04f;
        m_PlayerCoolTime[5] = 0.04f;
        m_PlayerCoolTime[6] = 0.04f;
        m_PlayerCoolTime[7] = 0.04f;

        m_PlayerPower = new float[GameFly.m_MaxPlayerKind];
        m_PlayerPower[0] = 100.0f;
        m_PlayerPower[1] = 120.0f;
        m_PlayerPower[2] = 200.0f;
        m_PlayerPower[3] = 220.0f;
        m_PlayerPower[4] = 300.0f;
        m_PlayerPower[5] = 320.0f;
        m_PlayerPower[6] = 400.0f;
        m_PlayerPower[7] = 500.0f;

        m_ValcanCoolTime = new float[GameFly.m_MaxValcanKind];
        // Fire intervals in seconds per valcan kind; kinds 6 to 9 all use 0.05.
        m_ValcanCoolTime[0] = 0.05f;
        m_ValcanCoolTime[1] = 0.065f;
        m_ValcanCoolTime[2] = 0.08f;
        m_ValcanCoolTime[3] = 0.09f;
        m_ValcanCoolTime[4] = 0.085f;
        m_ValcanCoolTime[5] = 0.09f;

        m_ValcanCoolTime[6] = 0.05f;
        m_ValcanCoolTime[7] = 0.05f;
        m_ValcanCoolTime[8] = 0.05f;
        m_ValcanCoolTime[9] = 0.05f;

        m_ValcanPower = new float[GameFly.m_MaxValcanKind];
        // Damage per shot per valcan kind.
        m_ValcanPower[0] = 100.0f;
        m_ValcanPower[1] = 150.0f;
        m_ValcanPower[2] = 320.0f;
        m_ValcanPower[3] = 396.0f;
        m_ValcanPower[4] = 510.0f;
        m_ValcanPower[5] = 594.0f;

        m_ValcanPower[6] = 400.0f;
        m_ValcanPower[7] = 440.0f;
        m_ValcanPower[8] = 500.0f;
        m_ValcanPower[9] = 600.0f;
    }

    void GetMyScrScale()
    {
        // Only height is compared with the 720 reference, so 1440 pixels gives 2.0 whatever the
        // width.
        m_MyScrScale = Screen.height / m_MyGUIScaleYL;
    }

    public void HeartRepair()
    {
        // Gives back the star HeartMinus took when the player leaves map select; other builds do
        // nothing, matching HeartMinus, which charges nothing there.
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild != GameBuild.GameBuildKakao)
        {
            return;
        }

        //사용기회 증가
        ++m_StarCount;
    }

    private bool HeartMinus()
    {
        // Builds other than GameBuildKakao play for free, so this reports success without spending
        // anything.
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild != GameBuild.GameBuildKakao)
        {
            return true;
        }

        // Spends a star only when one is available. With m_MaxFreeHeart at 5, going from 5 to 4
        // starts the free-charge timer; going from 4 to 3 does not call it again.
        if (m_StarCount > 0)
        {
            --m_StarCount;
            if (m_StarCount == m_MaxFreeHeart - 1)
            {
                MyTime.HeartFreeChargeStart();
            }
            return true;
        }
        // No star left: the caller queues the move-to-shop box instead of starting the run.
        return false;
    }

    private void ResetPlayerInfoWindow()
    {
        // Refreshes the shared info window and the buy button for the weapon step that is current.
        // It returns early when the title bar or its window is absent, so any code path may call
        // it.
        if (m_UITitleInfo == null)
        {
            return;
        }

        GameObject obj = m_UITitleInfo.GetComponent<UITitleInfo>().GetPlayerInfoWindow();
        if (obj == null)
        {
            return;
        }

        int nPower = 0;
        int nCool = 0;
        // The level shown is one-based, so kind 0 displays as 1.
        int nNum = GameFly.m_SelectedPlayer + 1;
        
        bool bBtnBuyActive = true;
        if (m_CurUIStep == UIStep.MainWeapon)
        {
            //player select
            bBtnBuyActive = true;
                    
            obj.GetComponent<PlayerInfoWindow>().m_TextTitle1.text = GetMsgStr(159);
            obj.GetComponent<PlayerInfoWindow>().m_TextTitle2.text = GetMsgStr(160);
            obj.GetComponent<PlayerInfoWindow>().m_TextTitle3.text = string.Empty;
            nPower = (int)m_PlayerPower[GameFly.m_SelectedPlayer];
            obj.GetComponent<PlayerInfoWindow>().m_TextInfo1.text = Get3Str(nPower);
            obj.GetComponent<PlayerInfoWindow>().m_TextInfo2.text = nNum.ToString();

            // Aircraft buy button rules: hidden when the kind is locked and hidden when it is
            // owned. Otherwise it is shown only for the kind right after the last owned one. With
            // m_BuyPlayer at 2, kind 3 can be bought but kind 4 cannot until 3 is.
            if (IsPlayerLocked())
            {
                obj.GetComponent<PlayerInfoWindow>().m_TextInfo3.text = GetMsgStr(163);
                bBtnBuyActive = false;
                obj.GetComponent<PlayerInfoWindow>().m_TextInfo3.GetComponent<MyTextBlink>().Play();
            }
            else
            {
                obj.GetComponent<PlayerInfoWindow>().m_TextInfo3.GetComponent<MyTextBlink>().Stop(); // 깜빡임 중지
                    
                if (IsBuyPlayer())
                {
                    obj.GetComponent<PlayerInfoWindow>().m_TextInfo3.text = GetMsgStr(164);
                    bBtnBuyActive = false;
                }
                else
                {
                    obj.GetComponent<PlayerInfoWindow>().m_TextInfo3.text = GetMsgStr(165);
                    if (GameFly.m_SelectedPlayer > m_BuyPlayer + 1)
                    {
                        bBtnBuyActive = false;
                    }
                }
            }

            // The button lives on the weapon panel, so ChangeUIStep must already have created the
            // panel when this runs in that step.
            m_UIMainWeapon.GetComponent<UIMainWeapon>().m_BtnBuy.SetActive(bBtnBuyActive);
            ResetPlayerName();
        }

        if (m_CurUIStep == UIStep.ValcanWeapon)
        {
            //valcan select
            bBtnBuyActive = true;
            
            obj.GetComponent<PlayerInfoWindow>().m_TextTitle1.text = GetMsgStr(159);
            obj.GetComponent<PlayerInfoWindow>().m_TextTitle2.text = GetMsgStr(161);
            obj.GetComponent<PlayerInfoWindow>().m_TextTitle3.text = string.Empty;
            nPower = (int)m_ValcanPower[GameFly.m_SelectedValcan];
            // Power divided by the fire interval gives damage per second at one shot per interval,
            // scaled by 0.1 for display; kind 2 gives 320 / 0.08 × 0.1 = 400.
            float dmg = nPower / m_ValcanCoolTime[GameFly.m_SelectedValcan] * 0.1f; //1초간 공격데미지
            int attackPower = (int)dmg;
            // Speed figure: the further the interval is below 0.2 s, the larger it is. Kind 0
            // gives (0.2 − 0.05) × 1000 = 150, and kind 3 about 110 after the int cast truncates.
            dmg = (0.2f - m_ValcanCoolTime[GameFly.m_SelectedValcan]) * 1000.0f;
            nCool = (int)dmg;
            obj.GetComponent<PlayerInfoWindow>().m_TextInfo1.text = Get3Str(attackPower);
            obj.GetComponent<PlayerInfoWindow>().m_TextInfo2.text = Get3Str(nCool);

            // Valcan ammunition can be bought again and again, so once a kind is unlocked its
            // button stays on and the third line shows the owned count.
            if (IsValcanLocked())
            {
                obj.GetComponent<PlayerInfoWindow>().m_TextInfo3.text = GetMsgStr(163);
                bBtnBuyActive = false;
                obj.GetComponent<PlayerInfoWindow>().m_TextInfo3.GetComponent<MyTextBlink>().Play();
            }
            else
            {
                obj.GetComponent<PlayerInfoWindow>().m_TextInfo3.GetComponent<MyTextBlink>().Stop(); // 깜빡임 중지
                
                obj.GetComponent<PlayerInfoWindow>().m_TextTitle3.text = GetMsgStr(162);
                obj.GetComponent<PlayerInfoWindow>().m_TextInfo3.text = Get3Str(GetBuyValcanCount());
            }

            m_UIValcanWeapon.GetComponent<UIValcanWeapon>().m_BtnBuy.SetActive(bBtnBuyActive);
            ResetValcanName();
        }

        // The price label is set last, after the step branch above has decided whether the button
        // is shown.
        ResetBuyBtnPrice();
    }

    private bool IsBuyPlayer(int c = -1)
    {
        // A negative argument means the current selection; every kind helper below follows the
        // same convention.
        if (c < 0)
        {
            c = GameFly.m_SelectedPlayer;
        }

        // Ownership is a prefix: everything up to m_BuyPlayer is owned, so with m_BuyPlayer at 0
        // only the first aircraft is.
        if (c <= m_BuyPlayer)
        {
            return true;
        }

        return false;
    }

    private void ResetPlayerName(int c = -1)
    {
        if (c < 0)
        {
            c = GameFly.m_SelectedPlayer;
        }
        m_UIMainWeapon.GetComponent<UIMainWeapon>().m_TextName.text = GetPlayerName(c);
    }

    private string GetPlayerName(int c = -1)
    {
        if (c < 0)
        {
            c = GameFly.m_SelectedPlayer;
        }

        if (c == 0)
        {
            return "Striker";
        }
        if (c == 1)
        {
            return "Air Fox";
        }
        if (c == 2)
        {
            return "Eagle";
        }
        if (c == 3)
        {
            return "Galaxy";
        }
        if (c == 4)
        {
            return "Hawk";
        }
        if (c == 5)
        {
            return "Blue Sting";
        }
        if (c == 6)
        {
            return "Nimble";
        }
        if (c == 7)
        {
            return "Craft";
        }

        // Kinds outside 0 to 7 get an empty name.
        return string.Empty;
    }

    private void ResetValcanName(int c = -1)
    {
        if (c < 0)
        {
            c = GameFly.m_SelectedValcan;
        }
        m_UIValcanWeapon.GetComponent<UIValcanWeapon>().m_TextName.text = GetValcanName(c);
    }

    public static string GetValcanName(int c = -1)
    {
        if (c < 0)
        {
            c = GameFly.m_SelectedValcan;
        }

        if (c == 0)
        {
            return "Valcan";
        }
        if (c == 1)
        {
            return "Solo Gun";
        }
        if (c == 2)
        {
            return "Sniper";
        }
        if (c == 3)
        {
            return "Seeker";
        }
        if (c == 4)
        {
            return "Rail Gun";
        }
        if (c == 5)
        {
            return "Plasma Gun";
        }
        if (c == 6)
        {
            return "Plasma Beam";
        }
        if (c == 7)
        {
            return "Pulse Laser";
        }
        if (c == 8)
        {
            return "Heavy Beam";
        }
        if (c == 9)
        {
            return "Heavy Gun";
        }

        // Kinds outside 0 to 9 get an empty name.
        return string.Empty;
    }

    private void ResetBuyBtnPrice()
    {
        bool bGold = true;
        int count = 0;
        int price = 0;
        
        // Only the panel of the current step is updated; in any other step this does nothing.
        if (m_CurUIStep == UIStep.MainWeapon)
        {
            GetPlayerPrice(out bGold, out price);
            m_UIMainWeapon.GetComponent<UIMainWeapon>().m_BtnBuy.GetComponent<MyExButton>().m_Text.text = Get3Str(price);
        }
        if (m_CurUIStep == UIStep.ValcanWeapon)
        {
            GetValcanPrice(out bGold, out count, out price);
            m_UIValcanWeapon.GetComponent<UIValcanWeapon>().m_BtnBuy.GetComponent<MyExButton>().m_Text.text = Get3Str(price);
        }
    }

    public static void GetPlayerPrice(out bool bGold, out int price, int c = -1)
    {
        if (c < 0)
        {
            c = GameFly.m_SelectedPlayer;
        }

        // Aircraft are always priced in gold; callers still test bGold to pick the currency word.
        bGold = true;

        // Kinds 0 and 1 scale the 20000 base. From kind 2 on, the base is first raised by 1.2 to
        // 24000. Results: 0 → 10000, 1 → 30000, 2 → 48000, 3 → 60000, 4 → 72000, 5 → 84000, 6 →
        // 96000, 7 → 132000. Any other index keeps 20000.
        float v = 20000.0f; //기본 가격
        price = (int)v;

        if (c == 0)
        {
            v *= 0.5f;
            price = (int)v;
        }
        if (c == 1)
        {
            v *= 1.5f;
            price = (int)v;
        }

        // Applied for every kind, but kinds 0 and 1 have already copied their price, so only later
        // kinds feel it.
        v *= 1.2f;

        if (c == 2)
        {
            v *= 2.0f;
            price = (int)v;
        }
        if (c == 3)
        {
            v *= 2.5f;
            price = (int)v;
        }
        if (c == 4)
        {
            v *= 3.0f;
            price = (int)v;
        }
        if (c == 5)
        {
            v *= 3.5f;
            price = (int)v;
        }
        if (c == 6)
        {
            v *= 4.0f;
            price = (int)v;
        }
        if (c == 7)
        {
            v *= 5.5f;
            price = (int)v;
        }
    }

    public static void GetValcanPrice(out bool bGold, out int count, out int price, int c = -1)
    {
        if (c < 0)
        {
            c = GameFly.m_SelectedValcan;
        }

        bGold = true;
        // Each purchase adds a fixed batch of 100 rounds, whatever the kind.
        count = 100;

        // Same scheme as aircraft: kinds 0 and 1 give 1000 and 1600, and later kinds scale the
        // raised base of about 2600. Kind 3 comes to about 3380 and kind 9 to about 4940. The int
        // cast truncates and factors like 1.3f are not exact, so a result can land one below the
        // decimal figure. Other indices keep 2000.
        float v = 2000.0f; //기본 가격
        float cnt = 1.3f; //개수 가격 상승률

        price = (int)v;

        if (c == 0)
        {
            v *= 0.5f;
            price = (int)v;
        }
        if (c == 1)
        {
            v *= 0.8f;
            price = (int)v;
        }

        v *= cnt;

        if (c == 2)
        {
            v *= 1.1f;
            price = (int)v;
        }
        if (c == 3)
        {
            v *= 1.3f;
            price = (int)v;
        }
        if (c == 4)
        {
            v *= 1.4f;
            price = (int)v;
        }
        if (c == 5)
        {
            v *= 1.5f;
            price = (int)v;
        }
        if (c == 6)
        {
            v *= 1.6f;
            price = (int)v;
        }
        if (c == 7)
        {
            v *= 1.7f;
            price = (int)v;
        }
        if (c == 8)
        {
            v *= 1.8f;
            price = (int)v;
        }
        if (c == 9)
        {
            v *= 1.9f;
            price = (int)v;
        }
    }

    public static string Get3Str(int n)
    {
        // Zero is handled separately because the "#,###" pattern prints nothing for 0. Other
        // values get current-culture grouping, so 12000 becomes "12,000" and -1500 becomes
        // "-1,500" where the separator is a comma.
        string str = "0";
        if (n != 0)
        {
            str = string.Format("{0:#,###}", n);
        }
        return str;
    }

    public static int GetBuyValcanCount(int c = -1)
    {
        if (c < 0)
        {
            c = GameFly.m_SelectedValcan;
        }

        // Kinds out of range return 0 instead of indexing past the array.
        if (c >= 0 && c < GameFly.m_MaxValcanKind)
        {
            return m_BuyValcanCount[c];
        }
        return 0;
    }

    private bool IsPlayerLocked(int c = -1)
    {
        if (c < 0)
        {
            c = GameFly.m_SelectedPlayer;
        }

        // Unlocks are a prefix too: with m_UnlockPlayer at 3, kinds 0 to 3 are open and kind 4
        // upward are locked.
        if (c <= m_UnlockPlayer)
        {
            return false;
        }

        return true;
    }

    private bool IsValcanLocked(int c = -1)
    {
        if (c < 0)
        {
            c = GameFly.m_SelectedValcan;
        }

        if (c <= m_UnlockValcan)
        {
            return false;
        }

        return true;
    }

    private void DemoLock()
    {
        // Input is locked before the request is sent, and only a matching reply releases it.
        m_bGameLock = true;
        StartCoroutine(DemoLockSub());
    }

    IEnumerator DemoLockSub()
    {
        string url = "http://www.game-server.example/AirForce/php_demo2.php";
        WWW www = new WWW(url);
        yield return www; // 다운로드 완료까지 대기

        // A network error, an empty body or any other text leaves m_bGameLock set, so only
        // Escape-to-quit still works.
        if (www.isDone == true && www.error == null && string.IsNullOrEmpty(www.text) == false && www.text == "1101")
        {
            m_bGameLock = false;
        }
    }

    void PrepareGameSystem()
    {
        CreateCustomRoomProperties();

        LoadUserId();

        // CheckFirstInstalled runs before LoadGameInfo, so on a fresh install the default record
        // it saves is what LoadGameInfo then reads back.
        CheckFirstInstalled();

        //	활성 정보 불러오기
        LoadGameInfo();

        //	설정값 정보 불러오기
        LoadGameSetup();

        //	연승
        LoadWinStreak();
    
        // Star recharge processing starts only in the GameBuildKakao build; other builds never
        // charge stars.
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)
        {
            //	활성 체력 시작시간 정보
            MyTime.m_bHeartProcStart = true;
        }
    }

    void CreateCustomRoomProperties()
    {
        // Built once per process; later calls, even after a scene reload, keep the first value.
        if (GamePlay.m_CustomRoomProperties == null)
        {
            int market = (int)GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild;
            ExitGames.Client.Photon.Hashtable customProps = new ExitGames.Client.Photon.Hashtable();
            customProps.Add("platform", market);

            m_CustomRoomProperties = customProps;
        }
    }

    public void GameLobbyStart()
    {
        // Opens on the aircraft panel; ChangeUIStep skips everything when m_CurUIStep already
        // equals MainWeapon.
        ChangeUIStep(UIStep.MainWeapon);
        PlayBgm(BgmType.Title);
    }

    private void CheckAppVer()
    {
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild != GameBuild.GameBuildKakao)
        {
            return;
        }

        // Limited to one request per hour of Time.time. A stored time of 0 always lets the check
        // through, and the MsgBox_AppVer handler resets it to 0 so the next visit checks again.
        float sec = Time.time - m_CheckAppTime;
        float waitTime = 1.0f * 3600.0f;
        if (m_CheckAppTime > 0.0f && sec < waitTime)
        {
            //1회 시작시 1번만 호출
            return;
        }
        m_CheckAppTime = Time.time;

        // The platform tag sent with the version is android unless the pay market is
        // PayMarket.Apple or PayMarket.TStore.
        string device = "android";
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_PayMarket == PayMarket.Apple)
        {
            device = "iphone";
        }
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_PayMarket == PayMarket.TStore)
        {
            device = "tstore";
        }

        MyDBNet.PhpSendCmd("app_ver", MyDBNet.PhpMakeCmd(new string[] { device, m_AppVer }), 0, string.Empty, "ver.php");
    }

    public static void SaveUserId()
    {
    }

    void LoadUserId()
    {
    }

    public static void SaveUserName()
    {
        // Stored encrypted under the title prefix, separately from the comma-separated save
        // record.
        EncryptedPlayerPrefs.SetString(m_PlayerPrefTitleStr + "UserName", m_UserName);
    }

    public static void LoadUserName()
    {
        m_UserName = EncryptedPlayerPrefs.GetString(m_PlayerPrefTitleStr + "UserName", string.Empty);
    }

    public void PurchaseCompleteProc(int n)
    {
        // Zero or negative amounts change nothing and queue no message.
        if(n <= 0)
        {
            return;
        }
        
        // Rubies are credited and saved before the payment is reported to the server and before
        // the success box is queued.
        m_RubyCount += n;
        SaveGameInfo();

        MyDBNet.PhpSendCmd("KakaoPayment", string.Empty, GameMainLobby.m_IAPManager.GetComponent<IAPManager>().GetPurchaseItemN(), string.Empty, "user.php");

        ResetTitleInfoUI();
        PlayWav(1);
        
        CreateMsgBox(11, true);
    }

    public void PurchaseFailedProc()
    {
        CreateMsgBox(12, true);
    }

    public static int GetFightResultScore()
    {
        int n = 0;

        ulong check = 1;
        ulong result;
        // Tests each of the 64 positions with a shifted single-bit mask, then does the same for
        // the second mask. Masks 0b1011 and 0b1 give 3 + 1 = 4; the result ranges from 0 to 128.
        for (int i = 0; i < 64; ++i)
        {
            result = m_FightResult & check;
            if (result != 0)
            {
                ++n;
            }
            check <<= 1;
        }

        check = 1;
        for (int i = 0; i < 64; ++i)
        {
            result = m_FightResult2 & check;
            if (result != 0)
            {
                ++n;
            }
            check <<= 1;
        }

        return n;
    }

    public static void MakeSaveDataStr()
    {
        // bFirst on the first entry clears the old string. The result looks like
        // "gc,500,rc,3,sc,5,st,...,vc0,100,...", with one vc entry per valcan kind.
        SaveAdd("gold_count", m_GoldCount.ToString(), true);
        SaveAdd("ruby_count", m_RubyCount.ToString());
        SaveAdd("star_count", m_StarCount.ToString());
        // Written with the invariant culture so the time never contains a decimal comma, which
        // would split it into an extra field; GetSaveDataValueDouble reads it back with the same
        // culture.
        SaveAdd("star_time", MyTime.m_HeartFreeChargeTime.ToString(CultureInfo.InvariantCulture));
        SaveAdd("unlock_player", m_UnlockPlayer.ToString());
        SaveAdd("unlock_valcan", m_UnlockValcan.ToString());
        SaveAdd("buy_player", m_BuyPlayer.ToString());
        SaveAdd("unlock_stage", GameFly.m_UnlockStage.ToString());

        for (int n = 0; n < GameFly.m_MaxValcanKind; n++)
        {
            SaveAdd("valcan_count" + n, m_BuyValcanCount[n].ToString());
        }
    }

    public static void SaveGameInfo()
    {
        // Rebuilds m_SaveDataStr from the live statics first, so callers change the counters and
        // then call this.
        MakeSaveDataStr();
        EncryptedPlayerPrefs.SetInt(m_PlayerPrefTitleStr+"selected_player", GameFly.m_SelectedPlayer);
        EncryptedPlayerPrefs.SetInt(m_PlayerPrefTitleStr+"selected_valcan", GameFly.m_SelectedValcan);

        // Only builds other than GameBuildKakao keep the record on the device; the selected kinds
        // are stored locally in every build.
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild != GameBuild.GameBuildKakao)
        {
            EncryptedPlayerPrefs.SetString(m_PlayerPrefTitleStr+"save_info", m_SaveDataStr);
        }

        // Guests, meaning an empty id or "guest", stop here, so their record is never sent to the
        // server.
        if (IsGuest())
        {
            return;
        }
        
        m_SaveInfoCount = 3;
        MyDBNet.PhpSendCmd("save_info", MyDBNet.PhpMakeCmd(new string[] {m_UserId, m_SaveDataStr}), 0, string.Empty, "user.php");
    }

    public static void SaveAdd(string name, string v="", bool bFirst=false)
    {
        // The separator comma goes only between entries, so the string never starts with one; each
        // call appends code, comma, value.
        if (bFirst)
        {
            m_SaveDataStr = string.Empty;
        }
        else
        {
            if (string.IsNullOrEmpty(m_SaveDataStr) == false)
            {
                m_SaveDataStr += ",";
            }
        }

        m_SaveDataStr += SaveConvertNameToCode(name);
        m_SaveDataStr += ",";
        m_SaveDataStr += v;
    }

    public static string SaveConvertNameToCode(string name)
    {
        if (name == "gold_count")
        {
            name = "gc";
        }
        if (name == "ruby_count")
        {
            name = "rc";
        }
        if (name == "star_count")
        {
            name = "sc";
        }
        if (name == "star_time")
        {
            name = "st";
        }
        if (name == "unlock_player")
        {
            name = "up";
        }
        if (name == "unlock_valcan")
        {
            name = "uv";
        }
        if (name == "unlock_stage")
        {
            name = "us";
        }
        if (name == "buy_player")
        {
            name = "bp";
        }
        
        // valcan_count0 becomes vc0, and likewise for every kind; a name with no mapping comes
        // back unchanged and is stored as written.
        for (int n = 0; n < GameFly.m_MaxValcanKind; n++)
        {
            if (name == "valcan_count" + n)
            {
                name = "vc" + n;
            }
        }

        return name;
    }

    public static void CheckFirstInstalled()
    {
        // The GameBuildKakao build skips this, so m_bFirstInstalled stays false there.
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)
        {
            return;
        }
        
        string s = EncryptedPlayerPrefs.GetString(m_PlayerPrefTitleStr+"first_installed", string.Empty);
        // Any stored value other than "1", including a missing key, counts as a first install; the
        // marker is then written either way.
        if (s != "1")
        {
            m_bFirstInstalled = true;
        }
        EncryptedPlayerPrefs.SetString(m_PlayerPrefTitleStr+"first_installed", "1");

        // On a first install the defaults are saved at once, which also sends them to the server
        // for a non-guest.
        if (m_bFirstInstalled)
        {
            SetFirstGameValue();
            SaveGameInfo();
        }
    }

    private static void SetFirstGameValue()
    {
        // Only rubies and the first valcan slot are set here; every other counter keeps its
        // current static value.
        m_RubyCount = 0;

        m_BuyValcanCount[0] = 0;
    }

    public static void LoadGameInfo()
    {
        GameFly.m_SelectedPlayer = EncryptedPlayerPrefs.GetInt(m_PlayerPrefTitleStr+"selected_player", 0);
        GameFly.m_SelectedValcan = EncryptedPlayerPrefs.GetInt(m_PlayerPrefTitleStr+"selected_valcan", 0);
        // The GameBuildKakao build does not parse a local record here; m_SaveDataStr keeps
        // whatever it already held.
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild != GameBuild.GameBuildKakao)
        {
            m_SaveDataStr = EncryptedPlayerPrefs.GetString(m_PlayerPrefTitleStr+"save_info", string.Empty);
            ParseLoadGameInfo();
        }
    }

    public static void ParseLoadGameInfo()
    {
        // Each field goes through GetSaveDataValueInt, so a missing or malformed entry becomes 0
        // instead of failing. An empty record resets all progress to zero.
        m_GoldCount = GetSaveDataValueInt("gold_count");
        m_RubyCount = GetSaveDataValueInt("ruby_count");
        m_StarCount = GetSaveDataValueInt("star_count");
        MyTime.m_HeartFreeChargeTime = GetSaveDataValueDouble("star_time");
        m_UnlockPlayer = GetSaveDataValueInt("unlock_player");
        m_UnlockValcan = GetSaveDataValueInt("unlock_valcan");
        m_BuyPlayer = GetSaveDataValueInt("buy_player");
        GameFly.m_UnlockStage = GetSaveDataValueInt("unlock_stage");

        for (int n = 0; n < GameFly.m_MaxValcanKind; n++)
        {
            m_BuyValcanCount[n] = GetSaveDataValueInt("valcan_count" + n);
        }

        // A charge time of zero or less is reset and saved straight back, which also rewrites the
        // record from the values just parsed.
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)
        {
            //게임서버 데이터 클리어한경우
            if (MyTime.m_HeartFreeChargeTime <= 0.0)
            {
                MyTime.ResetHeartFreeChargeTime(0.0);
                SaveGameInfo();
            }
        }
    }

    public static string GetSaveDataValue(string name)
    {
        name = SaveConvertNameToCode(name);
        // Splits on commas and compares only even positions, which hold codes; the value is the
        // next element. For "gc,500,rc,3" and name gold_count, gc matches at 0 and "500" is
        // returned. An unknown code, or a code at the end with no value, gives an empty string.
        string[] strArr = m_SaveDataStr.Split(","[0]);
        for (int n = 0; n < strArr.Length; n++)
        {
            if ((n % 2) == 0 && strArr[n] == name)
            {
                ++n;
                if (n < strArr.Length)
                {
                    return strArr[n];
                }
                else
                {
                    break;
                }
            }
        }
        return string.Empty;
    }

    public static int GetSaveDataValueInt(string name)
    {
        string v = GetSaveDataValue(name);
        int iv = 0;
        // Text that does not parse, including the empty string for a missing key, gives 0.
        if (int.TryParse(v, out iv) == false)
        {
            iv = 0;
        }
        return iv;
    }

    public static float GetSaveDataValueFloat(string name)
    {
        string v = GetSaveDataValue(name);
        float fv = 0.0f;
        // Parses with the current culture, unlike the double variant below.
        if (float.TryParse(v, out fv) == false)
        {
            fv = 0.0f;
        }
        return fv;
    }

    public static double GetSaveDataValueDouble(string name)
    {
        string v = GetSaveDataValue(name);
        double dv = 0.0;
        // The invariant culture matches how star_time is written in MakeSaveDataStr.
        if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out dv) == false)
        {
            dv = 0.0;
        }
        return dv;
    }

    public static void SaveWinStreak()
    {
        // The win streak has its own encrypted key and is not part of the save record, so
        // save_info never carries it.
        EncryptedPlayerPrefs.SetInt(m_PlayerPrefTitleStr+"WStreak", m_WinStreak);
    }

    public static void LoadWinStreak()
    {
        m_WinStreak = EncryptedPlayerPrefs.GetInt(m_PlayerPrefTitleStr+"WStreak", 0);
    }

    public static void SaveGameSetup()
    {
        // Each flag goes to plain PlayerPrefs as 1 or 0, not to the encrypted store used for
        // progress.
        int n = 0;
        
        if (m_bSetupSoundMusic == true)
        {
            n = 1;
        }
        PlayerPrefs.SetInt(m_PlayerPrefTitleStr+"SetupMusic", n);
        
        n = 0;
        if (m_bSetupSoundEff == true)
        {
            n = 1;
        }
        PlayerPrefs.SetInt(m_PlayerPrefTitleStr+"SetupEff", n);

        n = 0;
        if (m_bSetupVibrate == true)
        {
            n = 1;
        }
        PlayerPrefs.SetInt(m_PlayerPrefTitleStr+"SetupVibrate", n);
        
        n = 0;
        if (m_bSetupNotify == true)
        {
            n = 1;
        }
        PlayerPrefs.SetInt(m_PlayerPrefTitleStr+"SetupNotify", n);
        
        n = 0;
        if (m_bSetupHelp == true)
        {
            n = 1;
        }
        PlayerPrefs.SetInt(m_PlayerPrefTitleStr+"SetupHelp", n);
    }

    public void LoadGameSetup()
    {
        // Flags are cleared first and set only on a stored 1. The default of 1 turns every option
        // on for a new install, and any stored value other than 1 means off.
        m_bSetupSoundMusic = false;
        m_bSetupSoundEff = false;
        m_bSetupVibrate = false;
        m_bSetupNotify = false;
        m_bSetupHelp = false;
        int n = PlayerPrefs.GetInt(m_PlayerPrefTitleStr+"SetupMusic", 1);
        if (n == 1)
        {
            m_bSetupSoundMusic = true;
        }

        n = PlayerPrefs.GetInt(m_PlayerPrefTitleStr+"SetupEff", 1);
        if (n == 1)
        {
            m_bSetupSoundEff = true;
        }

        n = PlayerPrefs.GetInt(m_PlayerPrefTitleStr+"SetupVibrate", 1);
        if (n == 1)
        {
            m_bSetupVibrate = true;
        }

        n = PlayerPrefs.GetInt(m_PlayerPrefTitleStr+"SetupNotify", 1);
        if (n == 1)
        {
            m_bSetupNotify = true;
        }

        n = PlayerPrefs.GetInt(m_PlayerPrefTitleStr+"SetupHelp", 1);
        if (n == 1)
        {
            m_bSetupHelp = true;
        }
    }

    private void CameraPositionChange()
    {
        // Outside play the three cameras return to the origin with no rotation, undoing whatever
        // the play scene moved.
        if (m_CurUIStep != UIStep.Play)
        {
            m_CameraGroup.transform.position = Vector3.zero;
            Camera.main.transform.position = Vector3.zero;
            m_CameraGroup.transform.rotation = Quaternion.identity;
            Camera.main.transform.rotation = Quaternion.identity;
            m_UICamera.transform.position = Vector3.zero;
            m_UICamera.transform.rotation = Quaternion.identity;
        }
    }

    static public void ChangeLayer(Transform tr, string layerName)
    {
        // Sets this node, then walks its children: a child with children of its own recurses, a
        // leaf is set directly, so every descendant ends up on the named layer.
        ChangeLayerSub(tr, layerName);
        for (int n = 0; n < tr.childCount; n++)
        {
            if (tr.GetChild(n).childCount > 0)
            {
                ChangeLayer(tr.GetChild(n), layerName);
            }
            else
            {
                ChangeLayerSub(tr.GetChild(n), layerName);
            }
        }
    }

    static public void ChangeLayerSub(Transform tr, string layerName)
    {
        tr.gameObject.layer = LayerMask.NameToLayer(layerName);
    }

    public static int GetStagePlayerNo(int stage)
    {
        // Thresholds rise in steps of five up to 30 and then jump to 40. Stage 12 gives 2, stage
        // 35 gives 6, and stage 40 or more gives 7.
        int n = 0;
        if(stage >= 5)
        {
            n = 1;
        }
        if(stage >= 10)
        {
            n = 2;
        }
        if(stage >= 15)
        {
            n = 3;
        }
        if(stage >= 20)
        {
            n = 4;
        }
        if(stage >= 25)
        {
            n = 5;
        }
        if(stage >= 30)
        {
            n = 6;
        }
        if(stage >= 40)
        {
            n = 7;
        }
        return n;
    }   

    private void CheckUnlockPlayer()
    {
        int n = GetStagePlayerNo(GameFly.m_UnlockStage);
        // Only ever raises the unlock index. It saves, plays the sound and queues the notice only
        // when the index grows.
        if (n > m_UnlockPlayer)
        {
            m_UnlockPlayer = n;
            SaveGameInfo();

            //해금 메시지 날리기
            PlayWav(10);

            CreateMsgBox(166, true);
        }
    }

    private void CheckUnlockValcan()
    {
        // Valcan thresholds alternate gaps of 4 and 6 stages: 4, 10, 14, 20, 24, 30, 34, 40, 44.
        // Unlock stage 14 gives 3; stage 43 gives 8.
        int n = 0;
        if (GameFly.m_UnlockStage >= 4)
        {
            n = 1;
        }
        if (GameFly.m_UnlockStage >= 10)
        {
            n = 2;
        }
        if (GameFly.m_UnlockStage >= 14)
        {
            n = 3;
        }
        if (GameFly.m_UnlockStage >= 20)
        {
            n = 4;
        }
        if (GameFly.m_UnlockStage >= 24)
        {
            n = 5;
        }
        if (GameFly.m_UnlockStage >= 30)
        {
            n = 6;
        }
        if (GameFly.m_UnlockStage >= 34)
        {
            n = 7;
        }
        if (GameFly.m_UnlockStage >= 40)
        {
            n = 8;
        }
        if (GameFly.m_UnlockStage >= 44)
        {
            n = 9;
        }

        if (n > m_UnlockValcan)
        {
            m_UnlockValcan = n;
            SaveGameInfo();
            
            //해금 메시지 날리기
            PlayWav(10);
            
            CreateMsgBox(167, true);
        }
    }

    private void ChangeUIStep(UIStep s = UIStep.ValcanWeapon)
    {
        // Asking for the current step does nothing, so asking for a panel's step again never
        // rebuilds it.
        if (m_CurUIStep == s)
        {
            return;
        }
        m_CurUIStep = s;

        // Cameras are reset before any panel is created, so new panels start from the origin view.
        CameraPositionChange();

        bool bShowTitleInfo = false;
        bool bShowSetup = false;
        bool bShowMsg = false;
        bool bShowRank = false;
        bool bShowGameHelp = false;
        bool bShowMainWeapon = false;
        bool bShowBg = false;
        bool bShowMapSelect = false;
        bool bShowValcanWeapon = false;
        bool bShowMyInfo = false;

        // Visibility table: the lobby background shows in every step except Play and GameHelp. The
        // title bar also hides in MapSelect. Every other panel shows only in its own step, so
        // MapSelect keeps the background and the map panel and destroys the rest.
        if (s != UIStep.Play && s != UIStep.GameHelp)
        {
            bShowBg = true;
        }
        if (s != UIStep.Play && s != UIStep.GameHelp && s != UIStep.MapSelect)
        {
            bShowTitleInfo = true;
        }
        if (s == UIStep.GameHelp)
        {
            bShowGameHelp = true;
        }
        if (s == UIStep.MapSelect)
        {
            bShowMapSelect = true;
        }
        if (s == UIStep.Rank)
        {
            bShowRank = true;
        }
        if (s == UIStep.MainWeapon)
        {
            // Unlocks are updated before the panel is created below, so the lock icons on its new
            // buttons already reflect the latest stage.
            bShowMainWeapon = true;

            //로봇 잠금해제 체크
            CheckUnlockPlayer();
        }
        if (s == UIStep.ValcanWeapon)
        {
            bShowValcanWeapon = true;

            //발칸포 잠금해제 체크
            CheckUnlockValcan();
            
            // The version check is tied to entering the valcan step and limited inside
            // CheckAppVer.
            CheckAppVer();
        }
        if (s == UIStep.Msg)
        {
            bShowMsg = true;
        }
        if (s == UIStep.Setup)
        {
            bShowSetup = true;
        }
        if (s == UIStep.MyInfo)
        {
            bShowMyInfo = true;
        }

        // Each object is created from its prefab only when missing and destroyed only when not
        // wanted, so steps that share a panel keep it as it is.
        if (bShowBg)
        {
            if (m_BgLobby == null)
            {
                m_BgLobby = (GameObject)Instantiate(Resources.Load("BgLobby", typeof(GameObject)));
            }
        }
        else
        {
            if (m_BgLobby != null)
            {
                Destroy(m_BgLobby);
                m_BgLobby = null;
            }
        }

        if (bShowTitleInfo)
        {
            if (m_UITitleInfo == null)
            {
                m_UITitleInfo = (GameObject)Instantiate(Resources.Load("UITitleInfo", typeof(GameObject)));
                // Counter texts, the appear animation and the bar slide run only when the title
                // bar is created, not on every step change.
                ResetTitleInfoUI();
                AppearButtonsTitleInfo();
                TitleBarAni();
            }
        }
        else
        {
            if (m_UITitleInfo != null)
            {
                Destroy(m_UITitleInfo);
                m_UITitleInfo = null;
            }
        }

        if (bShowGameHelp)
        {
            if (m_UIGameHelp == null)
            {
                m_UIGameHelp = (GameObject)Instantiate(Resources.Load("UIGameHelp", typeof(GameObject)));
            }
        }
        else
        {
            if (m_UIGameHelp != null)
            {
                Destroy(m_UIGameHelp);
                m_UIGameHelp = null;
            }
        }
        
        if (bShowRank)
        {
            if (m_UIRank == null)
            {
                m_UIRank = (GameObject)Instantiate(Resources.Load("UIRank", typeof(GameObject)));
            }
        }
        else
        {
            if (m_UIRank != null)
            {
                Destroy(m_UIRank);
                m_UIRank = null;
            }
        }

        if (bShowMainWeapon)
        {
            if (m_UIMainWeapon == null)
            {
                m_UIMainWeapon = (GameObject)Instantiate(Resources.Load("UIMainWeapon", typeof(GameObject)));
                // The buttons must exist before PlayerModelChanged, which ends by calling
                // ResetPlayerInfoWindow.
                CreateMainWeaponButtons();
                PlayerModelChanged();
            }
        }
        else
        {
            if (m_UIMainWeapon != null)
            {
                Destroy(m_UIMainWeapon);
                m_UIMainWeapon = null;
                // The buttons were children of the destroyed panel, so only stale references
                // remain to clear.
                m_ButtonPlayerModelList.Clear();
            }
        }

        if (bShowValcanWeapon)
        {
            if (m_UIValcanWeapon == null)
            {
                m_UIValcanWeapon = (GameObject)Instantiate(Resources.Load("UIValcanWeapon", typeof(GameObject)));
                CreateValcanWeaponButtons();
                ValcanModelChanged();
            }
        }
        else
        {
            if (m_UIValcanWeapon != null)
            {
                Destroy(m_UIValcanWeapon);
                m_UIValcanWeapon = null;
                m_ButtonValcanList.Clear();
            }
        }

        if (bShowMapSelect)
        {
            if (m_MapSelect == null)
            {
                m_MapSelect = (GameObject)Instantiate(Resources.Load("MapSelect", typeof(GameObject)));
            }
        }
        else
        {
            if (m_MapSelect != null)
            {
                Destroy(m_MapSelect);
                m_MapSelect = null;
            }
        }

        if (bShowMsg)
        {
            if (m_UIMsg == null)
            {
                m_UIMsg = (GameObject)Instantiate(Resources.Load("UIMsg", typeof(GameObject)));
            }
        }
        else
        {
            if (m_UIMsg != null)
            {
                Destroy(m_UIMsg);
                m_UIMsg = null;
            }
        }

        if (bShowSetup)
        {
            if (m_UISetup == null)
            {
                m_UISetup = (GameObject)Instantiate(Resources.Load("UISetup", typeof(GameObject)));
            }
        }
        else
        {
            if (m_UISetup != null)
            {
                Destroy(m_UISetup);
                m_UISetup = null;
            }
        }

        if (bShowMyInfo)
        {
            if (m_UIMyInfo == null)
            {
                m_UIMyInfo = (GameObject)Instantiate(Resources.Load("UIMyInfo", typeof(GameObject)));
            }
        }
        else
        {
            if (m_UIMyInfo != null)
            {
                Destroy(m_UIMyInfo);
                m_UIMyInfo = null;
            }
        }

        // Runs after all panels exist, so the title tabs and the info window match the new step.
        UITitleInfoButtonChanged();
        ResetPlayerInfoWindow();
    }

    private void ButtonWeaponSize(GameObject btn, bool bSelect)
    {
        float XL = 100.0f;
        float YL = 100.0f;
        
        // The selected button is 140 × 140. Unselected ones are 100 × 100 on the aircraft bar and
        // 95 × 95 on the valcan bar, where ten buttons share the space.
        if (bSelect)
        {
            XL *= (140.0f/100.0f);
            YL *= (140.0f/100.0f);
        }
        else
        {
            if (m_CurUIStep == UIStep.ValcanWeapon)
            {
                XL *= (95.0f/100.0f);
                YL *= (95.0f/100.0f);
            }
        }

        // An x of −XL/2 centres each image on the button's position; Recalc is rerun after every
        // inset change.
        btn.GetComponent<MyExButton>().m_TexButton.pixelInset
           = new Rect(-XL * 0.5f, 0.0f, XL, YL);
        btn.GetComponent<MyExButton>().m_TexButton.GetComponent<RecalcToScreenSize>().Recalc();

        btn.GetComponent<MyExButton>().m_TexButtonUpper.pixelInset
           = new Rect(-XL * 0.5f, 0.0f, XL, YL);
        btn.GetComponent<MyExButton>().m_TexButtonUpper.GetComponent<RecalcToScreenSize>().Recalc();

        if (btn.GetComponent<MyExButton>().m_ImgExtra.gameObject.activeSelf)
        {
            btn.GetComponent<MyExButton>().m_ImgExtra.pixelInset
               = new Rect(-XL * 0.5f, 0.0f, XL, YL);
            btn.GetComponent<MyExButton>().m_ImgExtra.GetComponent<RecalcToScreenSize>().Recalc();
        }


        // The selected button is disabled so it cannot be pressed again.
        btn.GetComponent<MyExButton>().SetEnable(!bSelect);
    }

    private void PlayerModelChanged()
    {
        // Only one preview model exists at a time: the old one is destroyed before the next is
        // loaded by name, so kind 3 loads "PlayerModel3".
        if (m_SelectedPlayerModel != null)
        {
            Destroy(m_SelectedPlayerModel);
            m_SelectedPlayerModel = null;
        }

        m_SelectedPlayerModel = (GameObject)Instantiate(Resources.Load("PlayerModel" + GameFly.m_SelectedPlayer, typeof(GameObject)));
        // Parented with an identity local transform so it sits on the panel's model anchor
        // whatever the prefab's own placement; the panel camera is then aimed at it.
        m_SelectedPlayerModel.transform.parent = m_UIMainWeapon.GetComponent<UIMainWeapon>().m_ModelGroupSub.transform;
        m_SelectedPlayerModel.transform.localPosition = Vector3.zero;
        m_SelectedPlayerModel.transform.localScale = Vector3.one;
        m_SelectedPlayerModel.transform.localRotation = Quaternion.identity;
        m_UIMainWeapon.GetComponent<UIMainWeapon>().SetCameraTargetPosition(m_SelectedPlayerModel);

        ResetPlayerInfoWindow();
    }

    private void ValcanModelChanged()
    {
        if (m_SelectedValcanModel != null)
        {
            Destroy(m_SelectedValcanModel);
            m_SelectedValcanModel = null;
        }

        m_SelectedValcanModel = (GameObject)Instantiate(Resources.Load("ValcanModel" + GameFly.m_SelectedValcan, typeof(GameObject)));
        m_SelectedValcanModel.transform.parent = m_UIValcanWeapon.GetComponent<UIValcanWeapon>().m_ModelGroupSub.transform;
        m_SelectedValcanModel.transform.localPosition = Vector3.zero;
        m_SelectedValcanModel.transform.localScale = Vector3.one;
        m_SelectedValcanModel.transform.localRotation = Quaternion.identity;
        m_UIValcanWeapon.GetComponent<UIValcanWeapon>().SetCameraTargetPosition(m_SelectedValcanModel);

        ResetPlayerInfoWindow();
    }

    private void CreateMainWeaponButtons()
    {
        // Buttons are created in kind order so that list index equals kind; m_ImgFly needs at
        // least m_MaxPlayerKind entries.
        for (int n = 0; n < GameFly.m_MaxPlayerKind; n++)
        {
            GameObject button;
            button = (GameObject)Instantiate(Resources.Load("ButtonSub0", typeof(GameObject)));
            button.transform.parent = m_UIMainWeapon.GetComponent<UIMainWeapon>().m_BarBottom.transform;
            button.GetComponent<MyExButton>().m_DisableImgUpper = m_ImgFly[n];
            button.GetComponent<MyExButton>().SetUpperImage(m_ImgFly[n]);
            if (IsPlayerLocked(n))
            {
                button.GetComponent<MyExButton>().m_ImgExtra.gameObject.SetActive(true);
            }

            m_ButtonPlayerModelList.Add(button);
        }

        UITitleInfoButtonChanged();
        
        ButtonResizeAndPosition(m_ButtonPlayerModelList, GameFly.m_SelectedPlayer);
        ButtonAppearAni(m_ButtonPlayerModelList, m_UIMainWeapon);
        // The bar starts 0.2 below and eases up to y 0 over 1.2 s.
        m_UIMainWeapon.GetComponent<UIMainWeapon>().m_BarBottom.transform.position = new Vector3(0.0f, -0.2f, 0.0f);
        iTween.MoveTo(m_UIMainWeapon.GetComponent<UIMainWeapon>().m_BarBottom, iTween.Hash("y", 0, "time", 1.2f, "easetype", iTween.EaseType.easeOutExpo));
    }

    private void CreateValcanWeaponButtons()
    {
        // Same build as the aircraft bar, using m_ImgValcan and one button per valcan kind.
        for (int n = 0; n < GameFly.m_MaxValcanKind; n++)
        {
            GameObject button;
            button = (GameObject)Instantiate(Resources.Load("ButtonSub0", typeof(GameObject)));
            button.transform.parent = m_UIValcanWeapon.GetComponent<UIValcanWeapon>().m_BarBottom.transform;
            button.GetComponent<MyExButton>().m_DisableImgUpper = m_ImgValcan[n];
            button.GetComponent<MyExButton>().SetUpperImage(m_ImgValcan[n]);
            if (IsValcanLocked(n))
            {
                button.GetComponent<MyExButton>().m_ImgExtra.gameObject.SetActive(true);
            }

            m_ButtonValcanList.Add(button);
        }

        UITitleInfoButtonChanged();
        
        ButtonResizeAndPosition(m_ButtonValcanList, GameFly.m_SelectedValcan);
        ButtonAppearAni(m_ButtonValcanList, m_UIValcanWeapon);
        m_UIValcanWeapon.GetComponent<UIValcanWeapon>().m_BarBottom.transform.position = new Vector3(0.0f, -0.2f, 0.0f);
        iTween.MoveTo(m_UIValcanWeapon.GetComponent<UIValcanWeapon>().m_BarBottom, iTween.Hash("y", 0, "time", 1.2f, "easetype", iTween.EaseType.easeOutExpo));
    }

    private void ButtonSelectedAni(GameObject button)
    {
        GUITexture t = button.GetComponent<MyExButton>().m_TexButton;
        // Sets the y scale to −0.04, and iTween springs it to 0 with an elastic ease over 0.3 s,
        // giving a bounce on selection.
        t.transform.localScale = new Vector3(t.transform.localScale.x, -0.04f, t.transform.localScale.z);
        iTween.ScaleTo(t.gameObject, iTween.Hash("y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeOutElastic));
    }

    private void ButtonResizeAndPosition(List<GameObject> list, int selected)
    {
        //btn pos
        float x = 0.26f; //가운데선
        float y = 0.01f;

        float z = 0.0f;
        float offsetX = 0.09f;
        float offsetX2 = 0.02f;
        // The valcan bar starts at 0.24 with spacing 0.09 × 0.83 ≈ 0.075 so that ten buttons fit.
        if (m_CurUIStep == UIStep.ValcanWeapon)
        {
            offsetX2 *= 1.00f; //크기 비율
            offsetX *= 0.83f;
            x = 0.24f;
        }

        bool bSel = false;
        for (int n = 0; n < list.Count; n++)
        {
            list[n].transform.position = new Vector3(x, y, z);
            bSel = false;
            if (n == selected)
            {
                bSel = true;
            }
            ButtonWeaponSize(list[n], bSel);
            x += offsetX;
            // An extra gap goes after the button before the selected one and after the selected
            // one, making room for its larger size. With kind 2 selected on the aircraft bar,
            // buttons sit at 0.26, 0.35, 0.46, 0.57, 0.66.
            if ((n + 1) == selected || n == selected)
            {
                x += offsetX2;
            }
        }
    }

    private void UITitleInfoButtonChanged()
    {
        if (m_UITitleInfo == null)
        {
            return;
        }

        // The tab of the current step is disabled and bounced, and the others are re-enabled;
        // Setup and MyInfo also hide the play button and the info window.
        if (m_CurUIStep == UIStep.MainWeapon)
        {
            m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnMainWeapon.GetComponent<MyExButton>().SetEnable(false);
            ButtonSelectedAni(m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnMainWeapon);
        }
        else
        {
            m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnMainWeapon.GetComponent<MyExButton>().SetEnable(true);
        }

        if (m_CurUIStep == UIStep.ValcanWeapon)
        {
            m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnValcanWeapon.GetComponent<MyExButton>().SetEnable(false);
            ButtonSelectedAni(m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnValcanWeapon);
        }
        else
        {
            m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnValcanWeapon.GetComponent<MyExButton>().SetEnable(true);
        }

        if (m_CurUIStep == UIStep.Setup)
        {
            m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnSetup.GetComponent<MyExButton>().SetEnable(false);
            ButtonSelectedAni(m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnSetup);
        }
        else
        {
            m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnSetup.GetComponent<MyExButton>().SetEnable(true);
        }

        if (m_CurUIStep == UIStep.Setup || m_CurUIStep == UIStep.MyInfo)
        {
            m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnGamePlay.SetActive(false);
            m_UITitleInfo.GetComponent<UITitleInfo>().ShowPlayerInfoWindow(false);
        }
        else
        {
            m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnGamePlay.SetActive(true);
            m_UITitleInfo.GetComponent<UITitleInfo>().ShowPlayerInfoWindow(true);
        }
    }

    public void ButtonAppearAni(List<GameObject> list, GameObject parentGameObject, Texture2D appearImg = null)
    {
        // Each overlay starts 0.1 s after the previous one, so eight buttons start between 0 and
        // 0.7 s; the overlays are parented to the panel and go with it.
        float term = 0.1f;
        float t = 0.0f;
        if (appearImg == null)
        {
            appearImg = m_ImgAppearButton1;
        }
        for (int n=0; n < list.Count; n++)
        {
            GameObject AnimButton;
            AnimButton = (GameObject)Instantiate(Resources.Load("AppearButton", typeof(GameObject)));
            AnimButton.transform.parent = parentGameObject.transform;
            AnimButton.GetComponent<AppearButton>().Appear(list[n], appearImg, t);
            t += term;
        }

        // One sound for the whole group, not one per button.
        PlayWav(8);
    }

    private void TitleBarAni()
    {
        m_UITitleInfo.GetComponent<UITitleInfo>().m_BarTop.transform.position = new Vector3(0.0f, 0.2f, 0.0f);
        iTween.MoveTo(m_UITitleInfo.GetComponent<UITitleInfo>().m_BarTop, iTween.Hash("y", 0, "time", 1.2f, "easetype", iTween.EaseType.easeOutExpo));
    }

    private void AppearButtonsTitleInfo()
    {
        // The four title tabs appear 0.15 s apart, at 0, 0.15, 0.30 and 0.45; these overlays get
        // no parent.
        float term = 0.15f;

        GameObject AnimButton;
        AnimButton = (GameObject)Instantiate(Resources.Load("AppearButton", typeof(GameObject)));
        float t = 0.0f;
        AnimButton.GetComponent<AppearButton>().Appear(m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnMainWeapon, m_ImgAppearButton0, t);
        
        AnimButton = (GameObject)Instantiate(Resources.Load("AppearButton", typeof(GameObject)));
        t += term;
        AnimButton.GetComponent<AppearButton>().Appear(m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnValcanWeapon, m_ImgAppearButton0, t);
        
        AnimButton = (GameObject)Instantiate(Resources.Load("AppearButton", typeof(GameObject)));
        t += term;
        AnimButton.GetComponent<AppearButton>().Appear(m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnShop, m_ImgAppearButton0, t);
        
        AnimButton = (GameObject)Instantiate(Resources.Load("AppearButton", typeof(GameObject)));
        t += term;
        AnimButton.GetComponent<AppearButton>().Appear(m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnSetup, m_ImgAppearButton0, t);
    }

    public void StopBgm()
    {
        // The source is stopped only if something is marked as playing; afterwards nothing is
        // marked.
        if (m_CurBgm != BgmType.Noexist)
        {
            GetComponent<AudioSource>().Stop();
        }
        m_CurBgm = BgmType.Noexist;
    }

    public void PlayBgm(BgmType bgm)
    {
        // With music off nothing is started or stopped, and m_CurBgm keeps its old value.
        if (m_bSetupSoundMusic == false)
        {
            return;
        }

        // Asking for the track already playing does not restart it.
        if (m_CurBgm != bgm)
        {
            StopBgm();

            m_CurBgm = bgm;
            if (bgm == BgmType.Title)
            {
                GetComponent<AudioSource>().clip = m_BgmTitle;
                GetComponent<AudioSource>().Play();
            }
            if (bgm == BgmType.Ending)
            {
                GetComponent<AudioSource>().clip = m_BgmEnding;
                GetComponent<AudioSource>().Play();
            }
            if (bgm == BgmType.Play)
            {
                // Play music rotates by stage: stage % 3 of 0, 1 or 2 picks the first, second or
                // third clip, so stage 4 plays m_BgmPlay2.
                int n = (GameFly.m_Stage % 3);
                if (n == 0)
                {
                    GetComponent<AudioSource>().clip = m_BgmPlay1;
                }
                if (n == 1)
                {
                    GetComponent<AudioSource>().clip = m_BgmPlay2;
                }
                if (n == 2)
                {
                    GetComponent<AudioSource>().clip = m_BgmPlay3;
                }
                GetComponent<AudioSource>().Play();
            }
        }
    }

    public void PlayWav(int n, bool bHigh=false)
    {
        // Indices out of range are ignored instead of throwing.
        if (n < 0 || n >= m_Wavs.Length)
        {
            return;
        }

        PlayWav(m_Wavs[n], bHigh);
    }

    public void PlayWav(AudioClip clip, bool bHigh=false)
    {
        if (clip == null)
        {
            return;
        }

        if (bHigh)
        {
            PlayOneShot(m_WavTempHigh, clip);
        }
        else
        {
            PlayOneShot(m_WavTemp1, clip);
        }
    }

    private void PlayOneShot(GameObject gobj, AudioClip clip)
    {
        if (m_bSetupSoundEff == false)
        {
            return;
        }
        // PlayOneShot lets overlapping effects on one source play together instead of cutting each
        // other off.
        gobj.GetComponent<AudioSource>().PlayOneShot(clip);
    }

    private void LoadBG()
    {
        //로딩창 동일자리 보여줌
        LoadBGSub();
    }

    private void LoadBGSub()
    {
        // Needs m_PlayTemp, which InitOnceForPlay creates just before; the play object is parented
        // under it, so destroying m_PlayTemp removes it too.
        m_GameFly = (GameObject)Instantiate(Resources.Load("GameFly", typeof(GameObject)));
        m_GameFly.transform.parent = m_PlayTemp.transform;
    }

    public static bool IsGuest()
    {
        // An empty id and the literal "guest" id both count as guest.
        if (string.IsNullOrEmpty(m_UserId) == true)
        {
            return true;
        }
        
        if (m_UserId == "guest")
        {
            return true;
        }

        return false;
    }

    public GameObject GetUITitleInfo()
    {
        return m_UITitleInfo;
    }

    private void StopGamePlay()
    {
    }

    public void DestroyGameScore()
    {
        if (m_GameScore != null)
        {
            Destroy(m_GameScore);
            m_GameScore = null;
        }
    }

    public void CreateGameScore()
    {
        // Only one score screen at a time; a call while one exists does nothing.
        if (m_GameScore != null)
        {
            return;
        }

        StopGamePlay();

        m_GameScore = (GameObject)Instantiate(Resources.Load("GameScore", typeof(GameObject)), new Vector3(0.0f, 1.0f, 0.0f), Quaternion.identity);
        m_GameScore.transform.parent = m_PlayTemp.transform;

        // The next-play button appears only after a win.
        bool bActive = false;
        if (m_GameResult == GameResult.Win)
        {
            bActive = true;
        }
        m_GameScore.GetComponent<GameScore>().m_BtnPlayNext.SetActive(bActive);
    }

    public void GetGamePlayStartTime()
    {
        m_GamePlayStartTime = MyTime.GetMySeconds();
    }

    public void GetGamePlayedTime()
    {
        double v = MyTime.GetMySeconds();
        m_GamePlayedTime = v - m_GamePlayStartTime;
        // Elapsed time is kept at 0.01 s or more, so a zero or negative span still gives a
        // positive duration.
        if(m_GamePlayedTime < 0.01f)
        {
            m_GamePlayedTime = 0.01f;
        }
    }

    private int GetNationFlag(PhotonPlayer player)
    {
        int a = 0;
        // A missing key gives 0; a present key is cast directly, so the stored value must be an
        // int.
        if (player.customProperties.ContainsKey("NationFlag") == true)
        {
            a = (int)player.customProperties["NationFlag"];
        }
        return a;
    }

    private string GetPlayerImageUrl(PhotonPlayer player)
    {
        string a = string.Empty;
        // A missing key gives an empty string; a present value must be a string for the cast.
        if (player.customProperties.ContainsKey("ImageUrl") == true)
        {
            a = (string)player.customProperties["ImageUrl"];
        }
        return a;
    }

    //페이스북 함수, 이의 값에 따라 페이스북 인터페이스가 조작됨.
    public static void OnFacebookHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }

    public static bool IsAvailableEventWriteStar()
    {
        // Available only while a bonus is set and the one-time marker that SaveProcEventWriteStar
        // writes is still absent.
        if (m_EventWriteStarBonusStarCount <= 0)
        {
            return false;
        }

        string s = EncryptedPlayerPrefs.GetString(m_PlayerPrefTitleStr+"EventWriteStar", string.Empty);
        if (string.IsNullOrEmpty(s) == true)
        {
            return true;
        }
        return false;
    }

    private void SaveProcEventWriteStar()
    {
        EncryptedPlayerPrefs.SetString(m_PlayerPrefTitleStr+"EventWriteStar", "on");
    }

    public void InitForNextPlay()
    {
        // Clears the result, timing, round flags and bonus gold of the last round; no objects are
        // touched.
        m_GameResult = GameResult.Noexist;
        m_GamePlayStartTime = 0.0;
        m_GamePlayedTime = 0.0;
        m_bGameOver = false;
        m_bRoundStart = false;
        m_PlusGoldCount = 0;
    }

    public static bool IsMyOnTime(float t)
    {
        // True for the first t seconds of every 2t-second cycle of m_MyFrameTime, computed in
        // hundredths. For t 0.5: at 1.23 s, 123 % 100 = 23 < 50, so true; at 1.73 s, 73 gives
        // false. t must be at least 0.005 so the cycle length t2 is not zero.
        t = t * 100.0f;
        int t2 = ((int)(t) * 2);
        float a = m_MyFrameTime * 100.0f;
        int a2 = ((int)a);
        a2 = a2 % t2; //나머지 계산

        if (a2 < t)
        {
            //0.5초 깜빡임
            return true;
        }
        return false;
    }

    string GetMyImageUrl()
    {
        string a = string.Empty;

        return a;
    }

    private void InitOnceForPlayPre()
    {
        m_MapNo = 0; //초기맵
    }

    public void InitOnceForPlay()
    {
        m_PlayTemp = (GameObject)Instantiate(Resources.Load("PlayTemp", typeof(GameObject)));

        LoadBG();
    }

    void GamePlayEnd()
    {
        // Destroying m_PlayTemp also removes the play object parented beneath it.
        if (m_PlayTemp != null)
        {
            Destroy(m_PlayTemp);
            m_PlayTemp = null;
        }
    
        // GameFly's static lists are cleared because they outlive the destroyed objects.
        GameFly.m_EnemyGameObjectList.Clear();
        GameFly.m_MissileList.Clear();        

        if (GameFly.m_Player != null)
        {
            Destroy(GameFly.m_Player);
            GameFly.m_Player = null;
        }

        m_GameFly = null;

        m_bGamePlay = false;
        PlayBgm(BgmType.Title);
    }

    void OnPhotonPlayerPropertiesChanged()
    {
        Debug.Log("GamePlay-OnPhotonPlayerPropertiesChanged");
    }

    void OnPhotonCustomRoomPropertiesChanged()
    {
        Debug.Log("GamePlay-OnPhotonCustomRoomPropertiesChanged");
    }

    void GamePlayStart()
    {
        m_bGamePlay = true;

        // Order matters: the map index and round state are reset before InitOnceForPlay builds the
        // play objects.
        InitOnceForPlayPre();
        InitForNextPlay();
        InitOnceForPlay();

        PlayBgm(BgmType.Play);
    }
    
    public void GameEndToTitle(UIStep uistep = UIStep.ValcanWeapon)
    {
        // Leaves play through the door; the default target is the valcan panel.
        UIDoorClose(uistep);
    }

    void CloseMsgBox()
    {
        if (m_MsgBox != null)
        {
            Destroy(m_MsgBox);
            m_MsgBox = null;
        }

        // The front entry is removed only after ProcessMsgBox has read it, and the next queued box
        // is shown at once.
        m_MsgBoxList.RemoveAt(0);
        CreateNextMsgBox();
    }

    public string GetMsgStr(int n)
    {
        string v = string.Empty;
        // Indices outside the table give an empty string.
        if (n >= 0 && n < m_StrMsg.Length)
        {
            v = m_StrMsg[n];
        }
        return v;
    }

    public bool IsMsgBoxOn()
    {
        // Queued boxes count too, so this is true even before the first box has been created.
        if (m_MsgBox != null)
        {
            return true;
        }

        if (m_MsgBoxList.Count > 0)
        {
            return true;
        }
        return false;
    }

    public static void CreateMsgBox(string msg, bool bOk, string msgBoxId="", int exN=0, string exStr="", 
        int textYesIndex=-1, int textNoIndex=-1, 
        Texture2D img=null, float x=0, float y=0, float xl=1, float yl=1)
    {
        // Only queues the box; MsgboxFunc builds it on a later Update once it reaches the front,
        // so a box queued while another is open waits its turn.
        CMsgBoxInfo m = new CMsgBoxInfo();
        m.m_Id = msgBoxId;
        m.m_Msg = msg;
        m.m_bOk = bOk;
        m.m_ExN = exN;        
        m.m_ExStr = exStr;
        m.m_TextYesIndex = textYesIndex;
        m.m_TextNoIndex = textNoIndex;
        m.m_Img = img;
        m.m_ImgX = x;
        m.m_ImgY = y;
        m.m_ImgXL = xl;
        m.m_ImgYL = yl;

        m_MsgBoxList.Add(m);
    }

    public void CreateMsgBox(int n, bool bOk, string msgBoxId="", int exN = 0, string exStr = "", 
        int textYesIndex=-1, int textNoIndex=-1)
    {
        // Looks up the text by index in the current language before queueing, which needs this
        // instance's table.
        string msg = GetMsgStr(n);
        CreateMsgBox(msg, bOk, msgBoxId, exN, exStr, 
            textYesIndex, textNoIndex, null);
    }

    private bool CreateNextMsgBox()
    {
        if (m_MsgBoxList.Count > 0)
        {
            // bOk picks the single-button prefab, otherwise the yes/no one; the image is drawn
            // only when one was supplied.
            if (m_MsgBoxList[0].m_bOk)
            {
                m_MsgBox = (GameObject)Instantiate(Resources.Load("MsgBoxOk", typeof(GameObject)));
            }
            else
            {
                m_MsgBox = (GameObject)Instantiate(Resources.Load("MsgBox", typeof(GameObject)));
            }

            m_MsgBox.GetComponent<MsgboxYesNo>().SetText(m_MsgBoxList[0].m_Msg, m_MsgBoxList[0].m_TextYesIndex, m_MsgBoxList[0].m_TextNoIndex);
            if (m_MsgBoxList[0].m_Img != null)
            {
                m_MsgBox.GetComponent<MsgboxYesNo>().SetDrawTexture(m_MsgBoxList[0].m_Img, m_MsgBoxList[0].m_ImgX, m_MsgBoxList[0].m_ImgY, m_MsgBoxList[0].m_ImgXL, m_MsgBoxList[0].m_ImgYL);
            }
            return true;
        }

        return false;
    }

    void StartExitProc()
    {
        MyMsgTipBar.SetMsg(GetMsgStr(18));

        // Quitting goes through the caller queue, which waits until MyDBNet.m_MyDBNetList is empty
        // before calling Application.Quit.
        CreateMyCaller("Caller_GameQuit");
    }

    void ProcessMsgBox(bool bYes)
    {
        // Dispatches on the id of the front box. Most ids act only on Yes; MsgBox_Login_Retry,
        // MsgBox_RecommendComplete and MsgBox_GameStop act on either answer. Boxes queued here
        // join the end, behind any already waiting.
        if (m_MsgBoxList[0].m_Id == "MsgBox_MoveShop_Gold" && bYes == true)
        {
            ShopShow(ShopTab.Gold);
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_MoveShop_Star" && bYes == true)
        {
            ShopShow(ShopTab.Star);
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_Buy_Player" && bYes == true)
        {
            //player buy
            bool bGold = false;
            int price = 0;
            // The price uses the kind stored in m_ExN when the box was opened, not the current
            // selection.
            GetPlayerPrice(out bGold, out price, m_MsgBoxList[0].m_ExN);
            // Not enough gold queues the move-to-shop box and changes nothing else.
            if (price > m_GoldCount)
            {
                CreateMsgBox(21, false, "MsgBox_MoveShop_Gold");
            }
            else
            {
                m_GoldCount -= price;
                ResetTitleInfoUI();
                
                // Ownership advances by one instead of jumping to m_ExN, which fits the buy button
                // being offered only for the next kind; it is capped at the last kind.
                ++m_BuyPlayer;
                if (m_BuyPlayer >= GameFly.m_MaxPlayerKind)
                {
                    m_BuyPlayer = GameFly.m_MaxPlayerKind - 1;
                }
                ResetPlayerInfoWindow();

                SaveGameInfo();
                CreateMsgBox(131, true);
                PlayWav(1);
            }
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_Buy_Valcan" && bYes == true)
        {
            //valcan buy
            int count = 0;
            int price = 0;
            bool bGold = false;
            GetValcanPrice(out bGold, out count, out price, m_MsgBoxList[0].m_ExN);
            if (price > m_GoldCount)
            {
                CreateMsgBox(21, false, "MsgBox_MoveShop_Gold");
            }
            else
            {
                m_GoldCount -= price;
                ResetTitleInfoUI();
                // Adds the fixed batch of 100 to the kind remembered in m_ExN.
                m_BuyValcanCount[m_MsgBoxList[0].m_ExN] += count;
                
                SaveGameInfo();
                ResetPlayerInfoWindow();

                CreateMsgBox(131, true);
                PlayWav(1);
                PlayWav(9);
            }
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_Login_Retry")
        {
            if (bYes == true)
            {
                GameLogo.m_bTryServerLogin = true;
            }
            else
            {
                StartExitProc();
            }
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_AppVer" && bYes == true)
        {
            // Resetting the check time makes the next visit to the valcan step ask for the version
            // again.
            m_CheckAppTime = 0.0f;

            Application.OpenURL(m_MsgBoxList[0].m_ExStr);
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_RecommendComplete")
        {
            ResetTitleInfoUI();
            ChangeUIStep(UIStep.ValcanWeapon);
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_Logout" && bYes == true)
        {
            Logout();
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_Unregist" && bYes == true)
        {
            KakaoUnregist();
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_NoRuby" && bYes == true)
        {
            ShopShow(ShopTab.Ruby);
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_NoGold" && bYes == true)
        {
            ShopShow(ShopTab.Gold);
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_NoStar" && bYes == true)
        {
            ShopShow(ShopTab.Star);
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_GameQuit" && bYes == true)
        {
            StartExitProc();
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_GameStop")
        {
            // Time scale is restored on either answer; only Yes stops the running game.
            Time.timeScale = 1.0f;
            if (bYes == true)
            {
                if (m_GameFly != null)
                {
                    m_GameFly.GetComponent<GameFly>().GameStop();
                }
            }
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_Buy_Ruby" && bYes == true)
        {
            //아이템 지급 전 서버에 저장요청
            if (IsGuest())
            {
                // Guests buy directly. Logged-in users first send pay_ready with the current save
                // record, and a pay_ready entry in the caller queue is what starts the purchase
                // for them.
                GameMainLobby.m_IAPManager.GetComponent<IAPManager>().PayPurchase(m_MsgBoxList[0].m_ExN);
            }
            else
            {
                int itemN = GameMainLobby.m_IAPManager.GetComponent<IAPManager>().GetPurchaseItemCount(m_MsgBoxList[0].m_ExN);
                
                MyMsgTipBar.SetMsg(GetMsgStr(13));

                //인앱 구매방식으로 구매
                MakeSaveDataStr();
                MyDBNet.PhpSendCmd("pay_ready", MyDBNet.PhpMakeCmd(new string[] { m_UserId, itemN.ToString(), m_SaveDataStr}), m_MsgBoxList[0].m_ExN, string.Empty, "user.php");
            }
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_Buy_Gold" && bYes == true)
        {
            int gNum = 0;
            int rubyNum = 0;
            UIShop.GetCountGold(m_MsgBoxList[0].m_ExN, ref gNum, ref rubyNum);
            // Rubies are checked before spending; when short, the box closes with no change and no
            // message.
            if (m_RubyCount >= rubyNum)
            {
                m_RubyCount = m_RubyCount - rubyNum;
                m_GoldCount += gNum;

                if (m_UIShop != null)
                {
                    m_UIShop.GetComponent<UIShop>().ShopChanged();
                }
                ResetTitleInfoUI();
                CreateMsgBox(11, true);
                PlayWav(1);
            }
        }

        if (m_MsgBoxList[0].m_Id == "MsgBox_Buy_Star" && bYes == true)
        {
            int sNum = 0;
            int rubyNum = 0;
            UIShop.GetCountStar(m_MsgBoxList[0].m_ExN, ref sNum, ref rubyNum);
            // Same exchange for stars; an open shop is refreshed to show the new counts.
            if (m_RubyCount >= rubyNum)
            {               
                m_RubyCount = m_RubyCount - rubyNum;
                m_StarCount += sNum;

                if (m_UIShop != null)
                {
                    m_UIShop.GetComponent<UIShop>().ShopChanged();
                }
                ResetTitleInfoUI();
                CreateMsgBox(11, true);
                PlayWav(1);
            }
        }
    }

    bool MsgboxFunc()
    {
        // Returns true whenever a box is on screen, which makes Update skip everything else that
        // frame; it returns false only when the queue is empty.
        if (m_MsgBox == null)
        {
            if (CreateNextMsgBox() == false)
            {
                return false;
            }
        }

        if (m_MsgBox != null)
        {
            // The answer is processed before the box is closed, because both read the front entry
            // of m_MsgBoxList.
            if (m_MsgBox.GetComponent<MsgboxYesNo>().IsYes() == true)
            {
                ProcessMsgBox(true);
                CloseMsgBox();
                return true;
            }
            if (m_MsgBox.GetComponent<MsgboxYesNo>().IsNo() == true)
            {
                ProcessMsgBox(false);
                CloseMsgBox();
                return true;
            }
            return true;
        }

        return false;
    }

    public static void CreateMyCaller(string callerId, int exN = 0, string exStr = "")
    {
        CMyCallerInfo m = new CMyCallerInfo();
        m.m_Id = callerId;
        m.m_ExN = exN;
        m.m_ExStr = exStr;

        // Appended at the end, so entries are processed in the order they were created.
        m_MyCallerList.Add(m);
    }

    private bool MyCallerSub()
    {
        if (m_MyCallerList.Count <= 0)
        {
            return false;
        }

        bool bBreak = false;
        // While MyDBNet still has work, the quit entry stays in place and true is returned. It is
        // retried next frame and blocks later entries and the rest of Update until that list
        // empties.
        if (m_MyCallerList[0].m_Id == "Caller_GameQuit")
        {
            if (MyDBNet.m_MyDBNetList.Count > 0)
            {
                return true;
            }

            Application.Quit();
            bBreak = true;
        }

        //아이템 구입 요청함수
        if (m_MyCallerList[0].m_Id == "pay_ready")
        {
            GameMainLobby.m_IAPManager.GetComponent<IAPManager>().PayPurchase(m_MyCallerList[0].m_ExN, m_MyCallerList[0].m_ExStr);
        }

        //구매완료시 호출
        if (m_MyCallerList[0].m_Id == "pay_complete")
        {
            PurchaseCompleteProc(m_MyCallerList[0].m_ExN);
        }

        if (m_MyCallerList[0].m_Id == "Caller_ResetTitleInfoUI")
        {
            // m_ExN serves as the delay in seconds.
            ResetTitleInfoUIAfterSec(m_MyCallerList[0].m_ExN);
        }

        // Every other entry is removed after one pass, whether or not its id matched a case, so
        // unknown ids are dropped silently.
        m_MyCallerList.RemoveAt(0);
        return bBreak;
    }

    private bool MyCallerFunc()
    {
        bool bBreak = false;

        // Drains the whole queue in one frame unless an entry asks to stop; entries added while
        // processing are handled in the same loop.
        while (true)
        {
            if (m_MyCallerList.Count <= 0)
            {
                break;
            }
            
            bBreak = MyCallerSub();
            if (bBreak == true)
            {
                break;
            }
        }
        return bBreak;
    }

    public static void ClearMyLoopCaller()
    {
        m_MyLoopCallerList.Clear();
    }

    public static void CreateMyLoopCaller(string callerId, float delayTime=0, int exN=0, string exStr="")
    {
        // An id already present is not added again, and its running timer is left untouched.
        for (int n = 0; n < m_MyLoopCallerList.Count; n++)
        {
            if (m_MyLoopCallerList[n].m_Id == callerId)
            {
                return;
            }
        }

        CMyLoopCallerInfo m = new CMyLoopCallerInfo();
        m.m_Id = callerId;
        m.m_ExN = exN;
        m.m_ExStr = exStr;
        m.m_DelayTime = delayTime;
        // The first run waits the full delay, like every later one.
        m.m_CurDelayTime = delayTime;

        m_MyLoopCallerList.Add(m);
    }

    private bool MyLoopCallerSub(int c)
    {
        bool bBreak = false;

        // Counts down by frame time and reloads the full delay on reaching zero, discarding any
        // overshoot; it never asks MyLoopCallerFunc to stop.
        m_MyLoopCallerList[c].m_CurDelayTime -= Time.deltaTime;
        if (m_MyLoopCallerList[c].m_CurDelayTime <= 0.0f)
        {
            m_MyLoopCallerList[c].m_CurDelayTime = m_MyLoopCallerList[c].m_DelayTime;

            Debug.Log("LoopCalled : " + m_MyLoopCallerList[c].m_Id);
        }
        return bBreak;
    }

    private bool MyLoopCallerFunc()
    {
        bool bBreak = false;

        for (int n = 0; n < m_MyLoopCallerList.Count; n++)
        {
            bBreak = MyLoopCallerSub(n);
            if (bBreak == true)
            {
                break;
            }
        }
        return bBreak;
    }

    public static string GetFName(string filename)
    {
        string fileDir;
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iPhone the last five characters of the data path are dropped, the path is cut
            // back to its parent directory, and Documents is appended.
            fileDir = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            fileDir = fileDir.Substring(0, fileDir.LastIndexOf('/')); //Library 위치
            return Path.Combine(Path.Combine(fileDir, "Documents"), filename);
        }
        if(Application.platform == RuntimePlatform.Android)
        {
            // On Android the file goes in the parent of the persistent data path.
            fileDir = Application.persistentDataPath;
            fileDir = fileDir.Substring(0, fileDir.LastIndexOf('/')); //files 위치
            return Path.Combine(fileDir, filename);
        }
        // Elsewhere a mytesttemp folder beside the data folder is used; this method does not
        // create it.
        fileDir = Application.dataPath;
        fileDir = fileDir.Substring(0, fileDir.LastIndexOf('/'));
        fileDir += "/mytesttemp/";       
        return Path.Combine(fileDir, filename);
    }

    public static bool IsLogin()
    {
        return m_bLogin;
    }

    public static void Login()
    {
        // Calls after the first successful one do nothing.
        if (m_bLogin == true)
        {
            return;
        }
        m_bLogin = true;

        Debug.Log("Login OK");
    }

    void OnApplicationPause(bool pauseStatus) 
    {
        // Unity passes false when the app resumes, so the rooting check runs on every return to
        // the foreground; CheckRooting in Update quits while GameMainLobby.m_bRooting is set.
        if (pauseStatus == false)
        {
            //일시정지 비활성화
            GameMainLobby.m_IAPManager.GetComponent<IAPManager>().CheckRootingPhone();
        }    
    }

    public void KakaoUnregist()
    {
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild != GameBuild.GameBuildKakao)
        {
            return;
        }
        
        // Input stays locked until m_bGameLock is cleared again; UnregistSub is the step that
        // wipes progress.
        m_bGameLock = true;
        GameMainLobby.m_KakaoAPI.GetComponent<KakaoAPI>().KakaoUnregist();
    }

    public void UnregistSub()
    {
        // All progress is zeroed and saved while the user id is still set, so the cleared record
        // also goes to the server; then the session ends.
        m_GoldCount = 0;
        m_RubyCount = 0;
        m_StarCount = 0;
        m_BuyPlayer = 0;
        for (int n = 0; n < GameFly.m_MaxValcanKind; n++)
        {
            m_BuyValcanCount[n] = 0;
        }
        m_UnlockPlayer = 0;
        m_UnlockValcan = 0;
        GameFly.m_UnlockStage = 0;
        MyTime.ResetHeartFreeChargeTime(0.0);
        SaveGameInfo();

        LogoutSub();
    }

    public void Logout()
    {
        // Only a logged-in user in the GameBuildKakao build triggers anything; guests and other
        // builds see no effect.
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)
        {
            if (IsGuest() == false)
            {
                m_bGameLock = true;
                GameMainLobby.m_KakaoAPI.GetComponent<KakaoAPI>().KakaoLogout();
            }
        }
    }

    public void LogoutSub()
    {
        // Runs once per login: the flag is cleared first, so a second call returns at once.
        if (m_bLogin == false)
        {
            return;
        }

        m_bLogin = false;

        GameLogo.KakaoLogout();

        ClearMyLoopCaller();

        MyTime.SetNowRankListReceivedTime();

        StopBgm();

        // Loading the GameLogo scene destroys this object, while the static fields keep their
        // values.
        Application.LoadLevel("GameLogo");
    }

    void ResetTitleInfoUIAfterSec(float sec)
    {
        StartCoroutine(ResetTitleInfoUIAfterSecSub(sec));
    }

    IEnumerator ResetTitleInfoUIAfterSecSub(float sec)
    {
        yield return new WaitForSeconds(sec);
        ResetTitleInfoUI();
    }

    public void ResetTitleInfoUI()
    {
        if (m_UITitleInfo != null)
        {
            // N0 gives grouped digits with no decimals, so 12345 shows as 12,345 where the
            // separator is a comma.
            m_UITitleInfo.GetComponent<UITitleInfo>().m_TextRuby.text = string.Format("{0:N0}", m_RubyCount);
            m_UITitleInfo.GetComponent<UITitleInfo>().m_TextGold.text = string.Format("{0:N0}", m_GoldCount);
            m_UITitleInfo.GetComponent<UITitleInfo>().m_TextStar.text = string.Format("{0:N0}", m_StarCount);

            if (m_StarCount >= m_MaxFreeHeart)
            {
                m_UITitleInfo.GetComponent<UITitleInfo>().m_TextFreeCharge.text = string.Empty;
            }
            
            // In the GameBuildKakao build the star and free-charge texts are blanked after being
            // set.
            if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)
            {
                m_UITitleInfo.GetComponent<UITitleInfo>().m_TextStar.text = string.Empty;
                m_UITitleInfo.GetComponent<UITitleInfo>().m_TextFreeCharge.text = string.Empty;
            }
        }
    }

    private void ShopShow(ShopTab t = ShopTab.Gold)
    {
        // The tab is chosen only when the shop is created; calling again while it is open keeps
        // the current tab.
        if (m_UIShop == null)
        {
            m_UIShop = (GameObject)Instantiate(Resources.Load("UIShop", typeof(GameObject)));
            m_UIShop.GetComponent<UIShop>().SetShopTab(t);
        }

        if (m_UITitleInfo != null)
        {
            m_UITitleInfo.GetComponent<UITitleInfo>().ShowItemsOnShop(false);
        }

        // Other panels are deactivated rather than destroyed, so their state is intact when
        // HideShop reactivates them.
        if (m_UIMainWeapon != null)
        {
            m_UIMainWeapon.SetActive(false);
        }

        if (m_UIValcanWeapon != null)
        {
            m_UIValcanWeapon.SetActive(false);
        }

        if (m_UIMyInfo != null)
        {
            m_UIMyInfo.SetActive(false);
        }

        if (m_UISetup != null)
        {
            m_UISetup.SetActive(false);
        }
    }

    private void HideShop()
    {
        if (m_UIShop != null)
        {
            Destroy(m_UIShop);
            m_UIShop = null;
        }

        if (m_UITitleInfo != null)
        {
            m_UITitleInfo.GetComponent<UITitleInfo>().ShowItemsOnShop(true);
        }

        if (m_UIMainWeapon != null)
        {
            m_UIMainWeapon.SetActive(true);
        }

        if (m_UIValcanWeapon != null)
        {
            m_UIValcanWeapon.SetActive(true);
        }

        if (m_UIMyInfo != null)
        {
            m_UIMyInfo.SetActive(true);
        }

        if (m_UISetup != null)
        {
            m_UISetup.SetActive(true);
        }

        // The info window is refreshed because shop purchases may have changed the counters it
        // shows.
        ResetPlayerInfoWindow();
    }

    private void MapSelectStep()
    {
        UIDoorClose(UIStep.MapSelect);
    }

    private bool UITitleInfoFunc()
    {
        if (m_UITitleInfo != null)
        {
            // Tabs are checked in a fixed order and the first click wins; false is returned when
            // no button fired, so UIFunc lets the next handler run.
            if (m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnMainWeapon.GetComponent<MyExButton>().IsBtnClicked())
            {
                ChangeUIStep(UIStep.MainWeapon);
                return true;
            }
            else if (m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnValcanWeapon.GetComponent<MyExButton>().IsBtnClicked())
            {
                ChangeUIStep(UIStep.ValcanWeapon);
                return true;
            }
            else if (m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnSetup.GetComponent<MyExButton>().IsBtnClicked())
            {
                ChangeUIStep(UIStep.Setup);
                return true;
            }
            else if (m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnMyInfo.GetComponent<MyExButton>().IsBtnClicked())
            {
                ChangeUIStep(UIStep.MyInfo);
                return true;
            }
            else if (m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnShop.GetComponent<MyExButton>().IsBtnClicked())
            {
                ShopShow(ShopTab.Ruby);
                return true;
            }
            else if (m_UITitleInfo.GetComponent<UITitleInfo>().m_BtnGamePlay.GetComponent<MyExButton>().IsBtnDown())
            {               
                //game play 시작
                if (HeartMinus())
                {
                    // A run costs a star up front; going home from map select gives it back
                    // through HeartRepair.
                    GameFly.m_bRankingMode = false;
                    
                    //완료 걸린 상태 방지
                    if (GameFly.m_SelectedPlayer > m_BuyPlayer)
                    {
                        // A selected aircraft that is not owned is replaced by the highest owned
                        // kind before the run starts.
                        GameFly.m_SelectedPlayer = m_BuyPlayer;
                    }

                    MapSelectStep();
                }
                else
                {
                    //활성 없는 경우
                    CreateMsgBox(22, false, "MsgBox_MoveShop_Star");
                }
                return true;
            }
        }

        return false;
    }

    private bool UIShopFunc()
    {
        if (m_UIShop != null)
        {
            // While the shop exists it takes all input; its close button is ignored while UIShop
            // reports a lock.
            if (UIShop.IsShopLock() == false && m_UIShop.GetComponent<UIShop>().m_BtnClose.GetComponent<MyExButton>().IsBtnClicked())
            {
                HideShop();
                return true;
            }
            return true;
        }

        return false;
    }

    private bool UIMsgFunc()
    {
        if (m_UIMsg != null)
        {
            return true;
        }
        return false;
    }

    private bool UIRankFunc()
    {
        if (m_UIRank != null)
        {
            // While the rank panel exists it takes all later input; only its ready button moves
            // on, to the aircraft panel.
            if (m_UIRank.GetComponent<UIRank>().m_BtnGameReady.GetComponent<MyExButton>().IsBtnClicked())
            {
                ChangeUIStep(UIStep.MainWeapon);
                return true;
            }
            return true;
        }

        return false;
    }

    private bool UIMainWeaponFunc()
    {
        if (m_UIMainWeapon != null)
        {
            for (int n = 0; n < m_ButtonPlayerModelList.Count; n++)
            {
                // IsBtnDown reacts on press, so selection changes at once: the bar is laid out
                // again, the pressed button bounces and the preview model is swapped.
                if (m_ButtonPlayerModelList[n].GetComponent<MyExButton>().IsBtnDown())
                {
                    GameFly.m_SelectedPlayer = n;
                    ButtonResizeAndPosition(m_ButtonPlayerModelList, GameFly.m_SelectedPlayer);
                    ButtonSelectedAni(m_ButtonPlayerModelList[n]);
                    PlayerModelChanged();
                    return true;
                }
            }

            if (m_UIMainWeapon.GetComponent<UIMainWeapon>().m_BtnBuy.GetComponent<MyExButton>().IsBtnClicked())
            {
                bool bGold = true;
                int price = 0;
                GetPlayerPrice(out bGold, out price);
                string playerName = GetPlayerName();
                int tN = 141; //gold
                if (bGold == false)
                {
                    tN = 140; //ruby
                }
                // The text joins the name, a price label, the grouped price, the gold or ruby word
                // and a closing line; the selected kind is stored in m_ExN for ProcessMsgBox.
                string msg = string.Format("{0}\n\n[ {1} : {2} {3} ] {4}",
                    playerName, GetMsgStr(151), Get3Str(price), GetMsgStr(tN), GetMsgStr(130));
                CreateMsgBox(msg, false, "MsgBox_Buy_Player", GameFly.m_SelectedPlayer);
            }

            // True whenever the panel exists, so later handlers in UIFunc are not reached.
            return true;
        }

        return false;
    }

    private bool UIValcanWeaponFunc()
    {
        if (m_UIValcanWeapon != null)
        {
            for (int n = 0; n < m_ButtonValcanList.Count; n++)
            {
                if (m_ButtonValcanList[n].GetComponent<MyExButton>().IsBtnDown())
                {
                    GameFly.m_SelectedValcan = n;
                    ButtonResizeAndPosition(m_ButtonValcanList, GameFly.m_SelectedValcan);
                    ButtonSelectedAni(m_ButtonValcanList[n]);
                    ValcanModelChanged();
                    return true;
                }
            }
            
            if (m_UIValcanWeapon.GetComponent<UIValcanWeapon>().m_BtnBuy.GetComponent<MyExButton>().IsBtnClicked())
            {
                bool bGold = true;
                int count = 0;
                int price = 0;
                
                GetValcanPrice(out bGold, out count, out price);
            
                string valcanName = GetValcanName();
                int tN = 141; //gold
                if (bGold == false)
                {
                    tN = 140; //ruby
                }
                string msg = string.Format("{0}   (  {1}  {2}  )\n\n[ {3} : {4} {5} ] {6}", 
                    valcanName, GetMsgStr(150), Get3Str(count),
                    GetMsgStr(151), Get3Str(price), GetMsgStr(tN), GetMsgStr(130));
                
                // The selected valcan kind is stored in m_ExN, so the batch goes to that kind even
                // if the selection changes before Yes.
                CreateMsgBox(msg, false, "MsgBox_Buy_Valcan", GameFly.m_SelectedValcan);
            }

            return true;
        }

        return false;
    }

    private bool UIMapSelectFunc()
    {
        if (m_MapSelect != null)
        {
            // A chosen map goes through the door into Play; the home button refunds the star and
            // returns to the valcan panel.
            if (m_MapSelect.GetComponent<MapSelect>().IsSelected())
            {
                UIDoorClose(UIStep.Play);
                return true;
            }
            else if (m_MapSelect.GetComponent<MapSelect>().m_BtnToHome.GetComponent<MyExButton>().IsBtnClicked())
            {
                HeartRepair();
                
                UIDoorClose(UIStep.ValcanWeapon);
                return true;
            }
            
            return true;
        }

        return false;
    }

    private bool UISetupFunc()
    {
        if (m_UISetup != null)
        {
            if (m_UISetup.GetComponent<UISetup>().m_BtnClose.GetComponent<MyExButton>().IsBtnClicked())
            {
                ChangeUIStep(UIStep.ValcanWeapon);
                return true;
            }

            return true;
        }

        return false;
    }

    private bool UIMyInfoFunc()
    {
        if (m_UIMyInfo != null)
        {
            if (m_UIMyInfo.GetComponent<UIMyInfo>().m_BtnServerDataRepair.GetComponent<MyExButton>().IsBtnClicked())
            {
                CreateMsgBox(168, false, "MsgBox_Server_Repair");
                return true;
            }
            if (m_UIMyInfo.GetComponent<UIMyInfo>().m_BtnClose.GetComponent<MyExButton>().IsBtnClicked())
            {
                ChangeUIStep(UIStep.ValcanWeapon);
                return true;
            }
            if (m_UIMyInfo.GetComponent<UIMyInfo>().m_BtnLogout.GetComponent<MyExButton>().IsBtnClicked())
            {
                // Logout and unregister only ask here; the action runs from ProcessMsgBox after
                // Yes.
                CreateMsgBox(25, false, "MsgBox_Logout");
                return true;
            }
            if (m_UIMyInfo.GetComponent<UIMyInfo>().m_BtnUnregist.GetComponent<MyExButton>().IsBtnClicked())
            {
                CreateMsgBox(101, false, "MsgBox_Unregist");
                return true;
            }

            return true;
        }

        return false;
    }

    private void GameStart()
    {
        // Switching to Play first removes the lobby panels and background, and only then are the
        // play objects built.
        ChangeUIStep(UIStep.Play);
        GamePlayStart(); //실제 로딩과 인포 생성
    }

    public void UIDoorOpen()
    {
        if (m_UIDoor != null)
        {
            m_UIDoor.GetComponent<UIDoor>().DoorOpen(this.gameObject);
        }
    }

    public void UIDoorClose(UIStep step)
    {
        // The stored door makes IsGameLock true, so input stops until DestroyUIDoor clears it; the
        // target step is handed to the door object.
        m_UIDoor = (GameObject)Instantiate(Resources.Load("UIDoor", typeof(GameObject)));
        m_UIDoor.GetComponent<UIDoor>().DoorClose(this.gameObject, step);
    }

    public void DestroyUIDoor()
    {
        if (m_UIDoor != null)
        {
            Destroy(m_UIDoor);
            m_UIDoor = null;
        }
    }

    public void onCompleteDoorOpened()
    {
        DestroyUIDoor();
    }

    public void onCompleteDoorClosed(UIStep step)
    {
        // Leaving a run tears down the play objects first, so going from the score screen to the
        // next run ends the old one before the new one starts.
        if (m_CurUIStep == UIStep.Play)
        {
            GamePlayEnd();
        }

        if (step != UIStep.Play)
        {
            ChangeUIStep(step);
        }
        else
        {
            // Play is started through a coroutine that waits one frame before building, then turns
            // the tip bar off.
            StartCoroutine(LoadGameStartData());
        }
    }

    IEnumerator LoadGameStartData()
    {
        yield return null;
        GameStart();
        MyMsgTipBar.SetMsgOff();
    }

    private bool UIGameHelpFunc()
    {
        if (m_UIGameHelp != null)
        {
            return true;
        }
        return false;
    }

    private void UIFunc()
    {
        // Priority: an open shop takes all input, then map select and help block the rest. After
        // that the title bar gets the first look, and the else-if chain lets at most one handler
        // act per frame.
        if (UIShopFunc())
        {
            return;
        }

        if (UIMapSelectFunc())
        {
            return;
        }
        else if (UIGameHelpFunc())
        {
            return;
        }
        else if (UITitleInfoFunc())
        {

        }
        else if (UIMsgFunc())
        {

        }
        else if (UIRankFunc())
        {

        }
        else if (UIMainWeaponFunc())
        {

        }
        else if (UIValcanWeaponFunc())
        {
        }
        else if (UISetupFunc())
        {

        }
        else if (UIMyInfoFunc())
        {

        }

    }

    private bool GameScoreFunc()
    {
        if (m_GameScore != null)
        {
            // Close returns to the valcan panel; next play goes back into Play through the door.
            if (m_GameScore.GetComponent<GameScore>().IsClose())
            {
                DestroyGameScore();
                GameEndToTitle(UIStep.ValcanWeapon);
                return true;
            }
            else if (m_GameScore.GetComponent<GameScore>().IsNextPlay())
            {
                DestroyGameScore();
                GameEndToTitle(UIStep.Play);
                return true;
            }

            return true;
        }

        return false;
    }

    private void GamePlayFunc()
    {
        if (GameScoreFunc())
        {
            return;
        }
    }

    private void GameExitFunc()
    {
        // Escape asks for confirmation instead of quitting directly.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CreateMsgBox(17, false, "MsgBox_GameQuit");
        }
    }

    public static bool IsGameLock()
    {
        if (m_bGameLock == true)
        {
            return true;
        }

        // Counts as locked while any door exists, not only while m_bGameLock is set.
        if (m_UIDoor != null)
        {
            return true;
        }

        return false;
    }

    private void MyGamePause()
    {
    }

    private void CheckRooting()
    {
        if (GameMainLobby.m_bRooting == true)
        {
            Application.Quit();
        }
    }

    void Update()
    {
        MyGamePause();

        // Frame time keeps counting even while a message box or the lock stops the rest of Update.
        m_MyFrameTime += Time.deltaTime;

        // An open or queued box pauses everything below, including the root check and the callers.
        if (MsgboxFunc())
        {
            return;
        }

        CheckRooting();

        // While locked only Escape works, and it quits at once.
        if (IsGameLock())
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
            return;
        }

        // A caller that asks to stop, such as a pending quit, skips the lobby and play handlers
        // this frame.
        if (MyCallerFunc())
        {
            return;
        }

        if (MyLoopCallerFunc())
        {
            return;
        }

        // During play only the score screen is polled; the lobby handlers and the Escape prompt
        // run only outside play.
        if (m_bGamePlay)
        {
            GamePlayFunc();
        }
        else
        {
            UIFunc();
            GameExitFunc();
        }
    }
}
