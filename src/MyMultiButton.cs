/*
 * Turns a GUITexture into a held-state button. Update presses it when a touch begins on the
 * texture, which plays the click sound, and releases it when a touch ends on it. Callers read IsOn
 * for the held state and IsOnFirst for the frame in which a press began. Hit tests use the
 * MainCamera-tagged camera found in Start. Pressing swaps to a down texture, or else darkens the
 * colour and shifts the world position, and releasing undoes it.
 */
using UnityEngine;

public class MyMultiButton : MonoBehaviour 
{
	Vector3 m_OriPos = Vector3.zero;
	Vector3 m_DownPos = Vector3.zero;
	public Vector3 m_PushVelocity = new Vector3(0.01f, -0.01f, 0);
    public bool m_bEnable = true;
	bool m_bDown;
	Texture2D m_NormalImg;
	public Texture2D m_DownImg;
    public Texture2D m_DisableImg;
	Color m_OriColor = new Color(0.8f, 0.8f, 0.8f, 1);
	Color m_DownColor = new Color(0.5f, 0.5f, 0.5f, 1);
	public AudioClip m_WavClick;
	bool m_bSetPos;
    public bool m_bDownAni = true;

	bool m_bClick;
	bool m_bPlayWav;
    Camera m_Camera;
    bool m_bFirstOn;
	
	public Vector3 GetBtnPos()
	{
		return m_OriPos;
	}

    // Use this for initialization
    void Start () 
    {
        m_Camera = GameObject.FindWithTag("MainCamera").camera;

        if (!m_bEnable)
        {
            SetEnable(false, true);
        }
    }

	void Awake()
	{
		RecordPosition();
		// Captures the inspector texture as the normal look before Start's SetEnable can replace
		// it.
		m_NormalImg = (Texture2D)guiTexture.texture;
	}

	public void PlayWav()
	{
		if (m_WavClick != null && GamePlay.m_bSetupSoundEff)
		{
			m_Camera.GetComponent<GamePlay>().PlayWav(m_WavClick, false);
		}
	}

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
        // m_Camera is only assigned in Start.
        if (guiTexture.HitTest(Input.mousePosition, m_Camera))
        {
            return true;
        }

        return false;
    }

	public bool IsOn()
	{
        if (!gameObject.activeSelf)
        {
            return false;
        }
        if (!m_bEnable)
        {
            return false;
        }
        
        return m_bClick;
	}

	public bool IsOnFirst()
	{
        if (!gameObject.activeSelf)
        {
            return false;
        }
        if (!m_bEnable)
        {
            return false;
        }
		// m_bFirstOn is cleared at the top of each Update, so this is true only when polled after
		// an Update that saw a press begin, within that same frame.
		if (m_bClick && m_bFirstOn)
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// Releasing first undoes any press; disabling without a disable texture leaves the current
    /// texture in place.
    /// </summary>
    public void SetEnable(bool bEnable, bool bMust = false)
    {
        if (!bMust && m_bEnable == bEnable)
        {
            return;
        }

        MyOnMouseUp();

        m_bEnable = bEnable;
        if (bEnable)
        {
            guiTexture.texture = m_NormalImg;
        }
        else
        {
            if (m_DisableImg != null)
            {
                guiTexture.texture = m_DisableImg;
            }
        }
    }

    public bool IsEnabled()
    {
        return m_bEnable;
    }

	// Update is called once per frame
	void Update () 
	{
		// Only an Ended touch on the texture releases the button. A finger that slides off before
		// lifting, or a cancelled touch, leaves it held.
		m_bFirstOn = false;
		for (int c = 0; c < Input.touchCount; c++)
		{
			if (Input.GetTouch(c).phase == TouchPhase.Ended)
			{
				if (guiTexture.HitTest(Input.GetTouch(c).position, m_Camera))
				{
					MyOnMouseUp();
				}
			}
			else if (Input.GetTouch(c).phase == TouchPhase.Began)
			{
				if (guiTexture.HitTest(Input.GetTouch(c).position, m_Camera))
				{
					m_bFirstOn = true;
					MyOnMouseDown();
				}
			}
		}
	}

	void SetUpImg()
	{
        // Only the texture swap is undone here; the colour and position path is restored in
        // MyOnMouseUp.
        if (m_DownImg != null)
        {
            guiTexture.texture = m_NormalImg;
        }
	}

    public void ResetNormalImage(Texture2D tex2D)
    {
        m_NormalImg = tex2D;
        guiTexture.texture = m_NormalImg;
    }

	void RecordPosition()
	{
		// Uses the world position, so the push offset is in world units.
		m_OriPos.Set(transform.position.x, transform.position.y, transform.position.z);
		m_DownPos = m_OriPos + m_PushVelocity;
	}

	void SetDownImg()
	{
        // Without a down texture, the first call of a press captures the colour and position, then
        // darkens RGB to 70% (0.8 becomes 0.56) and keeps alpha. With a down texture, neither the
        // colour nor the position changes.
        if (m_DownImg == null)
        {
            if (!m_bSetPos)
            {
                m_bSetPos = true;
                m_OriColor.r = guiTexture.color.r;
                m_OriColor.g = guiTexture.color.g;
                m_OriColor.b = guiTexture.color.b;
                m_OriColor.a = guiTexture.color.a;

                float factor = 0.7f;
                m_DownColor.r = guiTexture.color.r * factor;
                m_DownColor.g = guiTexture.color.g * factor;
                m_DownColor.b = guiTexture.color.b * factor;
                m_DownColor.a = guiTexture.color.a;
                RecordPosition();

                if (m_bDownAni)
                {
                    transform.position = m_DownPos;
                }
                guiTexture.color = m_DownColor;
            }
        }
        else
        {
            guiTexture.texture = m_DownImg;
        }
	}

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
		m_bFirstOn = true;
		// m_bPlayWav stays set until release, so the sound plays once per press.
		if (!m_bPlayWav)
		{
			m_bPlayWav = true;
			PlayWav();
		}
		SetDownImg();
	}

	void MyOnMouseUp()
	{
		if (!m_bClick)
		{
			return;
		}
		m_bClick = false;
		m_bPlayWav = false;
		// Position and colour are restored only if SetDownImg captured them during this press.
		if (m_bSetPos)
		{
			m_bSetPos = false;
            if (m_bDownAni)
            {
                transform.position = m_OriPos;
            }
			guiTexture.color = m_OriColor;
		}
		SetUpImg();
	}
}
