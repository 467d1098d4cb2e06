/*
 * Sets the named legacy animation clip's playback speed once, at start.
 */
using UnityEngine;

public class MyAniSpeed : MonoBehaviour {
	public	string		m_AniName = string.Empty;
	public	float		m_Speed = 1.0f;
	// Use this for initialization
	void Start () {
		animation[m_AniName].speed = m_Speed;
	}
}
