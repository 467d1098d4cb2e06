using UnityEngine;

/// <summary>
/// Slides the object between its recorded position and that position plus m_HideValue, in world or
/// local space, using iTween. m_bHide holds the target state; m_bComplete says whether the last
/// tracked tween finished.
/// </summary>
public class HideShowSlideFunc : MonoBehaviour {
	
	public	bool		m_bHide = false;			// 기본 숨김 상태인지 체크
	public	bool		m_bHideActionOnStart;		// 시작시 사라지는 액션
	public	bool		m_bShowActionOnStart;		// 시작시 나타나는 액션
	public	float		m_DelayTimeAtStart;			// 시작시 반영 시간
	public	bool		m_bElastic;					// 움직이는 종류 (탄력 운동)
	public	bool		m_bBounce;					// 튀겨지는 운동
	public	bool		m_bReverseAction = false;	// 정지화면 액션 하는 거면 체크하고 아니면 체크 해제	
	public	bool		m_bIsLocalCoordinate;		// 로컬 좌표계 사용여부
	
	private	Vector3		m_OriPos = Vector3.zero;				// 나타날 때 위치
	private	Vector3		m_HidedPos = Vector3.zero;				// 사라질 때 위치
	public	Vector3		m_OriPosParentPlus = Vector3.zero;		// 원래 위치의 보정 값
	public	Vector3		m_HideValue = Vector3.zero;				// 숨겨질 때 기존 나타날 위치에 더해지는 값
	public	float		m_HideActionTime = 0.3f;				// 사라지는 에니메이션 시간
	public	float		m_ShowActionTime = 0.3f;				// 나타나는 에니메이션 시간
	private bool		m_bComplete = true;						// 완전히 사라지거나 나타났을때
	
	// Use this for initialization
	void Start () {
	}
	
	// Awake is called between Init in the first frame
	void Awake() {
		// Positions are recorded in Awake so they exist before Start-time callers use the slide
		// functions.
		Init();	
	}
	
	// 최초 위치 기록 및 기본 이동 설정
	public void Init() {
			// The scene-placed position becomes the shown position. With m_bHide set, the object
			// is then moved to the hidden spot at once.
			m_OriPos.Set(transform.position.x, transform.position.y, transform.position.z);
			if(m_bIsLocalCoordinate) {
				m_OriPos.Set(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
			}
			
			float x = m_HideValue.x;
			float y = m_HideValue.y;
			float z = m_HideValue.z;
			m_HidedPos.Set(m_OriPos.x+x, m_OriPos.y+y, m_OriPos.z+z);
			if(m_bHide) {
				if(m_bIsLocalCoordinate) {
					transform.localPosition = m_HidedPos;
				} else {
					transform.position = m_HidedPos;
				}
			}
			// tech
			m_OriPos -= m_OriPosParentPlus;
			m_HidedPos -= m_OriPosParentPlus;
			
			// Each slide acts only when the state differs. Show-on-start therefore needs the
			// object to be hidden at this point.
			if(m_bHideActionOnStart) {
				HideSlide(m_DelayTimeAtStart);
			}
			if(m_bShowActionOnStart) {
				ShowSlide(m_DelayTimeAtStart);
			}
	}

	// 원래 위치 알아냄
	public Vector3 GetOriPos() {
		return m_OriPos;
	}
	// 사라질 시 위치 알아냄
	public Vector3 GetHidedPos() {
		return m_HidedPos;	
	}
	
	// 숨길 상태
	public void SetHide() {
		// Jumps without a tween and leaves m_bComplete unchanged.
		if(!m_bHide) {
			m_bHide = true;
			if(m_bIsLocalCoordinate) {
				transform.localPosition = new Vector3(m_HidedPos.x, m_HidedPos.y, m_HidedPos.z);
			} else {
				transform.position = new Vector3(m_HidedPos.x, m_HidedPos.y, m_HidedPos.z);
			}
		}
	}
	
	// 완전히 사라지거나 나타났을때
	public bool IsComplete() {
		return m_bComplete;	
	}
	
	// 보일 상태
	public void SetShow () {
		if(m_bHide) {
			m_bHide = false;
			if(m_bIsLocalCoordinate) {
				transform.localPosition = new Vector3(m_OriPos.x, m_OriPos.y, m_OriPos.z);
			} else {
				transform.position = new Vector3(m_OriPos.x, m_OriPos.y, m_OriPos.z);
			}
		}
	}
	
	// 사라지는 함수.. Hide 상태로 변환
	public void HideSlide (float delayTime=0, float actionTime=0, GameObject onCompleteTarget=null, GameObject onCompleteParam=null, string namestr="" ) {
		// Does nothing when already hidden. An actionTime of 0 means the inspector time is used.
		// m_bComplete is cleared only when the callback returns to this object; with another
		// target the callback goes there, and IsComplete keeps its old value.
		if(!m_bHide) {
			m_bHide = true;
			GameObject target = gameObject;
			if(onCompleteTarget!=null) {
				target = onCompleteTarget;
			} else {
				m_bComplete = false;		// 만약 이 함수를 수동으로 마지막 인자에 null 집어넣어서 부르면 끝나는 시점을 알기 위해
			}
			GameObject param = gameObject;
			if(onCompleteParam!=null) {
				param = onCompleteParam;
			}
			if(actionTime==0) {
				actionTime = m_HideActionTime;
			}
			// namestr must not be null. The tween name is passed only when it is non-empty.
			if(namestr.Length>0) {
				iTween.MoveTo(transform.gameObject,		// 사라지는 움직임
					iTween.Hash(
					"name", namestr,											// 에니메이션마다 다른 이름 부여
					"onCompletetarget", target,									// 끝났을 때 처리를 할 오브젝트
					"onComplete", "onCompleteHideShowSlide",					// 끝났을 때 부르는 함수
					"onCompleteParams", param,									// 파라미터로 쓰는 오브젝트
					"islocal", m_bIsLocalCoordinate, 							// 로컬좌표인가
					"x", m_HidedPos.x, "y", m_HidedPos.y, "z", m_HidedPos.z, 	// x, y, z 최종 좌표
					"time", actionTime,											// 사라지는 에니메이션 시간
					"delay", delayTime, 										// 에니메이션 부르기전 딜레이 시간
					"easetype", GetEaseType()));	// 움직이는 종류
				
			} else {
				iTween.MoveTo(transform.gameObject,		// 사라지는 움직임
					iTween.Hash(
					"onCompletetarget", target,									// 끝났을 때 처리를 할 오브젝트
					"onComplete", "onCompleteHideShowSlide",					// 끝났을 때 부르는 함수
					"onCompleteParams", param,									// 파라미터로 쓰는 오브젝트
					"islocal", m_bIsLocalCoordinate, 							// 로컬좌표인가
					"x", m_HidedPos.x, "y", m_HidedPos.y, "z", m_HidedPos.z, 	// x, y, z 최종 좌표
					"time", actionTime,											// 사라지는 에니메이션 시간
					"delay", delayTime, 										// 에니메이션 부르기전 딜레이 시간
					"easetype", GetEaseType()));	// 움직이는 종류
			}
		}
	}
	
	// 보이는 함수.. Show 상태로 변환
	public void ShowSlide (float delayTime=0, float actionTime=0, GameObject onCompleteTarget=null, GameObject onCompleteParam=null, string namestr="") {
		// This mirrors HideSlide: it does nothing when already shown and tweens back to the
		// recorded shown position.
		if(m_bHide) {
			m_bHide = false;
			GameObject target = gameObject;
			if(onCompleteTarget!=null) {
				target = onCompleteTarget;
			} else {
				m_bComplete = false;		// 만약 이 함수를 수동으로 마지막 인자에 null 집어넣어서 부르면 끝나는 시점을 알기 위해
			}
			GameObject param = gameObject;
			if(onCompleteParam!=null) {
				param = onCompleteParam;
			}
			if(actionTime==0) {
				actionTime = m_ShowActionTime;
			}
			if(namestr.Length>0) {
				iTween.MoveTo(transform.gameObject,		// 나타나는 움직임
					
					iTween.Hash(
					"name", namestr,											// 에니메이션마다 다른 이름 부여
					"onCompletetarget", target,									// 끝났을 때 처리를 할 오브젝트
					"onComplete", "onCompleteHideShowSlide",					// 끝났을 때 부르는 함수
					"onCompleteParams", param,									// 파라미터로 쓰는 오브젝트
					"islocal", m_bIsLocalCoordinate, 							// 로컬좌표인가
					"x", m_OriPos.x, "y", m_OriPos.y, "z", m_OriPos.z, 			// x, y, z 최종 좌표
					"time", actionTime,											// 나타나는 에니메이션 시간
					"delay", delayTime, 										// 에니메이션 부르기전 딜레이 시간
					"easetype", GetEaseType()));	// 움직이는 종류
				
			} else {
				iTween.MoveTo(transform.gameObject,		// 나타나는 움직임
					iTween.Hash(
					"onCompletetarget", target,									// 끝났을 때 처리를 할 오브젝트
					"onComplete", "onCompleteHideShowSlide",					// 끝났을 때 부르는 함수
					"onCompleteParams", param,									// 파라미터로 쓰는 오브젝트
					"islocal", m_bIsLocalCoordinate, 							// 로컬좌표인가
					"x", m_OriPos.x, "y", m_OriPos.y, "z", m_OriPos.z, 			// x, y, z 최종 좌표
					"time", actionTime,											// 나타나는 에니메이션 시간
					"delay", delayTime, 										// 에니메이션 부르기전 딜레이 시간
					"easetype", GetEaseType()));	// 움직이는 종류
			}
		}
	}
	
	/// <summary>
	/// iTween calls this by the name given under "onComplete", so renaming it breaks completion
	/// tracking.
	/// </summary>
	void onCompleteHideShowSlide(GameObject gobj) {
		m_bComplete = true;	
	}
	
	// 애니메이션 종류
	iTween.EaseType GetEaseType() {
		// Reverse uses ease-in curves, otherwise ease-out is used. When both flags are set, bounce
		// wins over elastic, and a reverse bounce uses easeInOutBounce.
		iTween.EaseType easetype = iTween.EaseType.easeOutExpo;
		if(m_bReverseAction) {
			easetype = iTween.EaseType.easeInExpo;
			if(m_bElastic) {
				easetype = iTween.EaseType.easeInElastic;
			}
			if(m_bBounce) {
				easetype = iTween.EaseType.easeInOutBounce;
			}
		} else {
			if(m_bElastic) {
				easetype = iTween.EaseType.easeOutElastic;
			} 
			if(m_bBounce) {
				easetype = iTween.EaseType.easeOutBounce;
			}
		}
		return easetype;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
