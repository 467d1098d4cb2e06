/*
 * Runs one stage of play. Start copies the chosen stage into m_PlayStage, picks the mission from
 * it, then builds the map, the player under the main camera and the mission bar, and opens
 * GamePlay's UI door. Update waits until GamePlay.m_bRoundStart is set and the game is not over,
 * starts the round once, and then each frame moves the map speed, reads Escape, fires at touches,
 * spawns waves, refreshes the mission text and gauge, and checks for a win or loss. The enemy and
 * missile lists are static, so Enemy and Missile objects reach them through the static methods.
 * GameOver sets GamePlay's result, unlocks the next stage, banks gold, saves and shows the score
 * two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Play controller on the "GameFly" object that a stage runs on: sets the stage's mission, creates the
/// player and the enemy waves, fires the guns at the touched enemies, and ends the round with a win or
/// a loss.
/// </summary>
public class GameFly : MonoBehaviour
{
	/// <summary>
	/// Host sizes GamePlay's plane and valcan image arrays from the first two values; the last
	/// playable stage index is m_MaxStage - 1, so 49.
	/// </summary>
	public static int m_MaxPlayerKind = 8;
	public static int m_MaxValcanKind = 10;
	public static int m_MaxStage = 50;

	/// <summary>
	/// m_SelectedPlayer indexes m_PrefabPlayers and GamePlay's per-player tables; m_SelectedValcan
	/// indexes the valcan tables and prefabs.
	/// </summary>
	public static int m_SelectedPlayer = 0;
	public static int m_SelectedValcan = 0;
	/// <summary>
	/// m_Stage is the stage to play next and GameOver may advance it; m_PlayStage is fixed at Start
	/// for the whole round.
	/// </summary>
	public static int m_Stage = 0;
	public static int m_PlayStage = 0;
	public static int m_UnlockStage = 0;

	public static bool m_bRankingMode = false;
	/// <summary>
	/// PlayDamageEff sets this and Update clears it before running CheckGameOver, so a hit is
	/// checked on the next playing frame.
	/// </summary>
	public static bool m_bCheckGameOver = false;
	public static GameMission m_GameMission = GameMission.EnemyKill;
	public static float m_MissionTimeTarget = 0.0f;
	public static float m_PlayTime = 0.0f;
	public static int m_Score = 0;
	public static float m_CardDefenseValue = 0.0f;

	public static GameObject m_Player = null;
	/// <summary>
	/// Start does not clear these lists; CreateEnemy adds enemies, RemoveEnemyGameObject and
	/// DestroyMissile take them out.
	/// </summary>
	public static List<GameObject> m_EnemyGameObjectList = new List<GameObject>();
	public static List<GameObject> m_MissileList = new List<GameObject>();

	// 적과 미사일이 쓰는 위치: 플레이어 중심과 좌우 총, 적 영역의 좌우 끝
	public static Vector3 m_CenterPos = Vector3.zero;
	/// <summary>
	/// SetCenterPos rewrites these every playing frame.
	/// </summary>
	public static Vector3 m_CenterLeftPos = Vector3.zero;
	public static Vector3 m_CenterRightPos = Vector3.zero;
	public static float m_AreaLimitPosLeft = 0.0f;
	public static float m_AreaLimitPosRight = 0.0f;

	// 적이 머무는 화면 영역 (0..1) 과 카메라로부터의 깊이
	public static float m_TargetScrX = 0.1f;
	/// <summary>
	/// Enemy depth is drawn from m_TargetScrZ to m_TargetScrZ + m_TargetScrZL, so 60 to 100 by
	/// default.
	/// </summary>
	public static float m_TargetScrY = 0.35f;
	public static float m_TargetScrZ = 60.0f;
	public static float m_TargetScrXL = 0.8f;
	public static float m_TargetScrYL = 0.5f;
	public static float m_TargetScrZL = 40.0f;

	/// <summary>
	/// Set by SetSpeed and read by FlySpeedProc: base speed, extra speed in power mode, and easing
	/// rate per second.
	/// </summary>
	static float m_FlySpeed = 0.0f;
	static float m_FlySpeedBooster = 0.0f;
	static float m_FlySpeedVel = 0.0f;

	public GameObject[] m_PrefabPlayers;
	/// <summary>
	/// Indexed by (int)EnemySize.
	/// </summary>
	public GameObject[] m_PrefabEnemies;	// EnemySize 순서
	public GameObject m_PrefabBoss;
	public GameObject m_PrefabBullet;
	/// <summary>
	/// Indexed by m_SelectedValcan.
	/// </summary>
	public GameObject[] m_PrefabValcanBullets;
	public GameObject m_PrefabMissile;
	public GameObject m_PrefabMissionBar;
	public GameObject[] m_PrefabMaps;
	public GameObject m_PlayUI;
	public PlayerGage m_PlayerGage;

	public AudioClip[] m_Wavs;
	public AudioClip m_WavSpeedZerius;
	public AudioClip m_WavPowerItemPower;
	public AudioClip m_WavPowerItemHealth;
	public GameObject m_PrefabPowerItemPower;
	public GameObject m_GetItemGold;
	public GameObject[] m_BulletEffect;
	public Texture2D m_ImgTargetAvoid;
	public Texture2D m_ImgBossEnergy;
	public Texture2D m_ImgBossEnergyBar;
	public GUIText m_TextMissionValue;

	private GameObject m_Map;
	private bool m_bRoundStarted = false;
	private int m_KillCount = 0;
	private int m_MissionKillTarget = 0;
	private bool m_bBossKilled = false;
	private bool m_bBossOut = false;
	private int m_Wave = 0;
	private float m_WaveWait = 0.0f;
	private float m_GunTime = 0.0f;
	private float m_ValcanTime = 0.0f;
	/// <summary>
	/// Grows by one per Shoot and is passed to each Bullet.
	/// </summary>
	private int m_BulletCount = 0;
	/// <summary>
	/// m_Power fills through PlusPower; m_PowerModeTime counts down in Update, and power mode lasts
	/// while it is above zero.
	/// </summary>
	private float m_Power = 0.0f;
	private float m_PowerModeTime = 0.0f;

	void Start()
	{
		// m_PlayStage must be set before SetMission, which reads it.
		m_PlayStage = m_Stage;
		m_Score = 0;
		m_PlayTime = 0.0f;
		m_bCheckGameOver = false;
		SetMission();

		// The camera is reset before the player is parented to it, so the player starts at the
		// camera's origin.
		Camera.main.transform.localPosition = Vector3.zero;
		Camera.main.transform.localRotation = Quaternion.identity;

		// The map cycles by stage: with 5 map prefabs, stage 7 uses map 2.
		m_Map = (GameObject)Instantiate(m_PrefabMaps[m_PlayStage % m_PrefabMaps.Length]);
		m_Map.transform.parent = transform;

		// SetCenterPos reads m_Player, so CreatePlayer must run first.
		CreatePlayer();
		SetCenterPos();
		ShowMissionValue();
		ShowPlayUI(false, false);

		GameObject missionBar = (GameObject)Instantiate(m_PrefabMissionBar);
		missionBar.transform.parent = transform;

		Camera.main.GetComponent<GamePlay>().UIDoorOpen();
	}

	//스테이지 번호로 미션 결정: 5 스테이지마다 보스, 그 사이에 버티기
	void SetMission()
	{
		m_GameMission = GameMission.EnemyKill;
		if (m_bRankingMode)
		{
			m_GameMission = GameMission.Ranking;
		}
		else if ((m_PlayStage % 5) == 4)
		{
			m_GameMission = GameMission.BossKill;
		}
		else if ((m_PlayStage % 5) == 2)
		{
			m_GameMission = GameMission.Survive;
		}

		// Stage 7 needs 17 kills, or 37 seconds in a survive round.
		m_MissionKillTarget = 10 + m_PlayStage;
		m_MissionTimeTarget = 30.0f + m_PlayStage;
	}

	void CreatePlayer()
	{
		m_Player = (GameObject)Instantiate(m_PrefabPlayers[m_SelectedPlayer]);
		// As a child of the camera, the player moves with it.
		m_Player.transform.parent = Camera.main.transform;
		m_Player.transform.localPosition = Vector3.zero;
		m_Player.transform.localRotation = Quaternion.identity;

		Player player = m_Player.GetComponent<Player>();
		player.Init();
		player.m_ValcanLeft.GetComponent<Valcan>().SetGunFlareAngle(true);
		player.m_ValcanRight.GetComponent<Valcan>().SetGunFlareAngle(false);
	}

	public static void SetSpeed(float speed, float speedBooster, float speedVel)
	{
		m_FlySpeed = speed;
		m_FlySpeedBooster = speedBooster;
		m_FlySpeedVel = speedVel;
	}

	Vector3 ScrToWorld(float x, float y, float z)
	{
		// x and y are fractions of the screen, so 1.1 lies a tenth of the width past the right
		// edge; z is depth from the camera.
		return Camera.main.ScreenToWorldPoint(new Vector3(x * Screen.width, y * Screen.height, z));
	}

	void SetCenterPos()
	{
		Player player = m_Player.GetComponent<Player>();
		m_CenterPos = m_Player.transform.position;
		m_CenterLeftPos = player.m_ModelGunLeft.transform.position;
		m_CenterRightPos = player.m_ModelGunRight.transform.position;

		// The middle of the enemy band: 60 + 40 * 0.5 = 80.
		float z = m_TargetScrZ + m_TargetScrZL * 0.5f;
		m_AreaLimitPosLeft = ScrToWorld(0.0f, 0.5f, z).x;
		m_AreaLimitPosRight = ScrToWorld(1.0f, 0.5f, z).x;
	}

	public float GetPlayerZFromCamera()
	{
		// The player's depth along the camera's view direction.
		return Vector3.Dot(m_Player.transform.position - Camera.main.transform.position, Camera.main.transform.forward);
	}

	public static bool IsPlayable()
	{
		return GamePlay.m_GameFly != null && GamePlay.m_bRoundStart && !GamePlay.m_bGameOver;
	}

	public static bool IsGameEnding()
	{
		// True only for a win on stage 49 outside ranking mode.
		return !m_bRankingMode && GamePlay.m_GameResult == GameResult.Win && m_PlayStage == m_MaxStage - 1;
	}

	public void ShowPlayUI(bool bShow, bool bAni)
	{
		m_PlayUI.SetActive(bShow);
		if (bShow && bAni)
		{
			// The play UI slides up from 0.2 below its place over half a second.
			m_PlayUI.transform.localPosition = new Vector3(0.0f, -0.2f, 0.0f);
			iTween.MoveTo(m_PlayUI, iTween.Hash("islocal", true, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
		}
	}

	void RoundStart()
	{
		// The flag keeps RoundStart to one call per GameFly.
		m_bRoundStarted = true;
		Camera.main.GetComponent<GamePlay>().GetGamePlayStartTime();
		m_Map.GetComponent<Map>().UVStart();
	}

	void Update()
	{
		if (GamePlay.m_bGameOver || !GamePlay.m_bRoundStart)
		{
			return;
		}
		if (!m_bRoundStarted)
		{
			RoundStart();
		}

		m_PlayTime += Time.deltaTime;
		// The timer keeps falling below zero; only its sign matters.
		m_PowerModeTime -= Time.deltaTime;

		SetCenterPos();
		FlySpeedProc();
		GameStopKey();
		FireProc();
		WaveProc();
		ShowMissionValue();
		m_PlayerGage.SetGage(m_Player.GetComponent<Player>().GetEnergyValue());

		if (m_bCheckGameOver || m_GameMission == GameMission.Survive)
		{
			m_bCheckGameOver = false;
			CheckGameOver();
		}
	}

	//맵 속도는 부스터 포함 목표 속도로 m_FlySpeedVel 만큼씩 다가간다
	void FlySpeedProc()
	{
		Map map = m_Map.GetComponent<Map>();
		float speed = m_FlySpeed;
		if (IsPowerMode())
		{
			speed += m_FlySpeedBooster;
		}
		// With a rate of 2 and a 0.02 s frame, the step is 0.04; a gap of 0.03 snaps straight to
		// the target.
		float v = m_FlySpeedVel * Time.deltaTime;
		if (Mathf.Abs(speed - map.m_Speed) < v)
		{
			map.m_Speed = speed;
		}
		else if (map.m_Speed < speed)
		{
			map.m_Speed += v;
		}
		else
		{
			map.m_Speed -= v;
		}
	}

	//플레이 중 Escape: 일시정지하고 중지를 묻는다
	void GameStopKey()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !Camera.main.GetComponent<GamePlay>().IsMsgBoxOn())
		{
			// With timeScale at 0, every Time.deltaTime-driven timer here stops; the message box
			// check keeps a second box from opening.
			Time.timeScale = 0.0f;
			Camera.main.GetComponent<GamePlay>().CreateMsgBox(17, false, "MsgBox_GameStop");
		}
	}

	public void GameStop()
	{
		// Ends the round as a loss only if it is not over already.
		if (!GamePlay.m_bGameOver)
		{
			GameOver(GameResult.Lose);
		}
	}

	void FireProc()
	{
		// Cooldowns still run while a message box is up, so firing resumes at once after it
		// closes.
		m_GunTime -= Time.deltaTime;
		m_ValcanTime -= Time.deltaTime;

		if (Camera.main.GetComponent<GamePlay>().IsMsgBoxOn())
		{
			return;
		}

		Vector3 pos = Vector3.zero;
		for (int c = 0; c < MyExButton.GetMyTouchCount(); c++)
		{
			if (MyExButton.IsTouchStart(c, ref pos) || MyExButton.IsTouchOn(c, ref pos))
			{
				Fire(pos);
			}
		}
	}

	//화면 왼쪽 터치는 왼쪽 총, 오른쪽 터치는 오른쪽 총. 발칸은 남은 수만큼 함께 쏜다
	void Fire(Vector3 scrPos)
	{
		bool bLeft = scrPos.x < Screen.width * 0.5f;
		GameObject target = GetTouchedEnemy(scrPos);
		// With no enemy touched, the shot aims at the far edge of the enemy band, depth 100.
		Vector3 targetPos = Camera.main.ScreenToWorldPoint(new Vector3(scrPos.x, scrPos.y, m_TargetScrZ + m_TargetScrZL));
		if (target != null)
		{
			targetPos = target.transform.position;
		}
		Player player = m_Player.GetComponent<Player>();

		if (m_GunTime <= 0.0f)
		{
			// Damage goes to the touched enemy at once; the bullet itself only carries the target
			// position.
			m_GunTime = GamePlay.m_PlayerCoolTime[m_SelectedPlayer];
			Shoot(m_PrefabBullet, player.GetBulletPos(bLeft, false), bLeft, targetPos, false);
			if (target != null)
			{
				target.GetComponent<Enemy>().Damage(ValcanKind.Normal, bLeft, targetPos, GetPower(GamePlay.m_PlayerPower[m_SelectedPlayer]));
			}
		}

		if (m_ValcanTime <= 0.0f && GamePlay.m_BuyValcanCount[m_SelectedValcan] > 0)
		{
			m_ValcanTime = GamePlay.m_ValcanCoolTime[m_SelectedValcan];
			--GamePlay.m_BuyValcanCount[m_SelectedValcan];

			GameObject valcan = player.m_ValcanRight;
			if (bLeft)
			{
				valcan = player.m_ValcanLeft;
			}
			valcan.GetComponent<Valcan>().ShootOn();

			float power = GetPower(GamePlay.m_ValcanPower[m_SelectedValcan]);
			// The valcan kind is one past the selected index, so index 0 gives (ValcanKind)1.
			ValcanKind kind = (ValcanKind)(m_SelectedValcan + 1);
			if (kind == ValcanKind.Seeker)
			{
				GameObject missile = (GameObject)Instantiate(m_PrefabMissile, player.GetBulletPos(bLeft, true), Quaternion.identity);
				missile.transform.parent = transform;
				missile.GetComponent<Missile>().m_Pow = power;
				missile.GetComponent<Missile>().SetMissileTarget(bLeft, target);
				// Listed so RemoveEnemyGameObject can tell the missile when its target goes.
				m_MissileList.Add(missile);
			}
			else
			{
				Shoot(m_PrefabValcanBullets[m_SelectedValcan], player.GetBulletPos(bLeft, true), bLeft, targetPos, true);
				if (target != null)
				{
					target.GetComponent<Enemy>().Damage(kind, bLeft, targetPos, power);
				}
			}
		}
	}

	void Shoot(GameObject prefab, Vector3 pos, bool bLeft, Vector3 targetPos, bool bValcan)
	{
		GameObject obj = (GameObject)Instantiate(prefab, pos, Quaternion.identity);
		obj.transform.parent = transform;
		++m_BulletCount;
		obj.GetComponent<Bullet>().SetBullet(bLeft, targetPos, false, new RaycastHit(), m_BulletCount, bValcan);
		// A bullet lasts one second at most.
		Destroy(obj, 1.0f);
	}

	//터치 위치에서 화면 높이의 10% 안에 있는 가장 가까운 적
	GameObject GetTouchedEnemy(Vector3 scrPos)
	{
		GameObject found = null;
		// Only enemies within a tenth of the screen height count: 108 pixels on a 1080-high
		// screen.
		float best = Screen.height * 0.1f;
		for (int i = 0; i < m_EnemyGameObjectList.Count; i++)
		{
			if (!m_EnemyGameObjectList[i].GetComponent<Enemy>().IsShow())
			{
				continue;
			}
			Vector3 p = Camera.main.WorldToScreenPoint(m_EnemyGameObjectList[i].transform.position);
			// A negative or zero z means the enemy is behind the camera.
			if (p.z <= 0.0f)
			{
				continue;
			}
			float d = Vector3.Distance(new Vector3(p.x, p.y, 0.0f), new Vector3(scrPos.x, scrPos.y, 0.0f));
			if (d < best)
			{
				best = d;
				found = m_EnemyGameObjectList[i];
			}
		}
		return found;
	}

	public GameObject GetMissileTarget()
	{
		GameObject found = null;
		// The nearest shown enemy to the player, with no distance limit; null when none is shown.
		float best = 0.0f;
		for (int i = 0; i < m_EnemyGameObjectList.Count; i++)
		{
			if (!m_EnemyGameObjectList[i].GetComponent<Enemy>().IsShow())
			{
				continue;
			}
			float d = Vector3.Distance(m_EnemyGameObjectList[i].transform.position, m_CenterPos);
			if (found == null || d < best)
			{
				best = d;
				found = m_EnemyGameObjectList[i];
			}
		}
		return found;
	}

	public void DestroyMissile(GameObject missile)
	{
		m_MissileList.Remove(missile);
		Destroy(missile);
	}

	public static void RemoveEnemyGameObject(GameObject enemy)
	{
		// The enemy leaves the list before missiles are told, so no new missile picks it up.
		m_EnemyGameObjectList.Remove(enemy);
		for (int i = 0; i < m_MissileList.Count; i++)
		{
			m_MissileList[i].GetComponent<Missile>().TargetDestroyed(enemy);
		}
		Destroy(enemy);
	}

	//파워 아이템 10개로 10초간 공격력 2배
	public void PlusPower(float v)
	{
		m_Power += v;
		// Reaching 1 resets m_Power to 0, dropping any surplus: 0.95 plus 0.1 leaves 0, not 0.05.
		if (m_Power >= 1.0f)
		{
			m_Power = 0.0f;
			m_PowerModeTime = 10.0f;
		}
	}

	public bool IsPowerMode()
	{
		return m_PowerModeTime > 0.0f;
	}

	float GetPower(float power)
	{
		if (IsPowerMode())
		{
			return power * 2.0f;
		}
		return power;
	}

	public void PlusGold(int gold)
	{
		// Gold waits in GamePlay.m_PlusGoldCount until GameOver banks it.
		GamePlay.m_PlusGoldCount += gold;
	}

	public void PlayDamageEff(GameObject enemy)
	{
		m_PlayerGage.AttackAni(0.3f);
		m_bCheckGameOver = true;
	}

	//적이 모두 사라지면 다음 웨이브. 보스 미션은 두 웨이브 뒤에 보스
	void WaveProc()
	{
		if (m_EnemyGameObjectList.Count > 0)
		{
			return;
		}
		// m_WaveWait starts at 0, so the first wave comes at once; later ones come a second after
		// the field is clear.
		m_WaveWait -= Time.deltaTime;
		if (m_WaveWait > 0.0f)
		{
			return;
		}
		m_WaveWait = 1.0f;
		++m_Wave;

		// Waves alternate sides: even waves enter from the left.
		bool bLeft = (m_Wave % 2) == 0;
		// In a boss round the third wave is the boss alone; m_bBossOut stops a second boss, so
		// later waves are normal again.
		if (m_GameMission == GameMission.BossKill && m_Wave > 2 && !m_bBossOut)
		{
			m_bBossOut = true;
			CreateEnemy(m_PrefabBoss, EnemyStyle.Solo, 0.0f, bLeft, Vector3.zero, true);
			return;
		}

		EnemyStyle style = (EnemyStyle)(m_Wave % 3);
		EnemySize size = EnemySize.LightSize;
		// Stage 25 sends 3 + 2 = 5 enemies; a Solo wave sends one medium enemy, heavy from stage
		// 10.
		int count = 3 + m_PlayStage / 10;
		if (style == EnemyStyle.Solo)
		{
			count = 1;
			size = EnemySize.MediumSize;
			if (m_PlayStage >= 10)
			{
				size = EnemySize.HeavySize;
			}
		}

		for (int i = 0; i < count; i++)
		{
			float dt = i * 0.1f;
			Vector3 offset = Vector3.zero;
			if (style == EnemyStyle.Line)
			{
				dt = i * 0.5f;
			}
			if (style == EnemyStyle.Blob)
			{
				// Blob enemies scatter up to 0.08 of the screen each way.
				offset = new Vector3(Random.Range(-0.08f, 0.08f), Random.Range(-0.08f, 0.08f), 0.0f);
			}
			CreateEnemy(m_PrefabEnemies[(int)size], style, dt, bLeft, offset, false);
		}
	}

	//화면 한쪽 밖에서 들어와 화면 안의 세 지점을 지나고, 공격하지 않으면 반대쪽으로 나간다
	void CreateEnemy(GameObject prefab, EnemyStyle style, float dt, bool bLeft, Vector3 offset, bool bBoss)
	{
		float z = m_TargetScrZ + Random.Range(0.0f, m_TargetScrZL);
		float x = 1.1f;
		if (bLeft)
		{
			x = -0.1f;
		}

		GameObject obj = (GameObject)Instantiate(prefab, ScrToWorld(x + offset.x, 0.75f + offset.y, z), Quaternion.identity);
		obj.transform.parent = transform;
		m_EnemyGameObjectList.Add(obj);

		Enemy enemy = obj.GetComponent<Enemy>();
		if (m_bRankingMode)
		{
			// Ranking enemies get only a speed, with no path or attack rate.
			enemy.SetSpeed(dt, 3.0f, Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));
			return;
		}

		// Stage 20 gives an attack rate of 0.5.
		float attackRate = 0.3f + m_PlayStage * 0.01f;
		// 1 - x is the opposite off-screen side: -0.1 gives 1.1.
		enemy.Init(bBoss, style, dt, ScrToWorld(1.0f - x, 0.75f, z), 4.0f, false, false, 0.0f, attackRate, false, 1.0f);

		// Path points are given as offsets from the spawn position.
		Vector3 start = obj.transform.position;
		enemy.AddMove(ScrToWorld(bLeft ? 0.3f : 0.7f, 0.6f, z) - start, 1);
		enemy.AddMove(ScrToWorld(0.5f, 0.5f, z) - start, 0);
		enemy.AddMove(ScrToWorld(bLeft ? 0.7f : 0.3f, 0.6f, z) - start, 2);
	}

	public void MissionCheck(GameObject enemy)
	{
		// Every kill counts, the boss included.
		++m_KillCount;
		if (enemy.GetComponent<Enemy>().IsBoss())
		{
			m_bBossKilled = true;
		}
		ShowMissionValue();
	}

	void ShowMissionValue()
	{
		string str = string.Format("{0} / {1}", m_KillCount, m_MissionKillTarget);
		if (m_GameMission == GameMission.BossKill)
		{
			str = string.Format("{0} / 1", m_bBossKilled ? 1 : 0);
		}
		if (m_GameMission == GameMission.Survive)
		{
			str = string.Format("{0} / {1}", (int)m_PlayTime, (int)m_MissionTimeTarget);
		}
		if (m_GameMission == GameMission.Ranking)
		{
			str = GamePlay.Get3Str(m_Score);
		}
		m_TextMissionValue.text = str;
	}

	void CheckGameOver()
	{
		// Death is checked first, so a loss overrides a win in the same frame.
		if (m_Player.GetComponent<Player>().IsDie())
		{
			GameOver(GameResult.Lose);
			return;
		}

		// A ranking round never wins here.
		bool bWin = false;
		if (m_GameMission == GameMission.EnemyKill)
		{
			bWin = m_KillCount >= m_MissionKillTarget;
		}
		if (m_GameMission == GameMission.BossKill)
		{
			bWin = m_bBossKilled;
		}
		if (m_GameMission == GameMission.Survive)
		{
			bWin = m_PlayTime >= m_MissionTimeTarget;
		}
		if (bWin)
		{
			GameOver(GameResult.Win);
		}
	}

	//적의 보스 에너지 바와 회피 표시는 가상 화면 크기로 그린다
	void OnGUI()
	{
		if (!IsPlayable())
		{
			return;
		}
		// GUI is drawn at GamePlay's virtual size and scaled to the screen; the old matrix is
		// restored afterwards.
		Vector3 scale = new Vector3(Screen.width / GamePlay.m_MyGUIScaleXL, Screen.height / GamePlay.m_MyGUIScaleYL, 1.0f);
		Matrix4x4 matrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		for (int i = 0; i < m_EnemyGameObjectList.Count; i++)
		{
			m_EnemyGameObjectList[i].SendMessage("DrawMyGUI");
		}
		GUI.matrix = matrix;
	}

	//이기면 다음 스테이지를 열고, 얻은 골드와 함께 저장한 뒤 점수창을 띄운다
	void GameOver(GameResult result)
	{
		GamePlay.m_bGameOver = true;
		GamePlay.m_GameResult = result;
		Camera.main.GetComponent<GamePlay>().GetGamePlayedTime();

		// A win on the last stage leaves m_Stage as it is.
		if (result == GameResult.Win && !m_bRankingMode && m_PlayStage + 1 < m_MaxStage)
		{
			m_Stage = m_PlayStage + 1;
			if (m_Stage > m_UnlockStage)
			{
				m_UnlockStage = m_Stage;
			}
		}

		// Gold is banked before the save so the save includes it.
		GamePlay.m_GoldCount += GamePlay.m_PlusGoldCount;
		GamePlay.SaveGameInfo();

		ShowMissionValue();
		ShowPlayUI(false, false);
		m_Map.GetComponent<Map>().UVEnd();
		StartCoroutine(ShowGameScore());
	}

	IEnumerator ShowGameScore()
	{
		// WaitForSeconds uses scaled time, so the score screen waits while timeScale is 0.
		yield return new WaitForSeconds(2.0f);
		Camera.main.GetComponent<GamePlay>().CreateGameScore();
	}
}
