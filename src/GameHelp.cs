/*
 * Steps a help screen through a fixed sequence driven by an OK button. The counter m_N starts at
 * -1 and each click advances it, while ShowHelp shows only the matching panel and fills the text
 * from the GamePlay component on the main camera. After step 7 the next click sets the flag that
 * IsComplete reports.
 */
using UnityEngine;

public class GameHelp : MonoBehaviour
{
    private bool m_bComplete;

    public GUIText m_TextHelp;

    public GameObject m_BtnOk;

    public GameObject m_HelpGroup0;
    public GameObject m_HelpGroup1;
    public GameObject m_HelpGroup2;
    public GameObject m_HelpGroup3;
    public GameObject m_HelpGroup4;
    public GameObject m_HelpGroup5;
    public GameObject m_HelpGroup6;

    /// <summary>
    /// Step -1 is the intro: no panel shown, message 177.
    /// </summary>
    private int m_N = -1;

    void Start()
    {
        ShowHelp(m_N);
    }

    private void ShowHelp(int n)
    {
        if (n == 0)
            m_HelpGroup0.SetActive(true);
        else
            m_HelpGroup0.SetActive(false);

        if (n == 1)
            m_HelpGroup1.SetActive(true);
        else
            m_HelpGroup1.SetActive(false);

        if (n == 2)
            m_HelpGroup2.SetActive(true);
        else
            m_HelpGroup2.SetActive(false);

        if (n == 3)
            m_HelpGroup3.SetActive(true);
        else
            m_HelpGroup3.SetActive(false);

        if (n == 4)
            m_HelpGroup4.SetActive(true);
        else
            m_HelpGroup4.SetActive(false);

        if (n == 5)
            m_HelpGroup5.SetActive(true);
        else
            m_HelpGroup5.SetActive(false);

        if (n == 6)
            m_HelpGroup6.SetActive(true);
        else
            m_HelpGroup6.SetActive(false);

        // Maps the step to a message index: -1 gives 177, 7 gives 178, and 0 to 6 give 170 plus
        // the step, so step 3 shows panel 3 with message 173.
        if (n == -1)
            n = 177;

        if (n == 7)
            n = 178;
        else
            if (n <= 6)
                n += 170;

        string str1 = Camera.main.GetComponent<GamePlay>().GetMsgStr(n);
        // Literal backslash-n pairs in the message become real line breaks.
        m_TextHelp.text = str1.Replace("\\n", "\n");
    }

    public bool IsComplete()
    {
        return m_bComplete;
    }

    void Update()
    {
        if (IsComplete())
            return;

        if (m_BtnOk.GetComponent<MyExButton>().IsBtnClicked())
        {
            m_N++;
            if (m_N >= 8)
                m_bComplete = true;
            else
                ShowHelp(m_N);
        }
    }
}
