/*
 * Turns a GUITexture into a touch button, with an optional upper layer and text. Update presses it
 * when a touch begins on the texture and releases it when a touch ends, and callers poll
 * IsBtnDown, IsBtnOn, IsBtnClicked or IsBtnUp, which re-scan the current touches themselves.
 * Pressing swaps to down textures, or darkens the colours, and shifts the object and tints the
 * text; releasing restores them. A click needs a recorded press (m_bRealDown), and LateUpdate
 * clears that flag at the end of a frame with a release, so IsBtnClicked must be polled before
 * LateUpdate in that frame.
 */
using UnityEngine;

public class MyExButton : MonoBehaviour 
{
	public GUITexture m_TexButton;
    public GUITexture m_TexButtonUpper;
	public GUIText m_Text;
    public GUIText m_TextBlack;

	/// <summary>
	/// Rest local position, recorded on Awake and again at each press; m_DownPos is this plus
	/// m_PushVelocity.
	/// </summary>
	Vector3 m_OriPos = Vector3.zero;
	Vector3 m_DownPos = Vector3.zero;
	/// <summary>
	/// Offset added to the local position while pressed, used only when m_bDownAni is set.
	/// </summary>
	public Vector3 m_PushVelocity = new Vector3(0.01f, -0.01f, 0);
	bool m_bDown;
	/// <summary>
	/// Normal textures are read from the GUITextures on first need, so the textures set in the
	/// inspector become the up look.
	/// </summary>
	Texture2D m_NormalImg;
    Texture2D m_NormalImgUpper;
	public Texture2D m_DownImg;
    public Texture2D m_DownImgUpper;
    public Texture2D m_DisableImg;
    public Texture2D m_DisableImgUpper;
	/// <summary>
	/// Overwritten with the live colours at each press and restored on release; these starting
	/// values only matter before the first press.
	/// </summary>
	Color m_OriColor = new Color(0.8f, 0.8f, 0.8f, 1);
	Color m_DownColor = new Color(0.5f, 0.5f, 0.5f, 1);
	Color m_TextOriColor = new Color(0.8f, 0.8f, 0.8f, 1);
	public Color m_TextDownColor = new Color(0.5f, 0.5f, 0.5f, 1);
    public GUITexture m_ImgExtra;
	/// <summary>
	/// Sound index passed to GamePlay.PlayWav; a negative value silences the button.
	/// </summary>
	public int m_SoundN;
	/// <summary>
	/// True while the down look (position, colour, text colour) is applied, so a second SetDownImg
	/// does not capture the already-darkened colour as the original.
	/// </summary>
	bool m_bSetPos;
    public bool m_bEnable = true;
    public bool m_bDownAni = true;
	
	/// <summary>
	/// m_bClick is the held state; m_bRealDown marks a press that began on this button and lasts
	/// until IsBtnClicked reads it or LateUpdate clears it after a release.
	/// </summary>
	bool m_bClick;
	bool m_bPlayWav;
    bool m_bRealDown;
    bool m_bRealDownRelease;

    /// <summary>
    /// When true, a touch ending anywhere releases the button, so sliding off before lifting still
    /// restores the up look.
    /// </summary>
    public bool m_bTouchUpByAnyTouch = true;

	public Vector3 GetBtnPos()
	{
		return m_OriPos;
	}

	// Use this for initialization
	void Start () 
	{
		
	}

	/// <summary>
	/// Awake runs before Start, so the position and normal textures are known before any SetEnable
	/// call; bMust forces the disabled look even though m_bEnable already reads false.
	/// </summary>
	void Awake()
	{
		RecordPosition();
		GetNormalImage();
        if (!m_bEnable)
        {
            SetEnable(false, true);
        }
	}

    public void SetTextTitle(string str)
    {
        if (m_Text != null)
        {
            m_Text.text = str;
        }
        if (m_TextBlack != null)
        {
            m_TextBlack.text = str;
        }
    }

	/// <summary>
	/// Only the first call captures textures; later changes go through ResetNormalImage or
	/// SetUpperImage.
	/// </summary>
	void GetNormalImage()
	{
		if (m_NormalImg == null)
		{
			m_NormalImg = (Texture2D)m_TexButton.texture;
            if (m_TexButtonUpper != null)
            {
                m_NormalImgUpper = (Texture2D)m_TexButtonUpper.texture;
            }
		}
	}

    public void SetUpperImage(Texture2D img)
    {
        if (m_TexButtonUpper != null)
        {
            m_NormalImgUpper = img;
            m_TexButtonUpper.texture = m_NormalImgUpper;
        }
    }

	public void PlayWav()
	{
		if (m_SoundN >= 0 && GamePlay.m_bSetupSoundEff)
		{
			Camera.main.GetComponent<GamePlay>().PlayWav(m_SoundN, false);
		}
	}

    /// <summary>
    /// Tests the mouse position rather than touches.
    /// </summary>
    public bool IsHitTest()
    {
        if (!gameObject.activeSelf)
        {
            return false;
        }
        if (!m_bEnable)
        {
            return false;
        }
        if (m_TexButton.HitTest(Input.mousePosition))
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// Determines if is button down.
	/// </summary>
	/// <returns><c>true</c> if is button down; otherwise, <c>false</c>.</returns>
	public bool IsBtnDown()
	{
        if (!gameObject.activeSelf)
        {
            return false;
        }
        if (!m_bEnable)
        {
            return false;
        }
        // Returns true for the first touch that began this frame on the texture, and plays the
        // sound for it.
        Vector3 pos = Vector3.zero;
        int touchCount = GetMyTouchCount();
        for (int c = 0; c < touchCount; c++)
        {
            if (IsTouchStart(c, ref pos))
            {
                if (m_TexButton.HitTest(pos))
                {
                    PlayWav();
                    return true;
                }
            }
        }

        return false;
	}

    public bool IsBtnOn()
    {
        if (!gameObject.activeSelf)
        {
            return false;
        }
        if (!m_bEnable)
        {
            return false;
        }
        // True while any touch that is moving or resting lies on the texture; this does not need
        // the press to have started on the button.
        Vector3 pos = Vector3.zero;
        int touchCount = GetMyTouchCount();
        for (int c = 0; c < touchCount; c++)
        {
            if (IsTouchOn(c, ref pos))
            {
                if (m_TexButton.HitTest(pos))
                {
                    return true;
                }
            }
        }

        return false;
    }

	/// <summary>
	/// Determines if is button clicked.
	/// </summary>
	/// <returns><c>true</c> if is button clicked; otherwise, <c>false</c>.</returns>
	public bool IsBtnClicked()
	{
        if (!gameObject.activeSelf)
        {
            return false;
        }
        if (!m_bEnable)
        {
            return false;
        }
        Vector3 pos = Vector3.zero;
        int touchCount = GetMyTouchCount();
        for (int c = 0; c < touchCount; c++)
        {
            // Any ending touch releases the button before the hit test, so the down look clears
            // even when the touch lifts elsewhere.
            if (IsTouchUp(c, ref pos))
            {
                MyOnMouseUp();
                if (m_TexButton.HitTest(pos))
                {
                    // Reads and clears m_bRealDown, so one press yields at most one click; a
                    // second call in the same frame returns false.
                    bool bRealDown = m_bRealDown;
                    m_bRealDown = false;
                    if (bRealDown)
                    {
                        PlayWav();
                    }
                    return bRealDown;
                }
            }
        }

        return false;
    }

    public bool IsBtnUp()
    {
        if (!gameObject.activeSelf)
        {
            return false;
        }
        if (!m_bEnable)
        {
            return false;
        }
        // Unlike IsBtnClicked, this needs no earlier press and changes no state: any touch ending
        // on the texture counts, cancelled ones included.
        Vector3 pos = Vector3.zero;
        int touchCount = GetMyTouchCount();
        for (int c = 0; c < touchCount; c++)
        {
            if (IsTouchUp(c, ref pos))
            {
                if (m_TexButton.HitTest(pos))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Clears at the end of the frame a release happened in, not at the release itself, so
    /// IsBtnClicked called during that frame still sees the press.
    /// </summary>
    void LateUpdate()
    {
        if (m_bRealDownRelease)
        {
            m_bRealDownRelease = false;
            m_bRealDown = false;
        }
    }
    /// <summary>
    /// Skips an unchanged state unless bMust is set. Releasing first undoes any press before the
    /// new look is applied. Disabling without a disable texture falls back to SetDownImg, which
    /// also shifts and darkens the button.
    /// </summary>
    public void SetEnable(bool bEnable, bool bMust = false)
    {
        if (!bMust && m_bEnable == bEnable)
        {
            return;
        }

        GetNormalImage();

        MyOnMouseUp();

        m_bEnable = bEnable;
        if (bEnable)
        {
			SetUpImg();
        }
        else
        {
            if (m_DisableImg != null)
            {
                m_TexButton.texture = m_DisableImg;

                if (m_TexButtonUpper != null)
                {
                    m_TexButtonUpper.texture = m_DisableImgUpper;
                }
            }
            else
            {
                SetDownImg();
            }
        }
    }

    public bool IsEnabled()
    {
        return m_bEnable;
    }

    public static int GetMyTouchCount()
    {
        return Input.touchCount;
    }

    public static int GetFingerId(int c)
    {
        return Input.GetTouch(c).fingerId;
    }

    public static bool IsTouchStart(int c, ref Vector3 pos)
    {
        if (Input.GetTouch(c).phase == TouchPhase.Began)
        {
            pos = Input.GetTouch(c).position;
            return true;
        }
        return false;
    }

    /// <summary>
    /// With bAllowCancel, a touch cancelled by the system counts as lifted, so the button is not
    /// left held.
    /// </summary>
    public static bool IsTouchUp(int c, ref Vector3 pos, bool bAllowCancel = true)
    {
        if (bAllowCancel)
        {
            if (Input.GetTouch(c).phase == TouchPhase.Canceled
                || Input.GetTouch(c).phase == TouchPhase.Ended)
            {
                pos = Input.GetTouch(c).position;
                return true;
            }
        }
        else
        {
            if (Input.GetTouch(c).phase == TouchPhase.Ended)
            {
                pos = Input.GetTouch(c).position;
                return true;
            }
        }

        return false;
    }

    public static bool IsTouchOn(int c, ref Vector3 pos)
    {
        if (Input.GetTouch(c).phase == TouchPhase.Moved
            || Input.GetTouch(c).phase == TouchPhase.Stationary)
        {
            pos = Input.GetTouch(c).position;
            return true;
        }
        return false;
    }

	// Update is called once per frame
	void Update () 
	{
		// Reads touches only; mouse clicks never press the button here.
		Vector3 pos = Vector3.zero;
        int touchCount = Input.touchCount;
        for (int c = 0; c < touchCount; c++)
        {
            if (IsTouchStart(c, ref pos))
            {
                if (m_TexButton.HitTest(pos))
				{
					MyOnMouseDown();
				}
            }
            if (IsTouchUp(c, ref pos))
            {
                if (m_bTouchUpByAnyTouch || m_TexButton.HitTest(pos))
				{
					MyOnMouseUp();
				}
            }
        }
	}

    /// <summary>
    /// Normal textures are always restored; position, colours and text colour are restored only if
    /// SetDownImg applied them.
    /// </summary>
    void SetUpImg()
    {
        m_TexButton.texture = m_NormalImg;
        if (m_TexButtonUpper != null)
        {
            m_TexButtonUpper.texture = m_NormalImgUpper;
        }

        if (m_bSetPos)
        {
            m_bSetPos = false;

			if (m_bDownAni)
			{
	            transform.localPosition = m_OriPos;
			}
			if (m_DownImg == null)
			{
				m_TexButton.color = m_OriColor;
                if (m_TexButtonUpper != null)
                {
                    m_TexButtonUpper.color = m_OriColor;
                }
			}
			if (m_Text != null)
			{
				m_Text.color = m_TextOriColor;
			}
        }
    }

    /// <summary>
    /// The upper texture is replaced only when both the upper GUITexture and tex2DUpper exist;
    /// otherwise the earlier upper normal stays.
    /// </summary>
    public void ResetNormalImage(Texture2D tex2D, Texture2D tex2DUpper = null)
    {
        m_NormalImg = tex2D;
        m_TexButton.texture = m_NormalImg;
        if (m_TexButtonUpper != null && tex2DUpper != null)
        {
            m_NormalImgUpper = tex2DUpper;
            m_TexButtonUpper.texture = m_NormalImgUpper;
        }
    }

    void RecordPosition()
    {
        // Uses the local position, so the push offset is relative to the parent.
        m_OriPos.Set(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        m_DownPos = m_OriPos + m_PushVelocity;
    }

    /// <summary>
    /// The first call of each press captures the current colours and position, then darkens RGB to
    /// 70% and keeps alpha. For example, (0.8, 0.6, 0.4, 1) becomes (0.56, 0.42, 0.28, 1).
    /// Re-recording the position here lets a button moved between presses return to its new place.
    /// </summary>
    void SetDownImg()
    {
        if (!m_bSetPos)
        {
            m_bSetPos = true;
            m_OriColor.r = m_TexButton.color.r;
            m_OriColor.g = m_TexButton.color.g;
            m_OriColor.b = m_TexButton.color.b;
            m_OriColor.a = m_TexButton.color.a;

			if (m_Text != null)
			{
				m_TextOriColor.r = m_Text.color.r;
				m_TextOriColor.g = m_Text.color.g;
				m_TextOriColor.b = m_Text.color.b;
				m_TextOriColor.a = m_Text.color.a;
			}


            float factor = 0.7f;
            m_DownColor.r = m_TexButton.color.r * factor;
            m_DownColor.g = m_TexButton.color.g * factor;
            m_DownColor.b = m_TexButton.color.b * factor;
            m_DownColor.a = m_TexButton.color.a;
            RecordPosition();

			if (m_bDownAni)
			{
            	transform.localPosition = m_DownPos;
			}
            if (m_DownImg == null)
            {
                m_TexButton.color = m_DownColor;
                if (m_TexButtonUpper != null)
                {
                    m_TexButtonUpper.color = m_DownColor;
                }
            }
			if (m_Text != null)
			{
				m_Text.color = m_TextDownColor;
			}
        }

        // A down texture replaces the colour darkening, but the text still takes m_TextDownColor;
        // it is applied on every call, not only the first.
        if (m_DownImg != null)
        {
            m_TexButton.texture = m_DownImg;
            if (m_TexButtonUpper != null)
            {
                m_TexButtonUpper.texture = m_DownImgUpper;
            }
        }
    }

	/// <summary>
	/// Ignored when disabled or already held, so a second finger does not re-capture the darkened
	/// colours; the sound is played by IsBtnDown, not here.
	/// </summary>
	void MyOnMouseDown()
	{
		if (!IsEnabled())
		{
			return;
		}

		if (m_bClick)
		{
			return;
		}
		m_bClick = true;
        m_bRealDown = true;
		if (!m_bPlayWav)
		{
			m_bPlayWav = true;
		}
        SetDownImg();
	}

	/// <summary>
	/// Does nothing unless held, so repeated releases from several touches or from IsBtnClicked are
	/// harmless.
	/// </summary>
	void MyOnMouseUp()
	{
		if (!m_bClick)
		{
			return;
		}
		m_bClick = false;
        m_bRealDownRelease = true;
		m_bPlayWav = false;
        SetUpImg();
	}
}
