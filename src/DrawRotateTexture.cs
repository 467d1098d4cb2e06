/*
 * Draws a texture centred on a screen point, scaled from a 960x640 reference layout to the real
 * screen and spun at m_RotateSpeed degrees per second. Start turns m_Pos from screen fractions
 * into pixels once. Update advances the angle, and OnGUI scales and rotates around that pivot and
 * then restores GUI.matrix.
 */
using UnityEngine;

public class DrawRotateTexture : MonoBehaviour {
	public	Texture2D		m_TextureImage;
	public	int				m_GUIDepth = 0;
	public	float			m_RotateAngle = 0;
	public	Vector2			m_Pos = Vector2.zero;
	public	float			m_OriWidth = 960;
	public	float			m_OriHeight = 640;
	public	float			m_RotateSpeed = 10;
	
	private	Rect			m_Rect = new Rect(0, 0, 1, 1);
	private	Vector2			m_ImageScale = Vector2.zero;
	
	// Use this for initialization
	void Start () {
		// m_Pos starts as a screen fraction: x 0.5 on a 1920-wide screen becomes 960.
		m_Pos.x *= Screen.width;
		m_Pos.y *= Screen.height;
		// Screen 1920 over reference 960 gives a scale of 2.
		m_ImageScale.x = Screen.width / m_OriWidth;
		m_ImageScale.y = Screen.height / m_OriHeight;
	}
	
	// Update is called once per frame
	void Update () {
		m_RotateAngle += Time.deltaTime*m_RotateSpeed;
		// Subtracting 360 keeps the angle within 0 to 360 for normal frame times.
		if(m_RotateAngle>=360) {
			m_RotateAngle -= 360;
		}
	}
	
	void OnGUI () {
		if(m_TextureImage==null) {
			return;
		}
		GUI.depth = m_GUIDepth;
        Matrix4x4 		matrix = GUI.matrix;
		float	x = m_TextureImage.width;
		float	y = m_TextureImage.height;
        GUIUtility.ScaleAroundPivot (m_ImageScale, m_Pos);
        GUIUtility.RotateAroundPivot(m_RotateAngle, m_Pos);
        // The rect is centred on the pivot, so the image spins about its own centre.
        GUI.DrawTexture(new Rect(m_Pos.x - x*0.5f, m_Pos.y - y*0.5f, x, y), m_TextureImage);
        GUI.matrix = matrix;
	}
}
