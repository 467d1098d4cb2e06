/*
 * Drives a shop window with three tabs (ruby, gold, star), each holding five purchase buttons.
 * Start hides the star tab outside the Kakao build, swaps the ruby button art for some builds and
 * languages, shows the current tab's group, and plays a two-stage iTween open animation. Each
 * frame Update first checks for open message boxes or a purchase lock, then tab clicks, then item
 * clicks, and answers an item click by opening a confirmation or refusal message box. Other code
 * calls ShopChanged so that OnDestroy saves game info once when the window closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class UIShop : MonoBehaviour
{
    public GameObject m_Etc;
    public GameObject m_Window1;
    public GUITexture m_BtnClose;
    public GameObject m_ImgItemStar;
    public Texture2D m_ImgUsRuby1;
    public Texture2D m_ImgUsRuby2;
    public Texture2D m_ImgUsRuby3;
    public Texture2D m_ImgUsRuby4;
    public Texture2D m_ImgUsRuby5;

    public GameObject m_BtnTabRuby;
    public GameObject m_BtnTabGold;
    public GameObject m_BtnTabStar;
    public GameObject m_GroupRuby;
    public GameObject m_GroupGold;
    public GameObject m_GroupStar;
    public GameObject m_BtnRuby1;
    public GameObject m_BtnRuby2;
    public GameObject m_BtnRuby3;
    public GameObject m_BtnRuby4;
    public GameObject m_BtnRuby5;
    public GameObject m_BtnGold1;
    public GameObject m_BtnGold2;
    public GameObject m_BtnGold3;
    public GameObject m_BtnGold4;
    public GameObject m_BtnGold5;
    public GameObject m_BtnStar1;
    public GameObject m_BtnStar2;
    public GameObject m_BtnStar3;
    public GameObject m_BtnStar4;
    public GameObject m_BtnStar5;

    /// <summary>
    /// Start uses whatever value this holds, which is ShopTab's default unless SetShopTab ran
    /// first; ShopTabChanged and Update both branch on it.
    /// </summary>
    private ShopTab m_ShopTab;

    /// <summary>
    /// Holds the five item buttons of the current tab; ShopTabChanged clears and refills it before
    /// handing it to ButtonAppearAni.
    /// </summary>
    List<GameObject> m_ButtonTabList = new List<GameObject>();
    List<GameObject> m_ButtonList = new List<GameObject>();

    /// <summary>
    /// Set by ShopChanged and read only in OnDestroy, so however many changes occur, the save runs
    /// once when the window is destroyed.
    /// </summary>
    bool m_bShopChanged = false;


    // Use this for initialization
    void Start ()
    {
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild != GameBuild.GameBuildKakao)
        {
            m_BtnTabStar.SetActive( false );
        }
        ChangeUsImage();

        ShopTabChanged();
        ShowWindowProc();
    }

    /// <summary>
    /// Opening animation, first stage: x and y start at -0.5 and x is tweened to 0 in 0.1 s; its
    /// completion callback starts the second stage. m_Etc stays hidden until the last stage.
    /// </summary>
    void ShowWindowProc()
    {
        float fScale = -0.5f;
        m_Window1.transform.localScale = new Vector3(fScale, fScale, m_Window1.transform.localScale.z);
        m_Etc.SetActive( false );

        float fTime = 0.1f;
        iTween.ScaleTo(m_Window1, iTween.Hash("islocal", true, "onCompletetarget", this.gameObject, "onComplete", "onCompleteWindowShow1", "x", 0, "time", fTime, "easetype", iTween.EaseType.easeOutExpo));
    }
    
    /// <summary>
    /// Second stage: tweens y to 0 over 0.2 s with an elastic ease, then calls
    /// onCompleteWindowShow2. The method names must match the "onComplete" strings, because iTween
    /// finds them by name.
    /// </summary>
    void onCompleteWindowShow1()
    {
        float fTime = 0.2f;
        iTween.ScaleTo(m_Window1, iTween.Hash("islocal", true, "onCompletetarget", this.gameObject, "onComplete", "onCompleteWindowShow2", "y", 0, "time", fTime, "easetype", iTween.EaseType.easeOutElastic));
    }

    void onCompleteWindowShow2()
    {
        // Writes the exact end scale, so any residue left by the elastic ease is removed before
        // m_Etc is shown.
        m_Window1.transform.localScale = new Vector3(0, 0, m_Window1.transform.localScale.z);
        m_Etc.SetActive( true );
    }

    void OnDestroy()
    {
        if (m_bShopChanged == true)
        {
            GamePlay.SaveGameInfo();
        }
    }

    public void ShopChanged()
    {
        m_bShopChanged = true;
    }

    /// <summary>
    /// The US ruby images are used only when the build is not Kakao and the language is not Korean;
    /// otherwise the buttons keep their existing art.
    /// </summary>
    void ChangeUsImage()
    {
        bool bChange = false;
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild != GameBuild.GameBuildKakao &&
            GamePlay.m_CurLanguage != GameLanguage.Korean)
        {
            bChange = true;
        }

        if (bChange == true)
        {
            m_BtnRuby1.GetComponent<MyExButton>().SetUpperImage( m_ImgUsRuby1 );
            m_BtnRuby2.GetComponent<MyExButton>().SetUpperImage( m_ImgUsRuby2 );
            m_BtnRuby3.GetComponent<MyExButton>().SetUpperImage( m_ImgUsRuby3 );
            m_BtnRuby4.GetComponent<MyExButton>().SetUpperImage( m_ImgUsRuby4 );
            m_BtnRuby5.GetComponent<MyExButton>().SetUpperImage( m_ImgUsRuby5 );
        }
    }

    /// <summary>
    /// Public entry used by Update's tab buttons; it stores the tab, then rebuilds the visible
    /// group.
    /// </summary>
    public void SetShopTab(ShopTab t)
    {
        m_ShopTab = t;
        ShopTabChanged();
    }
    
    /// <summary>
    /// Shows only the selected group and disables that tab's button, so the active tab can't be
    /// clicked again. It then fills m_ButtonList with that tab's five buttons and plays their
    /// appear animation. An enum value other than these three leaves the list empty and changes
    /// nothing.
    /// </summary>
    void ShopTabChanged()
    {
        m_ButtonList.Clear();

        if (m_ShopTab == ShopTab.Ruby)
        {
            m_GroupRuby.SetActive( true );
            m_GroupGold.SetActive( false );
            m_GroupStar.SetActive( false );
            m_BtnTabRuby.GetComponent<MyExButton>().SetEnable( false );
            m_BtnTabGold.GetComponent<MyExButton>().SetEnable( true );
            m_BtnTabStar.GetComponent<MyExButton>().SetEnable( true );

            m_ButtonList.Add( m_BtnRuby1 );
            m_ButtonList.Add( m_BtnRuby2 );
            m_ButtonList.Add( m_BtnRuby3 );
            m_ButtonList.Add( m_BtnRuby4 );
            m_ButtonList.Add( m_BtnRuby5 );

            Camera.main.GetComponent<GamePlay>().ButtonAppearAni(m_ButtonList, this.gameObject, null);
        }

        if (m_ShopTab == ShopTab.Gold)
        {
            m_GroupRuby.SetActive( false );
            m_GroupGold.SetActive( true );
            m_GroupStar.SetActive( false );
            m_BtnTabRuby.GetComponent<MyExButton>().SetEnable( true );
            m_BtnTabGold.GetComponent<MyExButton>().SetEnable( false );
            m_BtnTabStar.GetComponent<MyExButton>().SetEnable( true );

            m_ButtonList.Add( m_BtnGold1 );
            m_ButtonList.Add( m_BtnGold2 );
            m_ButtonList.Add( m_BtnGold3 );
            m_ButtonList.Add( m_BtnGold4 );
            m_ButtonList.Add( m_BtnGold5 );

            Camera.main.GetComponent<GamePlay>().ButtonAppearAni(m_ButtonList, this.gameObject, null);
        }

        if (m_ShopTab == ShopTab.Star)
        {
            m_GroupRuby.SetActive( false );
            m_GroupGold.SetActive( false );
            m_GroupStar.SetActive( true );
            m_BtnTabRuby.GetComponent<MyExButton>().SetEnable( true );
            m_BtnTabGold.GetComponent<MyExButton>().SetEnable( true );
            m_BtnTabStar.GetComponent<MyExButton>().SetEnable( false );

            m_ButtonList.Add( m_BtnStar1 );
            m_ButtonList.Add( m_BtnStar2 );
            m_ButtonList.Add( m_BtnStar3 );
            m_ButtonList.Add( m_BtnStar4 );
            m_ButtonList.Add( m_BtnStar5 );

            Camera.main.GetComponent<GamePlay>().ButtonAppearAni(m_ButtonList, this.gameObject, null);
        }
    }

    /// <summary>
    /// Maps a gold item index to its gold amount and ruby price, e.g. n = 2 gives count 15750 and
    /// rubyCount 10. Both outputs are reset first, so any n outside 0 to 4 returns 0 and 0.
    /// </summary>
    static public void GetCountGold(int n, ref int count, ref int rubyCount)
    {
        count = 0;
        rubyCount = 0;

        if (n == 0)
        {
            count = 4500;
            rubyCount = 3;
        }

        if (n == 1)
        {
            count = 7500;
            rubyCount = 5;
        }

        if (n == 2)
        {
            count = 15750;
            rubyCount = 10;
        }

        if (n == 3)
        {
            count = 49500;
            rubyCount = 30;
        }

        if (n == 4)
        {
            count = 90000;
            rubyCount = 50;
        }
    }

    /// <summary>
    /// Same as GetCountGold but for stars; for example n = 3 gives 99 stars for 30 rubies, and any
    /// other n outside 0 to 4 gives zeros.
    /// </summary>
    static public void GetCountStar(int n, ref int count, ref int rubyCount)
    {
        count = 0;
        rubyCount = 0;

        if (n == 0)
        {
            count = 9;
            rubyCount = 3;
        }

        if (n == 1)
        {
            count = 15;
            rubyCount = 5;
        }

        if (n == 2)
        {
            count = 32;
            rubyCount = 10;
        }

        if (n == 3)
        {
            count = 99;
            rubyCount = 30;
        }

        if (n == 4)
        {
            count = 180;
            rubyCount = 50;
        }
    }

    /// <summary>
    /// Reports true while a purchase is in progress or a tip bar message is showing; Update then
    /// ignores all input.
    /// </summary>
    static public bool IsShopLock()
    {
        // 물건 구매 중인지 검사한다.
        if (IAPManager.IsPurchaseing() == true)
        {
            return true;
        }

        if (MyMsgTipBar.IsMsgOn() == true)
        {
            return true;
        }
        return false;
    }


    // Update is called once per frame
    void Update ()
    {
        // While a message box is open, no click is handled, so a second box can't stack on a
        // pending one.
        if (Camera.main.GetComponent<GamePlay>().IsMsgBoxOn() == true)
        {
            return;
        }

        if (IsShopLock() == true)
        {
            return;
        }
        
        // Tab clicks are handled before item clicks and return at once, so a tab switch and a
        // purchase never happen in the same frame.
        if (m_BtnTabRuby.GetComponent<MyExButton>().IsBtnDown())
        {
            SetShopTab( ShopTab.Ruby );
            return;
        }
        
        if (m_BtnTabGold.GetComponent<MyExButton>().IsBtnDown())
        {
            SetShopTab( ShopTab.Gold );
            return;
        }
        
        if (m_BtnTabStar.GetComponent<MyExButton>().IsBtnDown())
        {
            SetShopTab( ShopTab.Star );
            return;
        }

        if (IAPManager.IsPurchaseing() == true)
        {
            return;
        }
        
        // n is the pressed item's index, 0 to 4, or -1 when none was pressed. If several buttons
        // report down, the last one checked wins.
        int n = -1;
        int count = 0;
        int rubyCount = 0;
        
        if (m_ShopTab == ShopTab.Ruby)
        {
            n = -1;
            if (m_BtnRuby1.GetComponent<MyExButton>().IsBtnDown())
                n = 0;
            if (m_BtnRuby2.GetComponent<MyExButton>().IsBtnDown())
                n = 1;
            if (m_BtnRuby3.GetComponent<MyExButton>().IsBtnDown())
                n = 2;
            if (m_BtnRuby4.GetComponent<MyExButton>().IsBtnDown())
                n = 3;
            if (m_BtnRuby5.GetComponent<MyExButton>().IsBtnDown())
                n = 4;

            if (n >= 0)
            {
                // Ruby items are bought through IAPManager, so only the amount for the box is
                // looked up here and no ruby balance is checked.
                count = GameMainLobby.m_IAPManager.GetComponent<IAPManager>().GetPurchaseItemCount(n);
                
                // Replace swaps every '0' character in the message text for the formatted count,
                // which has a trailing space; for 4500 under an en-US culture this inserts "4,500
                // ".
                string msg = Camera.main.GetComponent<GamePlay>().GetMsgStr(79).Replace("0", String.Format("{0:N0} ", count));
                // The tag string and n go with the box, so the chosen item travels with it.
                GamePlay.CreateMsgBox(msg, false, "MsgBox_Buy_Ruby", n, string.Empty, -1,-1, null);
            }
        }
        
        if (m_ShopTab == ShopTab.Gold)
        {
            n = -1;
            if (m_BtnGold1.GetComponent<MyExButton>().IsBtnDown())
                n = 0;
            if (m_BtnGold2.GetComponent<MyExButton>().IsBtnDown())
                n = 1;
            if (m_BtnGold3.GetComponent<MyExButton>().IsBtnDown())
                n = 2;
            if (m_BtnGold4.GetComponent<MyExButton>().IsBtnDown())
                n = 3;
            if (m_BtnGold5.GetComponent<MyExButton>().IsBtnDown())
                n = 4;

            if (n >= 0)
            {
                GetCountGold(n, ref count, ref rubyCount);
                // Gold is paid for in rubies, so the box is opened only when the current ruby
                // balance covers the price; otherwise a message box built from message 82 is shown
                // instead. The same check applies to stars below.
                if (GamePlay.m_RubyCount >= rubyCount)
                {
                    string msg = Camera.main.GetComponent<GamePlay>().GetMsgStr(80).Replace("0", String.Format("{0:N0} ", count));
                    GamePlay.CreateMsgBox(msg, false, "MsgBox_Buy_Gold", n, string.Empty,-1,-1, null);
                }
                else
                {
                    GamePlay.CreateMsgBox(Camera.main.GetComponent<GamePlay>().GetMsgStr(82), true, string.Empty, 0, string.Empty,-1,-1, null);
                }
            }
        }

        if (m_ShopTab == ShopTab.Star)
        {
            n = -1;
            if (m_BtnStar1.GetComponent<MyExButton>().IsBtnDown())
                n = 0;
            if (m_BtnStar2.GetComponent<MyExButton>().IsBtnDown())
                n = 1;
            if (m_BtnStar3.GetComponent<MyExButton>().IsBtnDown())
                n = 2;
            if (m_BtnStar4.GetComponent<MyExButton>().IsBtnDown())
                n = 3;
            if (m_BtnStar5.GetComponent<MyExButton>().IsBtnDown())
                n = 4;
            
            if (n >= 0)
            {
                GetCountStar(n, ref count, ref rubyCount);
                if (GamePlay.m_RubyCount >= rubyCount)
                {
                    string msg = Camera.main.GetComponent<GamePlay>().GetMsgStr(81).Replace("0", String.Format("{0:N0} ", count));
                    GamePlay.CreateMsgBox(msg, false, "MsgBox_Buy_Star", n, string.Empty,-1,-1, null);
                }
                else
                {
                    GamePlay.CreateMsgBox(Camera.main.GetComponent<GamePlay>().GetMsgStr(82), true, string.Empty, 0, string.Empty,-1,-1, null);
                }
            }
        }
    }
}
