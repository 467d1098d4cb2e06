/*
 * Holds references to a window texture and three title/info text pairs, with no behaviour of its
 * own.
 */
using UnityEngine;

public class PlayerInfoWindow : MonoBehaviour
{
	public GUITexture m_Window;
	
	public GUIText m_TextTitle1;
	
	public GUIText m_TextTitle2;
	
	public GUIText m_TextTitle3;
	
	public GUIText m_TextInfo1;
	
	public GUIText m_TextInfo2;
	
	public GUIText m_TextInfo3;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
