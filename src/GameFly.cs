using UnityEngine;
using System.Collections.Generic;

public class GameFly : MonoBehaviour
{
	public static int m_MaxPlayerKind = 8;
	public static int m_MaxValcanKind = 10;
	public static int m_MaxStage = 50;

	public static int m_SelectedPlayer = 0;
	public static int m_SelectedValcan = 0;
	public static int m_Stage = 0;
	public static int m_PlayStage = 0;
	public static int m_UnlockStage = 0;

	public static bool m_bRankingMode = false;
	public static bool m_bCheckGameOver = false;
	public static GameMission m_GameMission = GameMission.EnemyKill;
	public static float m_MissionTimeTarget = 0.0f;
	public static float m_PlayTime = 0.0f;
	public static int m_Score = 0;
	public static float m_CardDefenseValue = 0.0f;

	public static GameObject m_Player = null;
	public static List<GameObject> m_EnemyGameObjectList = new List<GameObject>();
	public static List<GameObject> m_MissileList = new List<GameObject>();

	public static Vector3 m_CenterPos = Vector3.zero;
	public static Vector3 m_CenterLeftPos = Vector3.zero;
	public static Vector3 m_CenterRightPos = Vector3.zero;
	public static float m_AreaLimitPosLeft = 0.0f;
	public static float m_AreaLimitPosRight = 0.0f;
	public static float m_TargetScrX = 0.0f;
	public static float m_TargetScrY = 0.0f;
	public static float m_TargetScrZ = 0.0f;
	public static float m_TargetScrXL = 1.0f;
	public static float m_TargetScrYL = 1.0f;
	public static float m_TargetScrZL = 0.0f;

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

	public static void SetSpeed(float speed, float speedBooster, float speedVel)
	{
	}

	public static bool IsPlayable()
	{
		return false;
	}

	public static bool IsGameEnding()
	{
		return false;
	}

	public static void RemoveEnemyGameObject(GameObject enemy)
	{
		m_EnemyGameObjectList.Remove(enemy);
	}

	public float GetPlayerZFromCamera()
	{
		return 0.0f;
	}

	public GameObject GetMissileTarget()
	{
		return null;
	}

	public void DestroyMissile(GameObject missile)
	{
	}

	public bool IsPowerMode()
	{
		return false;
	}

	public void PlusPower(float v)
	{
	}

	public void PlusGold(int gold)
	{
	}

	public void PlayDamageEff(GameObject enemy)
	{
	}

	public void MissionCheck(GameObject enemy)
	{
	}

	public void ShowPlayUI(bool bShow, bool bAni)
	{
	}

	public void GameStop()
	{
	}
}
