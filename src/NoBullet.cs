using UnityEngine;

public class NoBullet : MonoBehaviour {

	float	m_T;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Reports complete two seconds after updates begin.
	/// </summary>
	public bool IsComplete(){
		if(m_T >= 2.0f) return true;
		return false;
	}

	// Update is called once per frame
	void Update () {
		m_T += Time.deltaTime;
	}
}
