/*
 * Keeps a shared, capped log of text lines in a static string that any code can set, append to or
 * clear, and draws it as one label in each GUI pass while it is non-empty. The label is laid out
 * in a virtual space sized by GamePlay's scale values and stretched to the screen through a
 * scaling GUI matrix. The matrix, skin font, label colour and alignment are put back afterwards so
 * that other GUI code is not affected.
 */
using UnityEngine;

public class MyDebug : MonoBehaviour
{
	public Font m_Font;
	int m_N;
	public bool m_bUseNo = true;
	static public string m_MyDebug = string.Empty;
	
    // Use this for initialization
    void Start()
    {

    }

    static public void SetDebug(string str)
    {
        m_MyDebug = str;
    }

    static public void ClearDebug()
    {
        m_MyDebug = string.Empty;
    }

    static public void AddDebug(string str, int maxCount = 10)
    {
        if (m_MyDebug.Length > 0)
        {
            m_MyDebug += "\n";
        }

        m_MyDebug += str;
        string[] strs;

        // Splits on the newline character, the first char of the one-char string.
        strs = m_MyDebug.Split(("\n")[0]);

        if (strs.Length > maxCount)
        {
            m_MyDebug = string.Empty;
            for (int i = 1; i < strs.Length; i++)
            {
                if (m_MyDebug.Length > 0)
                {
                    m_MyDebug += "\n";
                }
                m_MyDebug += strs[i];
            }
        }
    }

    void OnGUI()
    {
        if (m_MyDebug.Length <= 0)
        {
            return;
        }

        Color orgTextColor = GUI.skin.label.normal.textColor;

        Matrix4x4 originalMatrix = GUI.matrix;
        TextAnchor originalAlignment = GUI.skin.label.alignment;
        Font originalFont = GUI.skin.font;
        GUI.depth = 0;
        Vector3 sc = Vector3.zero;
        float w = GamePlay.m_MyGUIScaleXL;
        float h = GamePlay.m_MyGUIScaleYL;

        // For example, a 1920-pixel-wide screen with a virtual width of 960 gives an x scale of 2,
        // so the label keeps its place at any resolution.
        sc.x = Screen.width / w;
        sc.y = Screen.height / h;
        sc.z = 1;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, sc);

        if (m_Font != null)
        {
            GUI.skin.font = m_Font;
        }
		// Inset by 100 virtual units on every side of the virtual area.
		GUI.Label(new Rect(100, 100, w - 200, h - 200
		                                   ), m_MyDebug);
        GUI.matrix = originalMatrix;
        GUI.skin.font = originalFont;
        GUI.skin.label.normal.textColor = orgTextColor;
        GUI.skin.label.alignment = originalAlignment;

    }
}
