using UnityEngine;

/// <summary>
/// A GUITexture button with a pressed image, darkening and a push offset. A click counts only when
/// the press and the release both land on it.
/// </summary>
public class MyButton : MonoBehaviour {
	public	bool		m_bEnable = true;
	
	// 눌렀을 때 버튼 밑으로 내려가는거 지워버리고 싶은 경우는 false로
	public	bool		m_bDownAni = true;

	// 눌려졌을 때 버튼의 이미지 교체
	private	bool		m_bDown = false;
	private	Texture2D	m_NormalImg;
	public	Texture2D	m_DownImg;
	public	Texture2D	m_DisableImg;
	public	AudioClip	m_WavClick;
	
	// 이미지가 바뀌었을 때 밑으로 내리고 다시 되돌리고
	private	bool		m_bSetPos = false;			// 눌렀을 때 한번만 세팅하기
	public	Vector3		m_PushVelocity = new Vector3( 0.01f, -0.01f, 0 );	// 얼마나 내려갈지
	private	Vector3		m_OriPos = Vector3.zero;
	private	Vector3		m_DownPos = Vector3.zero;
	
	// 이미지가 바뀌었을 때  칼라 조정
	private	Color		m_OriColor = new Color(0.8f,0.8f,0.8f,1.0f);
	private	Color		m_DownColor = new Color(0.5f,0.5f,0.5f,1.0f);
	
	// 눌려지고 있는지
	private	bool		m_bClick = false;
	
	private	Camera		m_Camera;
	
	private	bool		m_bPlayWav = false;	// 버튼 소리 한번만 플레이
	
	private	bool		m_bRealDown = false;
	private	bool		m_bRealDownRelease = false;
	
	public	Vector3 	GetBtnPos() {
		return m_OriPos;
	}
	// Use this for initialization
	void Start () {
		m_Camera = GameObject.FindWithTag("MainCamera").camera;
		if(!m_bEnable) {
			// bMust forces the disabled look even though m_bEnable is already false.
			SetEnable(false, true);	
		}
	}
	
	void GetNormalImage() {
		if(m_NormalImg==null) {
			m_NormalImg = (Texture2D)guiTexture.texture;
		}		
	}
	// Awake is called between Init in the first frame
	void Awake() {
		// The normal texture and rest position are captured before Start's SetEnable relies on
		// them.
		RecordPosition();
		GetNormalImage();
	}
	
	public void PlayWav() {
		if(m_WavClick!=null && GamePlay.m_bSetupSoundEff) {
			m_Camera.GetComponent<GamePlay>().PlayWav(m_WavClick, false);	
		}
	}
	
	// 버튼 처음 눌려졌는지
	// 가능하면 Touch 함수 쓰지 말것.. 넘 느림
	public bool IsBtnDown() {
		if(!gameObject.activeSelf) {		// 숨겨진 건 고려 X
			return false;
		}
		if(!m_bEnable) {
			return false;	
		}
		if(Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition,m_Camera)) {
			return true;	
		}
		return false;	
	}
	
	// 버튼이 실제로 눌렀는지 (처음에는 눌렀지만 땟을 때 꼭 버튼이 안으로 있어야 한다.
	//						   눌렀을 때 버튼 영역 밖에 있으면 false 리턴
	public bool IsBtnClicked() {
		if(!gameObject.activeSelf) {		// 숨겨진 건 고려 X
			return false;
		}
		if(!m_bEnable) {
			return false;
		}
		if(Input.GetMouseButtonUp(0)) {
			// The m_bClick guard makes this call harmless if Update has already released the
			// button.
			MyOnMouseUp();		// 원래 UP 이벤트 부름
			if(guiTexture.HitTest(Input.mousePosition,m_Camera)) {	// UP 시 버튼 영역에 최종적으로 있는가
				// m_bRealDown is set only by a press that hit this button, so a press that started
				// elsewhere returns false.
				bool bRealDown = m_bRealDown;
				m_bRealDown = false;
				return bRealDown;	// 실제로 버튼 down 하지 않고 release 한 녀석만 반환
			}
		}
		return false;	
	}

	// 버튼 눌림처리 데이터 클리어는 체크 함수에서 바로 하면 nguiButton의 버튼 눌림 값이 초기화되어서
	// 둘 다 LateUpdate로 옮김
	void LateUpdate() {
		// Clearing waits for LateUpdate, so other scripts that poll IsBtnClicked in the release
		// frame still see the press.
		if(m_bRealDownRelease) {
			m_bRealDownRelease = false;
			m_bRealDown = false;
		}
	}
	
	// 가동, 정지 상태
	public void SetEnable(bool bEnable, bool bMust=false) {
		if(!bMust && m_bEnable==bEnable) {
			return;	
		}
		GetNormalImage();
		MyOnMouseUp();
		m_bEnable = bEnable;
		if(bEnable) {
			SetUpImg ();
		} else {
			if(m_DisableImg!=null) {
				guiTexture.texture = m_DisableImg;
			} else {
				// With no disable image, the disabled look is the pressed look.
				SetDownImg();
			}
		}
	}
	
	public bool IsEnabled() {
		return m_bEnable;	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition,m_Camera)) {
			MyOnMouseDown();
		}
		if(Input.GetMouseButtonUp(0)) {
			MyOnMouseUp();
		}
	}
	
	// 본래의 이미지로
	void SetUpImg() {
		guiTexture.texture = m_NormalImg;
		if(m_bSetPos) {
			m_bSetPos = false;
			if(m_bDownAni) {
				transform.localPosition = m_OriPos;
			}
			guiTexture.color = m_OriColor;
		}
	}
	
	// 파라미터로 다른 모양 GUITexture2D로 바꾸기
	public void ResetNormalImage(Texture2D tex2D) {
		m_NormalImg = tex2D;
		guiTexture.texture = m_NormalImg;
	}
	
	// 원래 위치 기록
	void RecordPosition() {
		m_OriPos.Set(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		// For example, a rest position of (0.5,0.5,0) gives (0.51,0.49,0) with the default push.
		m_DownPos = m_OriPos + m_PushVelocity;
	}
	// 눌려졌을때 이미지 바꾸기
	void SetDownImg() {
		// Colour and position are captured once per press, so repeated calls do not compound the
		// 0.7 darkening. SetUpImg clears the flag.
		if(!m_bSetPos) {
			m_bSetPos = true;
			// 원래 색 기록하기
			m_OriColor.r = guiTexture.color.r;
			m_OriColor.g = guiTexture.color.g;
			m_OriColor.b = guiTexture.color.b;
			m_OriColor.a = guiTexture.color.a;
			float	scale = 0.7f;			// 어두워지는 정도
			m_DownColor.r = guiTexture.color.r * scale;
			m_DownColor.g = guiTexture.color.g * scale;
			m_DownColor.b = guiTexture.color.b * scale;
			m_DownColor.a = guiTexture.color.a;
			
			// 처음 이벤트 발생
			RecordPosition();
			if(m_bDownAni) {
				transform.localPosition = m_DownPos;
			}
			guiTexture.color = m_DownColor;
		}
		if(m_DownImg!=null) {
			guiTexture.texture = m_DownImg;
		}
	}
	
	// 버튼 눌림
	void MyOnMouseDown() {
		if(!IsEnabled()) {
			return;
		}
		if(m_bClick) {	// 이미 눌렀음
			return;	
		}
		m_bClick = true;
		
		m_bRealDown = true;
		
		if(!m_bPlayWav) {
			m_bPlayWav = true;
			PlayWav();
		}
		SetDownImg();		// 다운 이미지애니입힘.
	}

	// 버튼 땜
	void MyOnMouseUp() {
		if(!m_bClick) {
			return;
		}
		m_bClick = false;
		
		m_bRealDownRelease = true;
		
		// Re-arms the click sound for the next press.
		m_bPlayWav = false;	// 버튼 소리 여러번 하는거 방지
		SetUpImg();							// 원래 이미지로 바뀜
	}
}
