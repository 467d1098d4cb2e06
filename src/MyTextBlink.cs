/*
 * Blinks a GUIText by swapping its text between a stored copy and an empty string, visible for
 * m_Speed seconds and then hidden for m_Speed seconds. Stop leaves the text showing. Play re-reads
 * the current text first, so edits made while stopped are what blinks.
 */
using UnityEngine;

// 텍스트를 깜밖이도록

public class MyTextBlink : MonoBehaviour
{
	private float m_AniTime = 0;

	public bool	m_bStop = false;

	private string m_Str = string.Empty;

	public float		m_Speed = 0.5f;
	private bool		m_bShow = true;

	void Start() 
	{
		ResetStrValue();
	}

	public void Stop() 
	{
		if(m_bStop == false)
		{
			m_bStop = true;

			ShowTextStr();
		}
	}

	public void Play()
	{
		if(m_bStop == true)
		{
			ResetStrValue();

			m_AniTime = 0.0f;
			m_bStop = false;
		}
	}

	public void ResetStrValue()
	{
		m_Str = guiText.text;
	}

	void Update () 
	{
		if(m_bStop == true)
			return;

		m_AniTime += Time.deltaTime;

		if(m_AniTime >= m_Speed)
		{
			// With m_Speed 0.5, the text shows until 0.5 seconds, is hidden from 0.5 to 1.0, and
			// at 1.0 it shows again as the timer restarts.
			if(m_AniTime >= m_Speed*2.0f)
			{
				ShowTextStr();

				m_AniTime = 0;
			}
			else
			{
				HideTextStr();
			}
		}
	}

	private void ShowTextStr()
	{
		if(m_bShow == true)
			return;

		m_bShow = true;

		guiText.text = m_Str;
	}

	private void HideTextStr()
	{
		if(m_bShow == false)
			return;

		m_bShow = false;

		guiText.text = string.Empty;
	}
}
