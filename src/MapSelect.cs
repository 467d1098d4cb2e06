/*
 * Builds the stage-select screen and turns a click into a chosen stage. Start creates one button
 * per stage, locking those past GameFly.m_UnlockStage, opens the UI door and starts blinking
 * fades. MoveLineImg then slides a selector image and two lines onto the button for
 * GameFly.m_Stage. A click is accepted when GamePlay.GetStagePlayerNo is not above
 * GameFly.m_SelectedPlayer, and it sets m_bLock. When the horizontal line's tween finishes,
 * onCompleteMoveLineH turns that lock into m_bSelect, which IsSelected reports.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapSelect : MonoBehaviour {
    public GameObject m_BtnToHome;
    public GameObject m_LineH;
    public GameObject m_LineV;

    public GameObject m_MapSelectImg;

    List<GameObject> m_ButtonList = new List<GameObject>();

    /// <summary>
    /// m_bLock freezes input once a valid stage is clicked; m_bSelect is set only afterwards, when
    /// the line tween completes.
    /// </summary>
    bool m_bSelect = false;
    bool m_bLock = false;

	// Use this for initialization
	void Start () {
        LoadStageButtons();

        Camera.main.GetComponent<GamePlay>().UIDoorOpen();

        // Ping-pong fades go from the current alpha to zero and back forever: 0.6 s per direction
        // for the lines and 0.2 s for the selector image.
        iTween.FadeTo(m_LineH, iTween.Hash(
            "alpha", 0,
            "time", 0.6f,
            "easetype", iTween.EaseType.linear,
            "looptype", iTween.LoopType.pingPong));

        iTween.FadeTo(m_LineV, iTween.Hash(
            "alpha", 0,
            "time", 0.6f,
            "easetype", iTween.EaseType.linear,
            "looptype", iTween.LoopType.pingPong));

        iTween.FadeTo(m_MapSelectImg, iTween.Hash(
            "alpha", 0,
            "time", 0.2f,
            "easetype", iTween.EaseType.linear,
            "looptype", iTween.LoopType.pingPong));

        MoveLineImg(1.0f);
	}

    void MoveLineImg(float t = 1)
    {
        // GameFly.m_Stage must be a valid index into m_ButtonList, which holds stage i at entry i,
        // so the buttons must exist before this runs.
        int s = GameFly.m_Stage;
               
        // The selector image arrives in a tenth of t and the lines take all of t; only the
        // vertical line's x and the horizontal line's y change.
        iTween.MoveTo(m_MapSelectImg, iTween.Hash(
            "x", m_ButtonList[s].transform.position.x,
            "y", m_ButtonList[s].transform.position.y,
            "time", t * 0.1f,
            "easetype", iTween.EaseType.easeOutExpo));

        iTween.MoveTo(m_LineV, iTween.Hash(
            "x", m_ButtonList[s].transform.position.x,
            "time", t,
            "easetype",iTween.EaseType.easeOutExpo));

        // Only this tween reports completion, so a selection is confirmed when the horizontal line
        // arrives.
        iTween.MoveTo(m_LineH, iTween.Hash(
            "onCompletetarget", this.gameObject,
            "y", m_ButtonList[s].transform.position.y,
            "onComplete", "onCompleteMoveLineH",
            "time", t,
            "easetype", iTween.EaseType.easeOutExpo));
    }

    void onCompleteMoveLineH()
    {
        if (m_bLock == true)
        {
            m_bSelect = true;            
        }        
    }

    void LoadStageButtons()
    {
        float x = 0f;
        float y = 0f;
        bool b = false;
        for ( int i=0; i<GameFly.m_MaxStage; i++ )
        {
            b = false;
            // Stages up to and including m_UnlockStage are open: with m_UnlockStage 3, indices 0
            // to 3 are playable and 4 onward are locked.
            if (i > GameFly.m_UnlockStage)
            {
                b = true;
            }
            
            // Pixel positions on a 1024x640 layout with y measured from the top, ten per row for
            // indices 0 to 49; any higher index keeps the coordinates of 49.
            if ( i == 0 ) { x = 56; y = 128; }
            if ( i == 1 ) { x = 149; y = 112; }
            if ( i == 2 ) { x = 242; y = 137; }
            if ( i == 3 ) { x = 356; y = 118; }
            if ( i == 4 ) { x = 440; y = 83; }
            if ( i == 5 ) { x = 548; y = 97; }
            if ( i == 6 ) { x = 652; y = 134; }
            if ( i == 7 ) { x = 751; y = 97; }
            if ( i == 8 ) { x = 841; y = 88; }
            if ( i == 9 ) { x = 952; y = 109; }

            if ( i == 10 ) { x = 59; y = 223; }
            if ( i == 11 ) { x = 139; y = 235; }
            if ( i == 12 ) { x = 227; y = 209; }
            if ( i == 13 ) { x = 320; y = 242; }
            if ( i == 14 ) { x = 425; y = 200; }
            if ( i == 15 ) { x = 514; y = 175; }
            if ( i == 16 ) { x = 592; y = 230; }
            if ( i == 17 ) { x = 727; y = 202; }
            if ( i == 18 ) { x = 842; y = 179; }
            if ( i == 19 ) { x = 964; y = 194; }

            if ( i == 20 ) { x = 80; y = 331; }
            if ( i == 21 ) { x = 166; y = 314; }
            if ( i == 22 ) { x = 286; y = 322; }
            if ( i == 23 ) { x = 388; y = 290; }
            if ( i == 24 ) { x = 491; y = 314; }
            if ( i == 25 ) { x = 596; y = 313; }
            if ( i == 26 ) { x = 704; y = 284; }
            if ( i == 27 ) { x = 808; y = 313; }
            if ( i == 28 ) { x = 896; y = 260; }
            if ( i == 29 ) { x = 977; y = 317; }

            if ( i == 30 ) { x = 56; y = 442; }
            if ( i == 31 ) { x = 155; y = 406; }
            if ( i == 32 ) { x = 250; y = 415; }
            if ( i == 33 ) { x = 353; y = 383; }
            if ( i == 34 ) { x = 457; y = 394; }
            if ( i == 35 ) { x = 580; y = 412; }
            if ( i == 36 ) { x = 691; y = 383; }
            if ( i == 37 ) { x = 776; y = 416; }
            if ( i == 38 ) { x = 892; y = 380; }
            if ( i == 39 ) { x = 958; y = 434; }

            if ( i == 40 ) { x = 59; y = 544; }
            if ( i == 41 ) { x = 163; y = 536; }
            if ( i == 42 ) { x = 260; y = 490; }
            if ( i == 43 ) { x = 371; y = 475; }
            if ( i == 44 ) { x = 461; y = 532; }
            if ( i == 45 ) { x = 571; y = 502; }
            if ( i == 46 ) { x = 674; y = 475; }
            if ( i == 47 ) { x = 764; y = 542; }
            if ( i == 48 ) { x = 865; y = 484; }
            if ( i == 49 ) { x = 947; y = 550; }

            CreateStageButton(i, x, y, b);    
        }
    }

    void CreateStageButton(int c, float x, float y, bool bLock)
    {
        float width = 1024.0f;
        float height = 640.0f ;
        // Flips y to bottom-up and divides by the layout size, so (56, 128) becomes about (0.055,
        // 0.8).
        y = height - y;

        GameObject obj = (GameObject)Object.Instantiate(Resources.Load("ButtonMapSelect", typeof(GameObject)));
        obj.transform.parent = this.transform;

        obj.transform.position = new Vector3( x / width, y / height, 0);

        // Titles are 1-based, so index 0 shows "1"; locked buttons get no title and are disabled.
        c++;
        if (bLock == true)
        {
            obj.GetComponent<MyExButton>().SetEnable(false);
        }
        else
        {
            obj.GetComponent<MyExButton>().SetTextTitle(c.ToString());
        }

        m_ButtonList.Add(obj);
    }

    public bool IsSelected()
    {
        return m_bSelect;
    }

    void CreateStarMinus()
    {
        // Returns at once unless IAPManager's m_GameBuild is GameBuild.GameBuildKakao.
        if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild != GameBuild.GameBuildKakao)
        {
            return;
        }

        GameObject obj = (GameObject)Object.Instantiate(Resources.Load("StarMinus", typeof(GameObject)));
        obj.transform.parent = this.transform;
        // Spawned at screen centre, the object rises to 0.7 while fading out over 0.99 s.
        obj.transform.position = new Vector3(0.5f, 0.5f, 0);

        float t = 0.99f;

        iTween.MoveTo(obj, iTween.Hash(
            "y", 0.7f,
            "time", t,
            "easetype", iTween.EaseType.linear));

        iTween.FadeTo(obj, iTween.Hash(
            "alpha", 0,
            "time", t,
            "easetype", iTween.EaseType.easeInExpo));
    }

    // Update is called once per frame
	void Update () {
        // Input is ignored once a valid stage is locked in, after selection, and while a GamePlay
        // message box is open.
        if ( m_bLock == true )
        {
            return;
        }

        if ( m_bSelect == true )
		{
			return;
		}

        if (Camera.main.GetComponent<GamePlay>().IsMsgBoxOn() == true)
        {
            return;
        }

		for( int i=0; i<m_ButtonList.Count; i++)
		{
			// The break means only the first clicked button in list order is handled per frame.
			if( m_ButtonList[i].GetComponent<MyExButton>().IsBtnClicked())
			{
                float t = 1.0f;
				GameFly.m_Stage = i;
                MoveLineImg(t);

                
                int p = GamePlay.GetStagePlayerNo(GameFly.m_Stage);
                // If the stage needs a higher player number than GameFly.m_SelectedPlayer, a
                // message box is shown and m_bLock stays false, so another stage can be clicked
                // once it closes.
                if (p > GameFly.m_SelectedPlayer)
                {
                    Camera.main.GetComponent<GamePlay>().CreateMsgBox(169, true);
                }
                else
                {
                    CreateStarMinus();                    
                    m_bLock = true;
                }

                // Restarts the tweens after m_bLock has been decided; if the lock is set when the
                // horizontal line's tween completes, m_bSelect becomes true.
                MoveLineImg(t);                				
				break;
			}
		}
	}
}
