/*
 * Weapon display scene: opens the door fade, bobs the model group, and eases the main camera
 * toward a randomly chosen viewpoint.
 */
using UnityEngine;

public class UIMainWeapon : MonoBehaviour
{	
	public GameObject m_BarBottom;
	
	public GameObject m_ModelGroup;
	
	public GameObject m_ModelGroupSub;
	
	public GameObject m_BtnBuy;
	
	public GUIText m_TextName;
	
	
	Vector3 m_Pos = Vector3.zero;
	Quaternion m_Qt = Quaternion.identity;
	
	void Start ()
	{
		Camera.main.GetComponent<GamePlay>().UIDoorOpen();
		
		iTween.MoveBy(m_ModelGroupSub,
			iTween.Hash(
			"islocal",true,
			"y",5.0f,
			"time",1.0f,
			"easetype",iTween.EaseType.linear,
			"looptype",iTween.LoopType.pingPong
		));
		
	}
	/// <summary>
	/// Rotates (0,-7,0) by integer angles X 90–94 and Z -20–19, aims the camera from that point
	/// toward the origin, then moves the camera ten times farther out, to distance 70. The target
	/// is placed 5 units ahead along the view direction and given a small random roll.
	/// </summary>
	public void SetCameraTargetPosition(GameObject target)
	{
		Vector3 v = new Vector3(0,-7,0);
		float angleX = Random.Range(90,95);
		float angleZ = Random.Range(-20,20);
		
		Quaternion qt = Quaternion.Euler(new Vector3(angleX,0,angleZ));
		
		m_Pos = qt * v ;
		
		v = -m_Pos;
		v.Normalize();
		m_Qt = Quaternion.LookRotation(v);
		
		
		m_Pos *= 10;
		
		v = new Vector3(0,0,5f);		
		v = m_Qt * v;
		target.transform.localPosition = v;
		
		angleZ = Random.Range(0,-10);
		
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,0,angleZ));
	}
	
	
	/// <summary>
	/// Each frame closes a deltaTime×3 fraction of the gap. Before SetCameraTargetPosition runs,
	/// the goal is the origin with no rotation.
	/// </summary>
	void Update ()
	{
		Camera.main.transform.position 
			= Vector3.Lerp(Camera.main.transform.position,
			m_Pos,
			Time.deltaTime*3);
		
		Camera.main.transform.rotation =
			Quaternion.Lerp(Camera.main.transform.rotation,
			m_Qt,
			Time.deltaTime*3
			);
	}
}
