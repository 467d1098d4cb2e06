/*
 * Pickup animation: the item rises 50 units, flies to GameFly.m_CenterPos, applies its bonus, then
 * destroys itself.
 */
using UnityEngine;

public class PowerItem : MonoBehaviour
{
	public PowerItemKind m_PowerItemKind;
	public GameObject m_Model;
	
	void Start ()
	{
		float _time = 0.5f;
		
		iTween.MoveBy(gameObject,
			iTween.Hash(
			"onCompletetarget",gameObject,
			"onComplete","onCompleteGetItem",
			"y",50,
			"time",_time,
			"easetype",iTween.EaseType.easeOutExpo));
	}
	
	void onCompleteGetItem()
	{
		
		float _time = 0.8f;
				
		// The centre position is read when this leg starts, so later movement of that point is not
		// followed during the 0.8 s flight.
		iTween.MoveTo(gameObject,
			iTween.Hash(
			"onCompletetarget",gameObject,
			"onComplete","onCompleteGetItem2",
			"x",GameFly.m_CenterPos.x,
			"y",GameFly.m_CenterPos.y,
			"z",GameFly.m_CenterPos.z,
			"time",_time,
			"easetype",iTween.EaseType.linear));
	}
	
	/// <summary>
	/// A Power item adds 0.1 power, and every other kind restores 0.1 energy to the player. Without
	/// a GameFly the item is destroyed with no effect.
	/// </summary>
	void onCompleteGetItem2()
	{
		if ( GamePlay.m_GameFly != null )
		{
			if (m_PowerItemKind == PowerItemKind.Power )
			{
				Camera.main.GetComponent<GamePlay>()
					.PlayWav(
					GamePlay.m_GameFly.GetComponent<GameFly>()
					.m_WavPowerItemPower,false);
				
				GamePlay.m_GameFly.GetComponent<GameFly>().
					PlusPower(0.1f);
			}
			else
			{
				Camera.main.GetComponent<GamePlay>()
					.PlayWav(
					GamePlay.m_GameFly.GetComponent<GameFly>()
					.m_WavPowerItemHealth,false);
				
				GameFly.m_Player.GetComponent<Player>().PlusEnergy(0.1f);
			}
		}
		Destroy(gameObject);
	}	
	void Update ()
	{
		m_Model.transform.Rotate(new Vector3(0,Time.deltaTime*1000.0f,0));
	}
}
