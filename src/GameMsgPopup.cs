/*
 * Plain data records with no behaviour. One describes a message box with text, button label
 * indexes and an image rectangle. The other two carry an id with an extra number and string, and
 * the last also holds a delay and a running delay time.
 */
using UnityEngine;

public class CMsgBoxInfo
{
    public string m_Id;
    public bool m_bOk;
    public string m_Msg;
    public int m_ExN;
    public string m_ExStr;
    public int m_TextYesIndex;
    public int m_TextNoIndex;
    public Texture2D m_Img;
    public float m_ImgX;
    public float m_ImgY;
    public float m_ImgXL;
    public float m_ImgYL;

    public CMsgBoxInfo()
    {
        // String fields start empty rather than null, and both label indexes start at -1.
        m_Id = string.Empty;
        m_bOk = true;
        m_Msg = string.Empty;
        m_ExN = 0;
        m_ExStr = string.Empty;
        m_TextYesIndex = -1;
        m_TextNoIndex = -1;
        m_Img = null;
        m_ImgX = 0.0f;
        m_ImgY = 0.0f;
        m_ImgXL = 0.0f;
        m_ImgYL = 0.0f;
    }
}

public class CMyCallerInfo
{
    public string m_Id;
    public int m_ExN;
    public string m_ExStr;

    public CMyCallerInfo()
    {
        m_Id = string.Empty;
        m_ExN = 0;
        m_ExStr = string.Empty;
    }
}

public class CMyLoopCallerInfo
{
    public string m_Id;
    public int m_ExN;
    public string m_ExStr;
    public float m_DelayTime;
    public float m_CurDelayTime;

    public CMyLoopCallerInfo()
    {
        m_Id = string.Empty;
        m_ExN = 0;
        m_ExStr = string.Empty;
        m_DelayTime = 0.0f;
        m_CurDelayTime = 0.0f;
    }
}
