/*
 * Help screen that waits for its OK button; once the button is clicked, polling stops and IsOk
 * stays true.
 */
using UnityEngine;

public class UIGameHelp : MonoBehaviour
{
	public GameObject m_BtnOk;
	
	
	private int m_Res = -1; // 1:ok
	
	void Start ()
	{
	
	}	
	
	public bool IsOk()
	{
		if ( m_Res == 1 )
		{
			return true;
		}
		return false;
	}
	
	void Update ()
	{
		if ( m_Res >= 0 )
		{
			return;
		}
		
		if ( m_BtnOk.GetComponent<MyExButton>().IsBtnClicked() )
		{
			m_Res = 1;
			return;
		}
		
	}
}
