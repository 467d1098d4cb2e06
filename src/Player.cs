/*
 * Player ship state: energy, hits, death, dodges and gun feedback. Init must run before Damage,
 * because it finds the camera rig above the main camera and creates the hidden red-glass overlay
 * that Damage uses. A hit lowers energy, shows feedback and starts a camera pitch tween whose
 * iTween completion callback clears the damage flag; reaching zero energy calls Die. GetBulletPos
 * chooses a muzzle position and, for the regular guns, starts flare and recoil through FlareOn.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public GameObject m_Model;
	
	
	public GameObject m_ModelSub;
	
	public GameObject m_ModelGunLeft;
	
	public GameObject m_ModelGunLeftSub;
	
	public GameObject m_ModelGunRight;
	
	public GameObject m_ModelGunRightSub;
	
	public GameObject m_GunFlareLeft;
	
	public GameObject m_GunFlareRight;
	
	public GameObject m_ValcanGroup;
	
	public GameObject m_ValcanLeft;
	
	public GameObject m_ValcanRight;
	
	public GameObject m_BulletPosLeft;
	
	public GameObject m_BulletPosRight;
	
	public GameObject m_ValcanBulletPosLeft;
	
	public GameObject m_ValcanBulletPosRight;
	
	public AudioClip[] m_WavGun;
	
	public GameObject m_EffDestroy;
	
	public AudioClip m_WavDestroy;
	
	private GameObject m_CameraGroup;
	
	private GameObject m_CameraGroupSub;
	
	private bool m_bBulletFlag = false;

	/// <summary>
	/// Set when a hit starts the camera shake and cleared by onCompleteDamageEff, so IsDamage
	/// reports true for the 0.5 s tween.
	/// </summary>
	private bool m_bDamage = false;
	
	/// <summary>
	/// Per-side dodge flags; each stays true from PlayerAvoid until that side's MoveTo completes,
	/// which blocks a second dodge on the same side.
	/// </summary>
	private bool m_bAvoidLeft = false;
	
	private bool m_bAvoidRight = false;

	/// <summary>
	/// Created from the Glass0 resource in Init and set inactive there; Damage calls its Glass
	/// component on every hit.
	/// </summary>
	private GameObject m_RedGlassScr = null;
	
	// ----------------------------
	public float	m_BulletDistance = 200.0f;
	
	public float 	m_Speed = 100.0f;
	
	public float	m_SpeedBooster = 60.0f;
	
	public float	m_SpeedVel = 100.0f;
	
	/// <summary>
	/// Taken in Awake from the inspector value of m_Energy, so the starting energy becomes the cap
	/// used by PlusEnergy, EnergyFull and Init.
	/// </summary>
	private float m_EnergyMax = 1.0f;
	public float m_Energy = 1.0f;
	
	private Vector3 m_GunPosLeft	= Vector3.zero;
	
	private Vector3 m_GunPosRight	= Vector3.zero;
	
	void Awake()
	{
		m_EnergyMax = m_Energy;
	}
	
	void Start ()
	{
	
	}
	/// <summary>
	/// Adds v and caps the result at m_EnergyMax, and does nothing after game over. Nothing here
	/// clamps at zero, so a negative v can push energy below zero.
	/// </summary>
	public void PlusEnergy(float v)
	{
		if ( GamePlay.m_bGameOver )
		{
			return;
		}
		
		m_Energy += v;

		if ( m_Energy > m_EnergyMax )
		{
			m_Energy = m_EnergyMax;	
		}
		
	}
	
	/// <summary>
	/// An explicit clip takes priority. Otherwise n indexes m_WavGun, and an out-of-range n leaves
	/// the current clip unchanged.
	/// </summary>
	public void SetGunWav(int n,
		AudioClip wav = null)
	{
		if ( wav != null )
		{
			gameObject.audio.clip = wav;
			return;
		}
		
		if ( n >= 0 && n < m_WavGun.Length )
		{
			gameObject.audio.clip = m_WavGun[n];
		}
	}
	
	
	public bool IsDie()
	{
		if ( m_Energy <= 0.0f )
		{
			return true;
		}
		return false;
	}
	
	public void EnergyFull()
	{
		m_Energy = m_EnergyMax;
	}

	/// <summary>
	/// Returns energy as a fraction of the maximum. The divisor is floored at 0.1, so a zero
	/// maximum cannot divide by zero: energy 0.5 of max 1 gives 0.5, while with max 0 it divides by
	/// 0.1.
	/// </summary>
	public float GetEnergyValue()
	{
		float max = m_EnergyMax;
		if ( max < 0.1f )
		{
			max = 0.1f;	
		}
		
		float v = m_Energy / max;		
		return v;
	}
	
	public void Init()
	{
		m_Energy = m_EnergyMax;
		
		GameFly.SetSpeed(m_Speed,m_SpeedBooster,m_SpeedVel);
		
		
		// The main camera's parent is the shaken sub group, and that group's parent is the outer
		// group; if either ancestor is missing, this throws.
		m_CameraGroupSub 
			= Camera.main.transform.parent.gameObject;
		
		m_CameraGroup 
			= m_CameraGroupSub.transform.parent.gameObject;

		m_RedGlassScr = (GameObject)Instantiate(
			Resources.Load("Glass0",typeof(GameObject)));
		
		m_RedGlassScr.transform.parent 
			= GamePlay.m_PlayTemp.transform;
		
		m_RedGlassScr.transform.position 
			= Vector3.zero;
		
		m_RedGlassScr.SetActive(false);
	}
	
	public void Die()
	{
		m_Energy = 0.0f;
		
		Camera.main.GetComponent<GamePlay>()
			.PlayWav(m_WavDestroy,false);

		
		GameObject gobjEff = 
			(GameObject)Instantiate(
				m_EffDestroy);
		
		gobjEff.transform.parent = 
			GamePlay.m_GameFly.transform;
		
		gobjEff.transform.position = 
			GameFly.m_CenterPos;
		
		m_ModelGunLeftSub.SetActive(false);
		m_ModelGunRightSub.SetActive(false);
	
	}
	
	void OnCollisionEnter (Collision col)
	{
		if ( col.contacts.Length <= 0 )
		{
			return;
		}
		
		if ( col.gameObject.layer == LayerMask.NameToLayer("DropItem") )
		{
			return;
		}			
	}
	
	public bool IsDamage()
	{
		return m_bDamage;	
	}
	
	/// <summary>
	/// Cuts incoming power by a defence percentage: m_CardDefenseValue times 0.1, clamped to 0–50
	/// and used as a percent. A defence of 200 gives 20 %, so pow 10 becomes 8; a defence of 500 or
	/// more caps the cut at half.
	/// </summary>
	float RecalcPow( float pow)
	{
		
		
		float bonus = GameFly.m_CardDefenseValue * 0.1f;
		if ( bonus < 0 ) 
		{
			bonus = 0;	
		}
		
		if ( bonus > 50 )
		{
			bonus = 50;	
		}
		bonus *= 0.01f;
		
		bonus = pow * bonus;
		
		pow -= bonus;
		
		
		return pow;
	}
	
	void PlayerVibrate()
	{
		if ( GamePlay.m_bSetupVibrate )
		{
			Handheld.Vibrate();
		}
	}
	
	/// <summary>
	/// Does nothing unless GameFly.IsPlayable(). Energy drops by pow and is clamped at zero before
	/// Die runs, and the camera shake still starts on the killing hit.
	/// </summary>
	public void Damage(float pow,
		GameObject enemy)
	{
		if ( !GameFly.IsPlayable() )
		{
			return;
		}
		
		m_RedGlassScr.GetComponent<Glass>().
			SetDamageEffect();

			PlayerVibrate();
		
		GamePlay.m_GameFly.GetComponent<GameFly>()
			.PlayDamageEff(enemy);
		m_bDamage = true;
		m_Energy -= pow;
		
		if ( m_Energy <= 0.0f )
		{
			m_Energy = 0f;
			Die();
		}

		DamageEffect();
	}
	
	
	void DamageEffect()
	{
		float _value = 20;
		float _time = 0.5f;
		
		
		// The pitch snaps to 20 degrees first. ValueTo then eases the number from 20 back to 0
		// over 0.5 s, and onUpdateDamageEff applies each value to the sub group.
		m_CameraGroupSub.transform.localRotation =
			Quaternion.Euler(new Vector3(_value,0,0));
		
		iTween.ValueTo(m_CameraGroupSub,
			iTween.Hash(
			"onCompletetarget",gameObject,
			"onComplete","onCompleteDamageEff",
			"onUpdateTarget",gameObject,
			"onUpdate","onUpdateDamageEff",
			"from",_value,
			"to",0,
			"time",_time,
			"easetype",iTween.EaseType.easeOutElastic));
		
	}
	
	/// <summary>
	/// Ends with the rig exactly level, and clearing m_bDamage here closes the IsDamage window.
	/// </summary>
	void onCompleteDamageEff()
	{
		m_CameraGroupSub.transform.localRotation =
			Quaternion.identity;
		
		m_bDamage = false;
	}
	void onUpdateDamageEff(float v)
	{
		m_CameraGroupSub.transform.localRotation =
			Quaternion.Euler(v,0,0);
	}
	
	public bool IsAvoid(bool bLeft)
	{
		if ( bLeft ) {
			return m_bAvoidLeft;
		} else {
			return m_bAvoidRight;
		}
	}
	
	/// <summary>
	/// Kicks one gun sub-model up 4 local units and lets it fall back to 0 in 0.4 s with an
	/// exponential ease-in. A repeat call for a side that is still moving returns at once. The left
	/// gun is the default and is swapped only for the right side.
	/// </summary>
	public void PlayerAvoid(bool bLeft )
	{
		float _value = 4;
		
		GameObject gobj = m_ModelGunLeftSub;
		
		if ( bLeft )
		{
			if ( m_bAvoidLeft )
			{
				return;
			}
			m_bAvoidLeft = true;
		}
		else
		{
			if ( m_bAvoidRight )
			{
				return;
			}
			m_bAvoidRight = true;
			gobj = m_ModelGunRightSub;
		}
		
		gobj.transform.localPosition = new Vector3(0,_value,0);
			
		float _time = 0.4f;
		
		if ( bLeft )
		{
			iTween.MoveTo(gobj,
				iTween.Hash(
				"islocal",true,
				"onCompletetarget",gameObject,
				"onComplete","onCompleteGunAvoidLeft",
				"y",0,
				"time",_time,
				"easetype",iTween.EaseType.easeInExpo));		
		}
		else
		{
			iTween.MoveTo(gobj,
				iTween.Hash(
				"islocal",true,
				"onCompletetarget",gameObject,
				"onComplete","onCompleteGunAvoidRight",
				"y",0,
				"time",_time,
				"easetype",iTween.EaseType.easeInExpo));
		}
	}
	
	void onCompleteGunAvoidLeft()
	{
		m_bAvoidLeft = false;	
	}
	void onCompleteGunAvoidRight()
	{
		m_bAvoidRight = false;	
	}
	
	/// <summary>
	/// Valcan shots come straight from the Valcan muzzle. Regular shots get a random offset of up
	/// to ±0.5 on x and ±0.3 on y, turned by the gun's local rotation, and also fire the flare. If
	/// the muzzle object is missing, the player's own position is returned without the offset.
	/// </summary>
	public Vector3 GetBulletPos(bool bLeft,bool bValcan)
	{
		Vector3 vPos = transform.position;
		if ( bValcan )
		{
			if ( bLeft ) {
				if ( m_ValcanBulletPosLeft != null )
				{
					vPos = m_ValcanBulletPosLeft.transform.position;
				}
			} else {
				if ( m_ValcanBulletPosRight != null )
				{
					vPos = m_ValcanBulletPosRight.transform.position;
				}
			}
		}
		else
		{
			Vector3 dist = Vector3.zero;
			dist.x = Random.Range(-0.5f,0.5f);
			dist.y = Random.Range(-0.3f,0.3f);
			
			if ( bLeft )
			{
								
				dist = m_ModelGunLeft.transform.localRotation * dist;
				if ( m_BulletPosLeft != null )
				{
					vPos = m_BulletPosLeft.transform.position + dist;
				}
				FlareOn(bLeft);
			}
			else
			{
								
				dist = m_ModelGunRight.transform.localRotation * dist;
				if ( m_BulletPosRight != null )
				{
					vPos = m_BulletPosRight.transform.position + dist;
				}
				FlareOn(bLeft);
			}
		}
		
		return vPos;
	}
	
	/// <summary>
	/// Muzzle flash plus recoil: the gun sub-model jumps back 0.2–0.5 units on local z, keeps its x
	/// and y, and returns to 0 in 0.02 s.
	/// </summary>
	void FlareOn(bool bLeft)
	{
		if ( bLeft )
		{
			float len = Random.Range(0.2f,0.5f);
			
			m_GunFlareLeft.GetComponent<GunFlare>()
				.FlareOn();
			
			m_ModelGunLeftSub.transform.localPosition =
				new Vector3(
				m_ModelGunLeftSub.transform.localPosition.x,
				m_ModelGunLeftSub.transform.localPosition.y,
				-len);
			
			iTween.MoveTo(m_ModelGunLeftSub,
				iTween.Hash(
				"islocal",true,
				"z",0,
				"time",0.02f,
				"easetype",iTween.EaseType.linear));
					
		}
		else
		{
			float len = Random.Range(0.2f,0.5f);
			
			m_GunFlareRight.GetComponent<GunFlare>()
				.FlareOn();
			
			m_ModelGunRightSub.transform.localPosition =
				new Vector3(
				m_ModelGunRightSub.transform.localPosition.x,
				m_ModelGunRightSub.transform.localPosition.y,
				-len);
			
			iTween.MoveTo(m_ModelGunRightSub,
				iTween.Hash(
				"islocal",true,
				"z",0,
				"time",0.02f,
				"easetype",iTween.EaseType.linear));	
		}
	}
	
	void Update ()
	{
		
		
	}
}
