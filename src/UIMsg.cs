/*
 * Holds a close button reference; Start and Update do nothing.
 */
using UnityEngine;

public class UIMsg : MonoBehaviour
{
	
	public GameObject m_BtnClose;
	
	void Start ()
	{
		
	}

	
	void Update ()
	{
		
	}
}
