using UnityEngine;

/// <summary>
/// Overwrites the GUIText material colour with the inspector values once at start.
/// </summary>
public class MySetTextColor : MonoBehaviour 
{
	public float m_R;
	public float m_G;
	public float m_B;
    public float m_A = 1;
	// Use this for initialization
	void Start () 
	{
		// The material colour is shared, so other texts using the same material may change too.
		Color clr = guiText.material.color;
		clr.r = m_R;
		clr.g = m_G;
		clr.b = m_B;
        clr.a = m_A;
		
		guiText.material.color = clr;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
