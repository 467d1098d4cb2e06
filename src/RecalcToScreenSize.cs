/*
 * Scales a GUITexture's pixelInset on Awake from a layout designed for m_CorrectSizeWidth by
 * m_CorrectSizeHeight to the current screen. ResetScaleSize then resizes that fitted size by
 * factors, hiding the object when either dimension becomes zero and otherwise returning its right
 * edge.
 */
using UnityEngine;

public class RecalcToScreenSize : MonoBehaviour {

	private float m_scrXL;
	private float m_scrYL;
	
	private float m_OriXL;
	private float m_OriYL;
	
	private float m_OriX;
	private float m_OriY;

	public float m_CorrectSizeWidth = 1280;
	public float m_CorrectSizeHeight = 720;	
	
	private float m_XL = 1.0f;
	private float m_YL = 1.0f;

	void Awake ()
	{
		Recalc();
	}
	
	public void Recalc()
	{
		m_OriX = guiTexture.pixelInset.x;
		m_OriY = guiTexture.pixelInset.y;
		
		m_OriXL = guiTexture.pixelInset.width;
		m_OriYL = guiTexture.pixelInset.height;
		
		Recalc(guiTexture.pixelInset.x, guiTexture.pixelInset.y, 
				guiTexture.pixelInset.width, guiTexture.pixelInset.height);
	}
	
	public void Recalc (float x, float y, float xl, float yl)
	{		
		// 화면크기.
		m_scrXL = Screen.width;
		m_scrYL = Screen.height;

		// On a 1920x1080 screen both factors are 1.5, so an inset of (10, 20, 100, 50) becomes
		// (15, 30, 150, 75).
		float svx = m_scrXL/m_CorrectSizeWidth;
		float svy = m_scrYL/m_CorrectSizeHeight;

		// 사이즈 조정.
		guiTexture.pixelInset = new Rect(x * svx, 
										 y * svy, 
										 xl * svx, 
										 yl * svy);						 
	
		// The fitted size is kept so that ResetScaleSize scales from it rather than from an inset
		// it has already resized.
		m_XL = guiTexture.pixelInset.width;
		m_YL = guiTexture.pixelInset.height;
	}
	
	public void Show(bool bShow)
	{
		guiTexture.gameObject.active = bShow;
	}
	
	public float ResetScaleSize(float vx, float vy = 1.0f)
	{
		float xl = m_XL*vx;
		float yl = m_YL*vy;
		
		if(xl != 0 && yl != 0)
		{
			if(guiTexture.gameObject.activeSelf == false)
			{
				guiTexture.gameObject.SetActive(true);
			}

			// 폭에 맞게 조절해준다.
			guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, 
											guiTexture.pixelInset.y, 
											xl, 
											yl);

			float cx = Screen.width;
			if(cx < 1.0f)
				cx = 1.0f;

			// The right edge as a fraction of screen width is added to the transform's x. For
			// example, an inset x of 100 and width of 200 on a 1000-pixel screen with x at 0 gives
			// 0.3.
			return 	transform.position.x + (guiTexture.pixelInset.x+guiTexture.pixelInset.width)/cx;
		}
		else
		{
			// Turn off the rendering components
			if(guiTexture.gameObject.activeSelf == true)
			{
				guiTexture.gameObject.SetActive(false);
			}
			
			return 0;
		}
	}
}
