/*
 * Energy gauge that shows a 0–1 value as one of seven texture frames and can switch to an attack
 * model for a set time.
 */
using UnityEngine;
using System.Collections;

public class PlayerGage : MonoBehaviour
{
	public GameObject m_Model;
	
	public GameObject m_ModelAttack;
	
	private bool m_bAttackMode = false;
	
	void Start ()
	{
		m_ModelAttack.SetActive(false);
	}
	
	public void SetMine(bool bMine)
	{
		if ( !bMine )
		{
			return;	
		}
		Quaternion qt = Quaternion.Euler(new Vector3(0,180,0));
		transform.rotation = qt;
	}
	
	/// <summary>
	/// The frame is roughly v times 7, clamped to 0–6: v 0.5 gives setValue 3.5 and frame 3, and v
	/// 1 gives 7, which is clamped to 6. idxValue rebuilds v from setValue, so the extra step is
	/// added only when that round trip comes out below v.
	/// </summary>
	public void SetGage(float v)
	{
		if ( v < 0.0f )
		{
			v = 0.0f;	
		}
		if ( v > 1.0f )
		{
			v = 1.0f;	
		}
		
		float _max = 1.0f / 7.0f;
		
		float setValue = v / _max;
		float idxValue = setValue * _max;
		int idx = 0;
		
		if ( v > idxValue )
		{
			idx = 1;	
		}
		
		idx += (int)setValue;
		
		if ( idx < 0 )
		{
			idx = 0;	
		}
		if ( idx > 6 )
		{
			idx = 6;	
		}
		m_Model.GetComponent<MyTextureAnimate>().SetFrame(idx);
	}
	
	void AttackOn()
	{
		m_Model.renderer.enabled = false;
		m_ModelAttack.SetActive(true);
	}
	void AttackOff()
	{
		m_Model.renderer.enabled = true;
		m_ModelAttack.SetActive(false);
	}
	
	/// <summary>
	/// Calls made while an attack display is running are ignored; the coroutine restores the normal
	/// model after t seconds.
	/// </summary>
	public void AttackAni(float t)
	{
		if ( m_bAttackMode )
		{
			return;
		}
		m_bAttackMode = true;
		AttackOn();
		StartCoroutine(AttackAniSub(t));
	}
	
	IEnumerator AttackAniSub(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		AttackOff();
		m_bAttackMode = false;
	}
}
