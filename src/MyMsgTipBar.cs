/*
 * Shows one global tip message over a bar texture. Static methods set and clear it, so any code
 * can post it. Update ages the message and removes it once its timeout passes. OnGUI draws it in
 * GamePlay's virtual layout space, either steady, blinking or fading, and restores the GUI state
 * it changed. Posting again resets the age, so effects and timeout restart.
 */
using UnityEngine;

public class MyMsgTipBar : MonoBehaviour
{
    static string m_Msg = string.Empty;
    public Texture2D m_TipBar;
    public Texture2D m_BlackBg;
    static float m_Y = 0.5f;
    Color m_Color = Color.white;
    public Font m_FontName;
    Color m_GUIColor = new Color(1, 1, 1, 0.5f);
    static float m_DestroyTime;
    static bool m_bFade;
    static bool m_bBlink;
    static float m_MsgTime;
    static bool m_bWithBlackBg;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// A destroyTime of zero or less keeps the message until SetMsgOff. y is the bar's top as a
    /// fraction of the virtual height. Fading takes precedence over blinking when both are set.
    /// </summary>
    static public void SetMsg(string msg, float destroyTime = 0, float y = 0.5f, bool bBlink = false, bool bFade = false, bool bWithBlackBg = false)
    {
        m_Msg = msg;
        m_Y = y;
        m_DestroyTime = destroyTime;
        m_bFade = bFade;
        m_bBlink = bBlink;
        m_bWithBlackBg = bWithBlackBg;
        m_MsgTime = 0;
    }

    static public void SetMsgOff()
    {
        m_Msg = string.Empty;
    }

    static public bool IsMsgOn()
    {
        if (string.IsNullOrEmpty(m_Msg))
        {
            return false;
        }

        return true;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsMsgOn())
        {
            m_MsgTime += Time.deltaTime;

            if (m_DestroyTime > 0)
            {
                if (m_MsgTime >= m_DestroyTime)
                {
                    SetMsgOff();
                }
            }
        }
    }


    void DrawMyGUI()
    {
        float w = GamePlay.m_MyGUIScaleXL;
        float h = GamePlay.m_MyGUIScaleYL;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.skin.font = m_FontName;
        GUI.skin.label.normal.textColor = m_Color;

		float x = 0;
		float y = m_Y * h;
		float bw = w;
		float bh = 48;
        if (m_TipBar != null)
        {
            GUI.color = m_GUIColor;
            if (m_bWithBlackBg && m_BlackBg != null)
            {
                GUI.DrawTexture(new Rect(0, 0, w, h), m_BlackBg);
            }
			GUI.DrawTexture(new Rect(x, y, bw, bh), m_TipBar);
        }

        GUI.color = m_Color;

        // Counts hundredths of a second since the message was posted.
        int frameIndex = (int)(m_MsgTime * 100);

        if (m_bFade)
        {
            // Gives a triangle wave: alpha rises from 0 to 1 over 0.4 s and falls back over the
            // next 0.4 s. For example, frameIndex 100 gives fm 20 and alpha 0.5. frameIndex 130
            // gives fm 50, which folds to 30 and alpha 0.75.
            int c = 40;
            int fm = frameIndex % (c * 2);
            if (fm > c)
            {
                fm = c * 2 - fm;
            }

            float a = (float)fm / c;
            if (a < 0)
            {
                a = 0;
            }
            if (a > 1)
            {
                a = 1;
            }
            Color clr = new Color(m_Color.r, m_Color.g, m_Color.b, a);
            GUI.skin.label.normal.textColor = clr;

            GUI.Label(new Rect(x, y, bw, bh), m_Msg);
        }
        else
        {
            bool bShow = true;
            if (m_bBlink)
            {
                // Visible for 0.25 s, then hidden for 0.25 s.
                int i = frameIndex % 50;
                if (i >= 25)
                    bShow = false;
            }

            if (bShow)
            {
				GUI.Label(new Rect(x, y, bw, bh), m_Msg);
            }
        }
    }


    void OnGUI()
    {
        if (string.IsNullOrEmpty(m_Msg))
        {
            return;
        }
        // A lower depth draws on top, so the tip is drawn above GUI with a higher depth, such as
        // the debug label at 0.
        GUI.depth = -220;
        Vector3 sc = Vector3.zero;
        float w = GamePlay.m_MyGUIScaleXL;
        float h = GamePlay.m_MyGUIScaleYL;

        sc.x = Screen.width / w;
        sc.y = Screen.height / h;
        sc.z = 1;

        Matrix4x4 originalMatrix = GUI.matrix;
        Font origFont = GUI.skin.font;
        Color orgTextColor = GUI.skin.label.normal.textColor;
        Color orgColor = GUI.color;
        TextAnchor originalAlignment = GUI.skin.label.alignment;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, sc);
        DrawMyGUI();
        GUI.matrix = originalMatrix;
        GUI.skin.font = origFont;
        GUI.skin.label.normal.textColor = orgTextColor;
        GUI.color = orgColor;
        GUI.skin.label.alignment = originalAlignment;
    }
}
