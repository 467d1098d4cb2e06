/*
 * Cycles a texture through the frames array on either a GUITexture or the renderer's material, one
 * frame every frameTime seconds. It stays within the window from m_StartFrame to
 * m_StartFrame+m_FrameLength-1. Awake draws the first frame, Update advances and wraps it, and
 * Stop and Play toggle m_bStop. A positive m_PlayLoop counts wraps and ends playback when it
 * reaches zero, optionally hiding the object.
 */
using UnityEngine;

public class MyTextureAnimate : MonoBehaviour
{
	public	Texture2D[] frames;				// 재생할 텍스쳐들
	public float 		frameTime = 0.1f;	// 텍스쳐간 변경 간격 시간

	private float		lastFrameTime;		// 이전에 텍스쳐가 바뀐 시간

	private int 		currFrame = 0;		// 현재 재생중인 텍스쳐의 인덱스 번호

	public bool			m_bRandomStart 	= false;
	public int			m_StartFrame	= 0;
	public int			m_FrameLength 	= 0;	// 플레이할 연속 프레임 수

	public int			m_PlayLoop 			= -1;
	public bool 		m_bStop				= false;
	public bool			m_bGUITexture		= false;
	public bool			m_bHideAtPlayEnd	= false;
	public bool			m_bFristFrameAtPlayEnd = false;

	private void Awake() 
	{
		FirstInit();
	}
	void Start () 
	{
	}

	private void FirstInit()
	{
		lastFrameTime = Time.time;

		// A length of zero means the whole frames array.
		if(m_FrameLength == 0)
		{
			m_FrameLength = frames.Length;
		}

		if(m_bRandomStart == true)
		{
			if(m_FrameLength > 0)
			{
				// Picks within m_StartFrame .. m_StartFrame+m_FrameLength-1.
				SetFrame(m_StartFrame + Random.Range(0, m_FrameLength));
			}
		}	
		else
		{
			SetFrame(m_StartFrame);
		}
	}

	// 프레임 번호를 지정해준다.
	public void SetFrame(int n)
	{
		// 범위를 벗어나면
		if(n < 0 || n >= frames.Length)
			return;

		currFrame = n;
		if(m_bGUITexture == true)
		{
			guiTexture.texture = frames[currFrame];
		}
		else
		{
			renderer.material.mainTexture = frames[currFrame];
		}
	}

	/// <summary>
	/// A negative playTime keeps the current frameTime. The timer restarts so that the new start
	/// frame is shown for a full interval.
	/// </summary>
	public void ResetFrameRange(int start, int length, float playTime = -1)
	{
		if(playTime >= 0)
		{
			frameTime = playTime;
		}

		m_StartFrame	= start;
		m_FrameLength	= length;

		SetFrame(start);

		lastFrameTime = Time.time;
	}

	// 멈추기
	public void Stop(bool bRestoreFirstFrame = true)
	{
		m_bStop = true;

		if(m_FrameLength > 0 && bRestoreFirstFrame == true)
		{
			SetFrame(m_StartFrame);
		}
	}

	// 플레이 해주기
	public void Play(bool bRestart = true)
	{
		// Play does nothing while already running, so calling it twice does not rewind to the
		// start frame.
		if(m_bStop == false)
			return;
		
		// 진행시간 리셋
		lastFrameTime = Time.time;

		if(bRestart == true)
		{
			SetFrame(m_StartFrame);
		}

		m_bStop = false;
	}

	// 프레임간 시간
	public void SetFrameTime(float t)
	{
		frameTime = t;
	}

	public void SetLoopCount(int count = -1)
	{
		m_PlayLoop = count;
	}

	public void SetFirstFrameAtPlayEnd(bool bFlag)
	{
		m_bFristFrameAtPlayEnd = bFlag;
	}

	public void SetHideAtPlayEnd(bool bFlag)
	{
		m_bHideAtPlayEnd = bFlag;
	}

	// 감추기
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}	

	void Update () 
	{
		if(m_bStop == false)
		{
			// 두개 이상이어야 루프를 돈다
			if(m_FrameLength <= 1)
				return;

			// 시간이 되었으면
			if(Time.time - lastFrameTime >= frameTime)
			{
				currFrame++;

				if(currFrame >= m_StartFrame + m_FrameLength)
				{
					currFrame = m_StartFrame;
				}

				// A loop is counted each time the frame wraps back to m_StartFrame. With
				// m_PlayLoop 2, the first wrap leaves 1 and the second reaches 0 and stops before
				// the start frame is drawn. A value of zero or below is never decremented, so
				// playback loops forever.
				if(currFrame == m_StartFrame && m_PlayLoop > 0)
				{
					m_PlayLoop--;
					if(m_PlayLoop == 0)
					{
						// When m_bFristFrameAtPlayEnd is false, the last drawn frame stays visible
						// even though currFrame already holds the start frame.
						Stop(m_bFristFrameAtPlayEnd);
	
						if(m_bHideAtPlayEnd == true)
						{
							Hide();
						}

						return;
					}
				}

				SetFrame(currFrame);

				lastFrameTime = Time.time;
			}
		}
	}
}
