/*
 * Shows a blinking cursor over whichever flag button was last clicked and keeps that index until
 * the close button is pressed; the owner polls IsClosed and GetNationFlag to read the result.
 */
using UnityEngine;

public class UINationFlagSelect : MonoBehaviour
{
	public GUITexture m_SelectCursor;
	public GameObject m_BtnClose;
	public GameObject[] m_Flags;
	int m_NationFlag = 0;
	int m_Res = -1;			// 1:Close

	// Use this for initialization
	void Start()
	{
		float t = 0.25f;
		// Ping-pong fade of alpha every 0.25 s makes the cursor blink for as long as this object
		// lives.
		iTween.FadeTo(m_SelectCursor.gameObject, iTween.Hash("alpha", 0, "time", t, "looptype", iTween.LoopType.pingPong));

		ChangeFlag(0);
	}

	void ChangeFlag(int c)
	{
		m_NationFlag = c;

		// Only x and y follow the flag, so the cursor keeps its own z draw order; m_Flags needs at
		// least one element because Start selects index 0.
		m_SelectCursor.transform.position = new Vector3(m_Flags[c].transform.position.x, m_Flags[c].transform.position.y, m_SelectCursor.transform.position.z);
		m_SelectCursor.transform.localScale = new Vector3(0.1f, 0.1f, m_SelectCursor.transform.localScale.z);

		// Shrinks the scale from 0.1 to 0 as a quick pop on each new selection.
		iTween.ScaleTo(m_SelectCursor.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
	}

	public int GetNationFlag()
	{
		return m_NationFlag;
	}

	public bool IsClosed()
	{
		if (m_Res == 1) return true;
		return false;
	}

	// Update is called once per frame
	void Update()
	{
		// Once m_Res is set, all further clicks are ignored.
		if (m_Res >= 0) return;

		if (m_BtnClose.GetComponent<MyExButton>().IsBtnClicked())
		{
			m_Res = 1;
			return;
		}

		// If several flags report a click in one frame, the highest index wins.
		for (int i = 0; i < m_Flags.Length; i++)
		{
			if (m_Flags[i].GetComponent<MyExButton>().IsBtnClicked())
			{
				ChangeFlag(i);
			}
		}
	}
}
