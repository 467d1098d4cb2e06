/*
 * Homes a missile on its target each frame at a fixed speed and damages the target on arrival.
 * With no target set, Update asks GameFly for one. If there is none, the missile flies to a
 * default point computed in Start, and GameFly destroys it on arrival either way.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	GameObject m_TargetObj;	
	bool m_bLeft = false;

    Vector3 m_TargetPos = Vector3.zero;
	float m_Speed = 200;

	public float m_Pow = 2.0f;

    Vector3 m_DefaultPos = Vector3.zero;

	// Use this for initialization
	void Start () {
        // The default point is the screen centre at the player's depth plus the two GameFly target
        // offsets.
        float z = GamePlay.m_GameFly.GetComponent<GameFly>().GetPlayerZFromCamera();
        z += GameFly.m_TargetScrZ;
        z += GameFly.m_TargetScrZL;
        m_DefaultPos = Camera.main.ScreenToWorldPoint(new Vector3(0.5f * Screen.width, 0.5f * Screen.height, z));
	}

    void GetTargetPos()
    {
        if( m_TargetObj != null )
        {
            m_TargetPos = m_TargetObj.transform.position;            
            return;
        }
        m_TargetPos = m_DefaultPos;
    }
    public void TargetDestroyed(GameObject target)
    {
        // Clearing the reference makes the next Update ask GameFly for a new target.
        if( m_TargetObj == target )
        {
            m_TargetObj = null;
        }
    }
	
	public void SetMissileTarget( bool bLeft, GameObject target )
	{
		m_bLeft = bLeft;        
		m_TargetObj = target;		
	}
	
	// Update is called once per frame
	void Update () {
        if( m_TargetObj == null )
        {
            m_TargetObj = GamePlay.m_GameFly.GetComponent<GameFly>().GetMissileTarget();            
        }
        
        GetTargetPos();

		float d = Vector3.Distance(this.transform.position, m_TargetPos);
		float m = m_Speed * Time.deltaTime;	
		// It hits when this frame's step would reach the target: at speed 200 and 0.02 s the step
		// is 4 units, so a target 3 units away is hit now.
		if ( d <= m )
		{			
			if(m_TargetObj != null)
			{
				m_TargetObj.GetComponent<Enemy>().Damage(ValcanKind.Normal, m_bLeft, this.transform.position, m_Pow);
			}
			GamePlay.m_GameFly.GetComponent<GameFly>().DestroyMissile(this.gameObject);				
			return;
		}							
		
        
		Vector3 dir = m_TargetPos - this.transform.position;
		dir.Normalize();
		Vector3 v = dir * m;						
		v = this.transform.position + v;				
		this.transform.LookAt(v);
		this.transform.position = v;        
	}
}
