/*
 * Pops a window open or closed by scaling it with iTween, and shows the extra content object only
 * while the window is fully open; IsEnd reports when a close has finished.
 */
using UnityEngine;

public class PopWindow : MonoBehaviour
{
	public GameObject m_Etc;
	
	public GameObject m_Window1;
	
	public bool m_bHideAtStart = false;
	
	public bool m_bShowAtStart = true;
	
	private bool m_bEnd = false;
	/// <summary>
	/// Shows the window when m_bShowAtStart is set. Otherwise m_bHideAtStart hides it instantly,
	/// and with neither flag the window is left as placed.
	/// </summary>
	void Start ()
	{
		if ( m_bShowAtStart )
		{
			WindowStart();
		}
		else
		{
			if ( m_bHideAtStart )
			{
				WindowEnd(0);	
			}
		}
	}
	
	public void WindowStart()
	{		
		m_bEnd = false;
		m_Etc.SetActive(false);
		if ( !m_Window1.activeSelf )
		{
			m_Window1.SetActive(true);	
		}
		m_Window1.transform.localScale = new Vector3(-0.25f,-0.25f,1);
		
		float _time = 0.1f;
		iTween.ScaleTo(m_Window1,iTween.Hash(
			"onCompletetarget",gameObject,
			"onComplete","WindowStartComplete",
			"x",0,"y",0,
			"time",_time,
			"easetype",iTween.EaseType.linear));
	}
	
	void WindowStartComplete()
	{
		m_Etc.SetActive(true);
	}
	
	/// <summary>
	/// A t of zero or less hides the window at once with no tween; otherwise it shrinks back to
	/// -0.25 scale over t seconds and then hides.
	/// </summary>
	public void WindowEnd(
		float t = 0.1f)
	{
		m_Etc.SetActive(false);
		
		if ( t <= 0.0f )
		{
			m_Window1.SetActive(false);
			m_bEnd = true;
			return;
		}
		
		if ( !m_Window1.activeSelf )
		{
			m_Window1.SetActive(true);	
		}
		
		iTween.ScaleTo(m_Window1,iTween.Hash(
			"onCompletetarget",gameObject,
			"onComplete","WindowEndComplete",
			"x",-0.25f,"y",-0.25f,
			"time",t,
			"easetype",iTween.EaseType.linear));
	}
	
	void WindowEndComplete()
	{
		m_Window1.SetActive(false);
		m_bEnd = true;
	}
	
	public bool IsEnd()
	{
		return m_bEnd;	
	}
	
	void Update ()
	{
	}
}
