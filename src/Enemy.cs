/*
 * Drives one enemy craft: it can wait hidden for a delay, then fly through a list of relative
 * waypoints with iTween tweens. At the end of its path it either dives at one of GameFly's centre
 * positions to hurt the player or leaves for an end position, and is removed from GameFly's enemy
 * list either way. Init or SetSpeed must run after the enemy is placed, because both take the
 * current transform position as the path origin. In ranking mode Update only counts down the delay
 * and runs one arcing StartMove tween; otherwise EnemyShowProc, MoveProc and the
 * MovePos/onCompleteEnemyMove callbacks step through m_MoveList. Damage lowers m_Energy and jolts
 * m_ModelSubSub, which Update eases back, and calls Die once energy reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : MonoBehaviour {
	public GameObject m_Model = null;
	public GameObject m_ModelSub = null;
	public GameObject m_ModelSubSub = null;
	public GameObject m_ModelReal = null;

	public EnemySize m_EnemySize = EnemySize.LightSize;

	/// <summary>
	/// Scale for the ranking-mode arc: onUpdateEnemy multiplies m_CurvX and m_CurvY by it, so curvX
	/// 0.5 bends the path 0.5 * 30 = 15 units sideways at mid-flight.
	/// </summary>
	float m_Curv = 30.0f;
	float m_CurvX = 0.0f;
	float m_CurvY = 0.0f;

	private Texture2D m_ImgTargetAvoid;
	private Texture2D m_ImgBossEnergy;
	private Texture2D m_ImgBossEnergyBar;

	/// <summary>
	/// Waypoints stored as offsets from m_StartPos, filled by AddMove and walked in order through
	/// m_CurMove.
	/// </summary>
	List<CEnemyMove> m_MoveList = new List<CEnemyMove>();
	float m_MoveTime = 1.0f;
	/// <summary>
	/// Heading toward the latest movement step, set in onUpdateEnemyMove; Update turns the
	/// transform toward it when the enemy is not looking at a target.
	/// </summary>
	Quaternion m_Rot = Quaternion.identity;

	bool m_bAttack = true;

	/// <summary>
	/// Ranking mode swaps in m_EnergyForRanking before m_EnergyMax is captured, so the boss bar,
	/// gold and score, which are all derived from m_EnergyMax, use the swapped value.
	/// </summary>
	void Awake() {
		if (GameFly.m_bRankingMode) {
			m_Energy = m_EnergyForRanking;
		}
		m_EnergyMax = m_Energy;
		m_ImgTargetAvoid = GamePlay.m_GameFly.GetComponent<GameFly>().m_ImgTargetAvoid;
		m_ImgBossEnergy = GamePlay.m_GameFly.GetComponent<GameFly>().m_ImgBossEnergy;
		m_ImgBossEnergyBar = GamePlay.m_GameFly.GetComponent<GameFly>().m_ImgBossEnergyBar;
	}
	
	// Use this for initialization
	void Start () {
		// Plays the attached clip only when sound effects are enabled and a clip is assigned.
		if (GamePlay.m_bSetupSoundEff && this.audio != null && this.audio.clip != null) {
			this.audio.Play();
		}
	}

	/// <summary>
	/// Fraction of energy left, used to size the boss bar. The 0.1 floor on the divisor avoids a
	/// division by zero; energy 50 of max 200 gives 0.25.
	/// </summary>
	public float GetEnergyValue() {
		float max = m_EnergyMax;
		if (max < 0.1f) {
			max = 0.1f;
		}
		float v = m_Energy / max;
		return v;
	}

	int m_CurMove = 0;

	EnemyStyle m_Style = EnemyStyle.Line;
	public bool IsStyleAvoid() {
		if (m_Style == EnemyStyle.Avoid) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stays true until the first move tween completes; while it is true MovePos caps the move
	/// duration at 5 seconds.
	/// </summary>
	bool m_bStart = true;

	Vector3 m_StartPos = Vector3.zero;
	Vector3 m_TargetPos = Vector3.zero;

	float m_MoveSpeed = 1.0f;
	float m_AttackSpeed = 3.0f;
	/// <summary>
	/// Starts true, so that EnemyHide in Init or SetSpeed actually hides the enemy; EnemyShow and
	/// EnemyHide both return early when the state already matches.
	/// </summary>
	bool m_bShow = true;

	float m_AttackRate = 1.0f;
	
	bool m_bAvoidLeft = false;

	Vector3 m_EndPos = Vector3.zero;
	
	/// <summary>
	/// Sets up non-ranking flight. A positive delay hides the enemy until EnemyShowProc counts it
	/// down; a zero delay leaves it shown at once.
	/// </summary>
	public void Init(bool bBoss, EnemyStyle style, float dt,
	                 Vector3 endPos, float moveSpeed, bool bRandomSpeed,
	                 bool bLook, float rotate, float attack_rate, bool bAvoidLeft,
	                 float attackSpeed) {
		m_Style = style;

		m_bBoss = bBoss;
		if (bBoss) {
			// Bosses loop their waypoints forever, so path completion never leads them to MoveEnd.
			m_bLoopMove = true;
		}
	
		m_bAvoidLeft = bAvoidLeft;

		m_AttackRate = attack_rate;

		// Enemies that look at the player ignore the spin argument and use m_LookRotate instead.
		m_bLook = m_bLookPlayer;
		if (m_bLook) {
			rotate = 0.0f;
		}

		// A spin of 100 or more means a random spin: the integer Random.Range gives 100 to 199
		// degrees per second.
		if (rotate >= 100) {
			rotate = Random.Range(100, 200);
		}
		m_Rotate = rotate;
		if (m_bLook) {
			m_Rotate = m_LookRotate;
		}

		m_bRandomSpeed = bRandomSpeed;
		m_MoveSpeed = moveSpeed;

		m_AttackSpeed = attackSpeed;

		// Avoid-style enemies always get a delay of at least 0.1 s, so they start hidden and pass
		// through the check in EnemyShowProc. Their spin is fixed at 30 or -30 depending on the
		// side.
		if (IsStyleAvoid()) {
			if (dt < 0.1f) {
				dt = 0.1f;
			}
			if (m_bAvoidLeft) {
				m_Rotate = 30.0f;
			} else {
				m_Rotate = -30.0f;
			}
		}

		// Snapshot of the spawn position, which the waypoint offsets are added to in MoveSub.
		m_StartPos.Set(this.transform.position.x, this.transform.position.y, this.transform.position.z);
		m_EndPos.Set(endPos.x, endPos.y, endPos.z);
	
		m_DelayTime = dt;
		if (dt > 0.0f) {
			EnemyHide();
		}
	}

	public List<CEnemyMove> GetMoveList() {
		return m_MoveList;
	}
	/// <summary>
	/// Overwrites the first m_MoveList.Count entries of the caller's list with copies by inserting
	/// at i and removing the old entry that moved to i+1. The list must already hold at least that
	/// many entries, or RemoveAt throws.
	/// </summary>
	public void CloneMoveList(ref List<CEnemyMove> list) {
		for (int i = 0; i < m_MoveList.Count; i++) {
			CEnemyMove move = new CEnemyMove();
			m_MoveList[i].Clone(ref move);
			list.Insert(i, move);
			list.RemoveAt(i+1);
		}
	}

	public bool IsShow() {
		return m_bShow;
	}

	/// <summary>
	/// True when any other listed enemy is avoid-style and currently shown.
	/// </summary>
	bool IsHaveAvoidFlyShow() {
		for (int i = 0; i < GameFly.m_EnemyGameObjectList.Count; i++) {
			if (GameFly.m_EnemyGameObjectList[i] == this.gameObject) {
				continue;
			}
			if (GameFly.m_EnemyGameObjectList[i].GetComponent<Enemy>().IsStyleAvoid() &&
			    GameFly.m_EnemyGameObjectList[i].GetComponent<Enemy>().IsShow() ) {
				return true;
			}
		}
		return false;
	}

	void EnemyShowProc() {
		if (m_bShow) {
			return;
		}
		// The delay counts down only while the enemy is hidden. When it runs out while another
		// avoid-style enemy is visible, showing is retried 0.5 s later; this applies to every
		// enemy, not just avoid-style ones.
		if (m_DelayTime > 0) {
			m_DelayTime -= Time.deltaTime;
			if (m_DelayTime <= 0) {
				if (IsHaveAvoidFlyShow()) {
					m_DelayTime = 0.5f;
					return;
				}
				EnemyShow();
			}
		}
	}
	void EnemyShow() {
		if (m_bShow) {
			return;
		}
		m_bShow = true;
		if (IsStyleAvoid()) {
			Camera.main.GetComponent<GamePlay>().PlayWav(GamePlay.m_GameFly.GetComponent<GameFly>().m_WavSpeedZerius, true);
		}
		// The layer changes together with the model's active state, so the layer always matches
		// the enemy's visibility.
		this.gameObject.layer = LayerMask.NameToLayer("Enemy");
		m_Model.SetActive(true);
	}
	void EnemyHide() {
		if (!m_bShow) {
			return;
		}
		m_bShow = false;
		this.gameObject.layer = LayerMask.NameToLayer("Default");
		m_Model.SetActive(false);
	}

	/// <summary>
	/// p is an offset from the start position. Ease code 1 selects easeOutExpo, 2 selects
	/// easeInExpo, and any other value gives linear.
	/// </summary>
	public void AddMove(Vector3 p, int ease) {
		CEnemyMove move = new CEnemyMove();
		iTween.EaseType ease_type = iTween.EaseType.linear;
		if (ease == 1) {
			ease_type = iTween.EaseType.easeOutExpo;
		}
		if (ease == 2) {
			ease_type = iTween.EaseType.easeInExpo;
		}
		move.Set(p, ease_type);
		m_MoveList.Add(move);
		
	}

	/// <summary>
	/// Only runs in ranking mode, with a 1-in-10 chance (Random.Range(0,10) returns 0 to 9), and
	/// not while power mode is active.
	/// </summary>
	private void CreatePowerItem() {
		if (!GameFly.m_bRankingMode) {
			return;
		}
		if (Random.Range(0, 10) != 0) {
			return;
		}
		if (GamePlay.m_GameFly.GetComponent<GameFly>().IsPowerMode()) {
			return;
		}

		GameObject obj = (GameObject)Instantiate(GamePlay.m_GameFly.GetComponent<GameFly>().m_PrefabPowerItemPower);
		obj.transform.parent = GamePlay.m_GameFly.transform;
		obj.transform.position = this.transform.position;
	}
	private	void DropItem() {
		{
			// Gold is max energy divided by 100 with integer division and a floor of 1: 250 gives
			// 2, and 80 gives 0, raised to 1.
			int gold = (int)m_EnergyMax;
			gold /= 100;
			if (gold <= 0) {
				gold = 1;
			}
			GamePlay.m_GameFly.GetComponent<GameFly>().PlusGold(gold);
		}

		int coin = 1;
		int wav = 15;

		// Coin count depends on size: light 1, medium 5, heavy 10. The sound index is also chosen
		// by size.
		if (m_EnemySize == EnemySize.MediumSize) {
			coin = 5;
			wav = 17;
		}
		if (m_EnemySize == EnemySize.HeavySize) {
			coin = 10;
			wav = 18;
		}
		for (int i = 0; i < coin; i++) {
			GameObject obj = (GameObject)GameObject.Instantiate(GamePlay.m_GameFly.GetComponent<GameFly>().m_GetItemGold);
			obj.transform.parent = GamePlay.m_GameFly.transform;
			obj.transform.position = this.transform.position;
			obj.GetComponent<EffCoin>().SetN(i);
		}
		Camera.main.GetComponent<GamePlay>().PlayWav(GamePlay.m_GameFly.GetComponent<GameFly>().m_Wavs[wav], true);
	}

	bool m_bBoss = false;
	public bool IsBoss() {
		return m_bBoss;
	}

	public GameObject m_EffDestroy = null;

	bool m_bDie = false;
	/// <summary>
	/// The m_bDie guard makes repeat calls do nothing, so score, drops, mission check and removal
	/// happen only once.
	/// </summary>
	public void Die() {
		if (m_bDie) {
			return;
		}
		m_bDie = true;
		if (GameFly.m_bRankingMode) {
			int score = (int)m_EnergyMax;
			GameFly.m_Score += score;
		}
		m_Energy = 0.0f;
		this.DropItem();

		GamePlay.m_GameFly.GetComponent<GameFly>().MissionCheck(this.gameObject);

		GameFly.m_bCheckGameOver = true;

		// No death sound is played once the game is over. Light enemies use a different clip index
		// from the other sizes.
		if (!GamePlay.m_bGameOver) {
			int wav = 4;
			if (m_EnemySize == EnemySize.LightSize) {
				wav = 3;
			}
			Camera.main.GetComponent<GamePlay>().PlayWav(GamePlay.m_GameFly.GetComponent<GameFly>().m_Wavs[wav], true);
		}

		GameObject obj = (GameObject)Instantiate(m_EffDestroy);
		obj.transform.parent = GamePlay.m_GameFly.transform;
		obj.transform.position = this.transform.position;

		GameFly.RemoveEnemyGameObject(this.gameObject);
	}

	float m_BulletEffectTimeLeft = 0.0f;
	float m_BulletEffectTimeRight = 0.0f;
	/// <summary>
	/// Each gun side spawns at most one hit effect and sound per 0.05 s; Update advances both
	/// timers. The sound index is random, from 0 to 2.
	/// </summary>
	void BulletEffect(ValcanKind valcanKind, bool bLeft, Vector3 p) {
		if (m_bDie) {
			return;
		}

		if (bLeft) {
			if (m_BulletEffectTimeLeft < 0.05f) {
				return;
			}
			m_BulletEffectTimeLeft = 0.0f;
		} else {
			if (m_BulletEffectTimeRight < 0.05f) {
				return;
			}
			m_BulletEffectTimeRight = 0.0f;
		}

		GameObject obj = null;

		int wav = 0;
		
		if (obj == null) {
			obj = (GameObject)GameObject.Instantiate(GamePlay.m_GameFly.GetComponent<GameFly>().m_BulletEffect[0]);
		}
		if (obj != null) {
			obj.transform.parent = GamePlay.m_GameFly.transform;
			obj.transform.position = p;
		}
		
		wav = Random.Range(0, 3);
		
		Camera.main.GetComponent<GamePlay>().PlayWav(GamePlay.m_GameFly.GetComponent<GameFly>().m_Wavs[wav], false);
		
	}

	public bool m_bDamageZAxis = false;
	/// <summary>
	/// Returns true on the hit that leaves energy at zero or below. Returns false when play is not
	/// allowed or the enemy survives.
	/// </summary>
	public bool Damage(ValcanKind valcanKind, bool bLeft, Vector3 p, float pow) {
		if (!GameFly.IsPlayable()) {
			return false;
		}
		BulletEffect(valcanKind, bLeft, p);

		m_Energy -= pow;
		if (m_Energy <= 0.0f) {
			m_Energy = 0.0f;
			Die();
		
			return true;
		}

		// The jolt takes 10 to 20 degrees per axis, each with a random sign.
		float adder = 10.0f;
		float ax = Random.Range(adder, adder * 2.0f);
		if (Random.Range(0, 2) == 0) {
			ax = -ax;
		}
		float ay = Random.Range(adder, adder * 2.0f);
		if (Random.Range(0, 2) == 0) {
			ay = -ay;
		}
		float az = Random.Range(adder, adder * 2.0f);
		if (Random.Range(0, 2) == 0) {
			az = -az;
		}

		// In Z-axis mode only roll is kept, scaled to 6 to 12 degrees; otherwise only pitch and
		// yaw are used.
		if (m_bDamageZAxis) {
			ax = 0.0f;
			ay = 0.0f;
			az *= 0.6f;
		} else {
			az = 0.0f;
		}

		// The jolt is added to the current rotation, so quick hits stack; Update eases it back
		// toward identity at a rate of 10 * deltaTime.
		m_ModelSubSub.transform.localRotation = Quaternion.Euler(new Vector3(ax, ay, az)) * m_ModelSubSub.transform.localRotation;

		return false;
	}
	void onCompleteDamageEff() {
		m_Model.transform.localRotation = Quaternion.identity;
	}
	void onUpdateDamageEff(float v) {
		m_Model.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, v));
	}

	Vector3 m_CurPos = Vector3.zero;

	public float m_Energy = 1.0f;
	public float m_EnergyForRanking = 1.0f;
	float m_EnergyMax = 1.0f;

	/// <summary>
	/// Random 0 to 1, picked again for each move, that scales the sideways bulge in
	/// onUpdateEnemyMove.
	/// </summary>
	float m_Curve = 1.0f;
	
	/// <summary>
	/// Starts the next tween only when no tween is running (m_bProc), the path has not ended and
	/// there are waypoints.
	/// </summary>
	void MoveProc() {
		if (m_bEnd) {
			return;
		}
		if (m_MoveList.Count <= 0) {
			return;
		}
	
		if (m_bProc) {
			return;
		}
		MoveSub();
	}
	/// <summary>
	/// Avoid-style enemies skip their waypoints and go straight to an attack run.
	/// </summary>
	void MoveSub() {
		Vector3 p = m_StartPos + m_MoveList[m_CurMove].m_TargetPos;
		m_TargetPos.Set(p.x, p.y, p.z);
		if (IsStyleAvoid()) {
			MoveEnd(true);
			return;
		}
		MovePos(m_MoveList[m_CurMove].m_EaseType);
	}
	
	/// <summary>
	/// For non-avoid enemies, ra 0 targets the centre, 1 the left and 2 the right. Avoid enemies
	/// force ra to 0, so they take the left position when m_bAvoidLeft is set and the right
	/// otherwise.
	/// </summary>
	void MoveEnd(bool bAttack) {
		m_bAttack = bAttack;
		m_bEnd = true;
		if (bAttack) {
			m_TargetPos.Set(GameFly.m_CenterPos.x, GameFly.m_CenterPos.y, GameFly.m_CenterPos.z);
			int ra = Random.Range(0, 3);
			if (IsStyleAvoid() || ra > 0) {
				if (IsStyleAvoid()) {
					ra = 0;
				}
				m_TargetPos.Set(GameFly.m_CenterLeftPos.x, GameFly.m_CenterLeftPos.y, GameFly.m_CenterLeftPos.z);
				if ((ra == 0 && !m_bAvoidLeft) || ra == 2) {
					m_TargetPos.Set(GameFly.m_CenterRightPos.x, GameFly.m_CenterRightPos.y, GameFly.m_CenterRightPos.z);
				}
			}
		} else {
			m_TargetPos.Set(m_EndPos.x, m_EndPos.y, m_EndPos.z);
		}
		MovePos(iTween.EaseType.easeInCubic);
	}

	/// <summary>
	/// A negative speed gives 0. In random-speed mode the speed is used directly as seconds.
	/// Otherwise it is scaled by distance over the play-area width: speed 3, width 20 and distance
	/// 10 give 1.5 s. MovePos clamps the result afterwards.
	/// </summary>
	float GetMoveTime() {
		float speed = m_MoveSpeed;
		if (speed < 0.0f) {
			return 0.0f;
		}
		if (m_bRandomSpeed) {
			return speed;
		}
		float dist = GameFly.m_AreaLimitPosRight - GameFly.m_AreaLimitPosLeft;
		if (dist < 1.0f) {
			dist = 1.0f;
		}
		float v = Vector3.Distance(m_CurPos, m_TargetPos);
		v = v / dist;
		speed *= v;
		return speed;
	}
	
	bool m_bProc = false;
	void MovePos(iTween.EaseType ease = iTween.EaseType.linear) {
		m_bProc = true;
		// The current position becomes the start point of the lerp in onUpdateEnemyMove.
		m_CurPos.Set(this.transform.position.x, this.transform.position.y, this.transform.position.z);
		RecalcTargetPos();

		m_Curve = Random.Range(0.0f, 1.0f);
		float dt = GetMoveTime();
		if (m_bStart) {
			if (dt > 5.0f) {
				dt = 5.0f;
			}
		}
		// Every move lasts at least 1.2 s for light enemies and 1.5 s for the others.
		if (m_EnemySize == EnemySize.LightSize) {
			if (dt < 1.2f) {
				dt = 1.2f;
			}
		} else {
			if (dt < 1.5f) {
				dt = 1.5f;
			}
		}
		// The attack run overrides the steps above with 0.5 to 1.0 s (0.5 to 0.7 s for light
		// enemies), multiplied by 1.1 from stage 10 onward and by 1.3 before; 0.6 s becomes 0.78 s
		// before stage 10.
		if (m_bEnd && m_bAttack) {
			dt = Random.Range(0.5f, 1.0f);
			if (m_EnemySize == EnemySize.LightSize) {
				dt = Random.Range(0.5f, 0.7f);
			}
			if (GameFly.m_Stage >= 10) {
				dt *= 1.1f;
			} else {
				dt *= 1.3f;
			}
		}

		// iTween calls the named methods by message, with a value going from 0 to 1 over dt.
		iTween.ValueTo(this.gameObject, iTween.Hash(
			"onComplete", "onCompleteEnemyMove",
			"onCompletetarget", gameObject,
			"onUpdate", "onUpdateEnemyMove",
			"onUpdateTarget", gameObject,
			"from", 0,
			"to", 1,
			"time", dt,
			"easetype", ease
			)
		);
	}

	/// <summary>
	/// Clamps the target into the normalised screen rectangle defined by GameFly's target fields.
	/// The target is projected back to the world only when it was clamped, using the z depth from
	/// WorldToScreenPoint so the camera distance is kept. This step is skipped for final runs.
	/// </summary>
	void RecalcTargetPos() {
		if (m_bEnd) {
			return;
		}
		Vector3 p = Camera.main.WorldToScreenPoint(m_TargetPos);
		float w = Screen.width;
		if (w < 1.0f) {
			w = 1.0f;
		}
		float h = Screen.height;
		if (h < 1.0f) {
			h = 1.0f;
		}
		p.x /= w;
		p.y /= h;
	
		bool bOut = false;
		if (p.x < GameFly.m_TargetScrX) {
			p.x = GameFly.m_TargetScrX;
			bOut = true;
		}
		if (p.x > GameFly.m_TargetScrX + GameFly.m_TargetScrXL) {
			p.x = GameFly.m_TargetScrX + GameFly.m_TargetScrXL;
			bOut = true;
		}
		if (p.y < GameFly.m_TargetScrY) {
			p.y = GameFly.m_TargetScrY;
			bOut = true;
		}
		if (p.y > GameFly.m_TargetScrY + GameFly.m_TargetScrYL) {
			p.y = GameFly.m_TargetScrY + GameFly.m_TargetScrYL;
			bOut = true;
		}
		if (bOut) {
			p.x *= Screen.width;
			p.y *= Screen.height;
			m_TargetPos = Camera.main.ScreenToWorldPoint(p);
		}
	}
	/// <summary>
	/// A rate at or above 1 always attacks and one at or below 0 never does. Otherwise the
	/// percentage, truncated and capped at 99, is compared with a random 0 to 99: a rate of 0.35
	/// attacks 35% of the time.
	/// </summary>
	bool IsAttack() {
		if (m_AttackRate >= 1.0f) {
			return true;
		}
		if (m_AttackRate <= 0.0f) {
			return false;
		}
		
		float f = m_AttackRate * 100.0f;
		int fi = (int)f;
		if (fi < 0) {
			fi = 0;
		}
		if (fi > 99) {
			fi = 99;
		}
		
		int ri = Random.Range(0, 100);
		if (ri < fi) {
			return true;
		}
		return false;
	}

	public float m_Power = 0.1f;
	/// <summary>
	/// Snaps the enemy to the exact target. At the end of the path, an attack hurts the player
	/// unless an avoid-style enemy is dodged on its side, and then the enemy is removed. Otherwise
	/// it advances the waypoint; after the last one it wraps to 0, and non-looping enemies start
	/// MoveEnd. Clearing m_bProc lets MoveProc start the next tween on the next frame.
	/// </summary>
	void onCompleteEnemyMove() {
		m_bStart = false;
		m_bProc = false;
		this.transform.position = m_TargetPos;
		if (m_bEnd) {
			if (m_bAttack) {
				bool bFlag = true;
				if (IsStyleAvoid() && GameFly.m_Player.GetComponent<Player>().IsAvoid(m_bAvoidLeft)) {
					bFlag = false;
				}
				if (bFlag) {
					GameFly.m_Player.GetComponent<Player>().Damage(m_Power, this.gameObject);
				}
			}
			GameFly.RemoveEnemyGameObject(this.gameObject);
		} else {
			m_CurMove++;
			if (m_CurMove >= m_MoveList.Count) {
				m_CurMove = 0;
				if (!m_bLoopMove) {
					MoveEnd(IsAttack());
				}
			}
		}
	}

	bool m_bEnd = false;

	bool m_bLook = false;
	public bool m_bLookPlayer = false;
	public float m_LookRotate = 0.0f;
	float m_Rotate = 0.0f;

	Vector3 m_DamageVel = Vector3.zero;
	/// <summary>
	/// Linear interpolation plus a sideways sine bulge that peaks halfway, with amplitude 30 *
	/// m_Curve (at least 1), mirrored when moving left. With m_Curve 0.5 the bulge is 15 units at v
	/// = 0.5.
	/// </summary>
	void onUpdateEnemyMove(float v) {
		m_MoveV = v;
		Vector3 p = Vector3.Lerp(m_CurPos, m_TargetPos, v);
		v *= 180.0f;
		float ss = Mathf.Sin(v * Mathf.Deg2Rad);

		float curv = 30.0f;
		float curveV = curv * m_Curve;
		if (curveV < 1.0f) {
			curveV = 1.0f;
		}
		ss *= curveV;
		if (m_TargetPos.x < m_CurPos.x) {
			ss = -ss;
		}
		p.x += ss;

		Vector3 dir = p - this.transform.position;
		dir.y = 0.0f;
		if (dir.x != 0.0f || dir.z != 0.0f) {
			dir.Normalize();
			// Normalize yields zero for a very small step, so the check is repeated before
			// LookRotation.
			if (dir.x != 0.0f || dir.z != 0.0f) {
				m_Rot = Quaternion.LookRotation(dir);
			}
		}
		
		this.transform.position = p;
	}

	float m_MoveV = 0.0f;

	bool m_bRandomSpeed = false;

	/// <summary>
	/// Sets up ranking-mode flight: t is the flight time, the curv values bend the arc, and the
	/// target is the centre, left or right position with equal chance. A positive delay hides the
	/// enemy until MoveProcRank; otherwise it starts at once.
	/// </summary>
	public void SetSpeed(float dt, float t, float curvX, float curvY) {
		m_StartPos.Set(this.transform.position.x, this.transform.position.y, this.transform.position.z);
		
		m_DelayTime = dt;
		
		m_MoveTime = t;
		
		m_TargetPos.Set(GameFly.m_CenterPos.x, GameFly.m_CenterPos.y, GameFly.m_CenterPos.z);
		int ra = Random.Range(0, 3);
		if (ra == 1) {
			m_TargetPos.Set(GameFly.m_CenterLeftPos.x, GameFly.m_CenterLeftPos.y, GameFly.m_CenterLeftPos.z);
		}
		if (ra == 2) {
			m_TargetPos.Set(GameFly.m_CenterRightPos.x, GameFly.m_CenterRightPos.y, GameFly.m_CenterRightPos.z);
		}
		
		m_CurvX = curvX;
		m_CurvY = curvY;
		
		if (m_DelayTime > 0.0f) {
			EnemyHide();
		} else {
			StartMove();
		}
	}

	void StartMove() {
		iTween.ValueTo(this.gameObject, iTween.Hash(
			"from", 0,
			"to", 1,
			"onCompletetarget", gameObject,
			"onUpdatetarget", gameObject,
			"onUpdate", "onUpdateEnemy",
			"onComplete", "onCompleteEnemy",
			"time", m_MoveTime,
			"easetype", iTween.EaseType.linear
			)
		);
	}

	/// <summary>
	/// Arc on both x and y scaled by m_CurvX and m_CurvY times m_Curv. The enemy faces its next
	/// point before moving, and m_ModelSub banks by -curvX * 45 * v degrees, so curvX 1 ends rolled
	/// -45 degrees.
	/// </summary>
	void onUpdateEnemy(float v) {
		m_MoveV = v;
		float av = v * 180.0f;
		float ss = Mathf.Sin(av * Mathf.Deg2Rad);
		float xv = m_CurvX * ss;
		xv *= m_Curv;
		float yv = m_CurvY * ss;
		yv *= m_Curv;
		
		Vector3 p = Vector3.Lerp(m_StartPos, m_TargetPos, v);
		p += new Vector3(xv, yv, 0.0f);
		this.transform.LookAt(p);
		
		this.transform.position = p;

		xv = v * (-m_CurvX) * 45.0f;
		Quaternion qt = Quaternion.Euler(new Vector3(0.0f, 0.0f, xv));
		m_ModelSub.transform.localRotation = qt;
	}
	/// <summary>
	/// Unlike the non-ranking path, there is no attack roll and no dodge check: every finished run
	/// damages the player.
	/// </summary>
	void onCompleteEnemy() {
		this.transform.position = m_TargetPos;
		GameFly.m_Player.GetComponent<Player>().Damage(m_Power, this.gameObject);
		GameFly.RemoveEnemyGameObject(this.gameObject);
	}
	
	/// <summary>
	/// Shows the enemy and starts its single tween once the delay expires; ranking mode does not
	/// use the avoid-style check in EnemyShowProc.
	/// </summary>
	void MoveProcRank() {
		if (m_DelayTime > 0) {
			m_DelayTime -= Time.deltaTime;
			if (m_DelayTime <= 0) {
				EnemyShow();
				StartMove();
			}
		}
	}
	
	float m_DelayTime = 0.0f;
	
	bool m_bLoopMove = false;
	
	// Update is called once per frame
	void Update () {
		// Runs in both modes: hit-effect throttles and the jolt recovery.
		m_BulletEffectTimeLeft += Time.deltaTime;
		m_BulletEffectTimeRight += Time.deltaTime;
		m_ModelSubSub.transform.localRotation = Quaternion.Lerp(m_ModelSubSub.transform.localRotation, Quaternion.identity, Time.deltaTime * 10.0f);

		if (GameFly.m_bRankingMode) {
			MoveProcRank();
			return;
		}

		EnemyShowProc();
		if (m_bShow) {
			// Spins m_ModelSub about z at m_Rotate degrees per second.
			if (m_Rotate != 0.0f) {
				m_ModelSub.transform.Rotate(new Vector3(0.0f, 0.0f, m_Rotate * Time.deltaTime));
			}

			MoveProc();
		
			// Non-avoid enemies on an attack run always face their target.
			bool bLook = m_bLook;
			if (!IsStyleAvoid()) {
				if (m_bEnd) {
					if (m_bAttack) {
						bLook = true;
					}
				}
			}
		
			if (bLook) {
				Vector3 p = GameFly.m_CenterPos;
				if (m_bEnd && m_bAttack) {
					p = m_TargetPos;
				}
				// LookAt is applied only while GameFly's centre z is more than 5 units below the
				// enemy's z.
				if (GameFly.m_CenterPos.z < transform.position.z - 5.0f) {
					this.transform.LookAt(p);
				}
			} else {
				transform.rotation = Quaternion.Lerp(transform.rotation, m_Rot, Time.deltaTime * 8.0f);
			}
		}
	}

	/// <summary>
	/// Uses a virtual GUI space scaled by GamePlay's scale fields. The boss fill is 590 wide times
	/// the energy fraction (295 at half energy), drawn at offset (10,7) inside the 610x32 frame.
	/// </summary>
	void DrawMyGUI() {
		float SX = GamePlay.m_MyGUIScaleXL;
		float SY = GamePlay.m_MyGUIScaleYL;

		if (m_bShow) {
			float dx = 0.0f;
			float dy = 0.0f;
			float w = 10.0f;
			float h = 10.0f;

			if (IsBoss()) {
				dx = 350.0f;
				dy = 136.0f;
				w = 590.0f;
				h = 18.0f;
				w *= GetEnergyValue();
				if (w > 0.0f) {
					GUI.DrawTexture(new Rect(dx + 10.0f, dy + 7.0f, w, h), m_ImgBossEnergy, ScaleMode.ScaleAndCrop);
				}
				h = 32.0f;
				w = 610.0f;
				GUI.DrawTexture(new Rect(dx, dy, w, h), m_ImgBossEnergyBar, ScaleMode.StretchToFill);
			}

			// The marker is drawn only when GamePlay.IsMyOnTime(0.1f) is true. Screen y is flipped
			// because GUI y grows downward, and the 240x240 marker is centred on the enemy.
			if (IsStyleAvoid()) {
				if (!GamePlay.IsMyOnTime(0.1f)) {
					return;
				}

				Vector3 p = Camera.main.WorldToScreenPoint(transform.position);
				float scrX = Screen.width;
				if (scrX < 1.0f) {
					scrX = 1.0f;
				}
				float scrY = Screen.height;
				if (scrY < 1.0f) {
					scrY = 1.0f;
				}
				p.x /= scrX;
				p.y /= scrY;
				dx = p.x * SX;
				dy = (1.0f - p.y) * SY;
				w = 240.0f;
				h = 240.0f;
				GUI.DrawTexture(new Rect(dx - w * 0.5f, dy - h * 0.5f, w, h), m_ImgTargetAvoid);
			}
		}
	}
}
