/*
 * Reads touch input for GUI controls through two static helpers. One reports how the first touch
 * over a GUITexture is moving. The other turns a touch inside a screen-fraction rectangle into
 * axis values. The camera for hit tests is cached in Start from the MainCamera-tagged object;
 * until then, GetMyHitTest reports Noexist.
 */
using UnityEngine;

public class MyInput : MonoBehaviour 
{
	static Camera m_CameraSt = null;
	// Use this for initialization
	void Start () 
	{
		m_CameraSt = GameObject.FindWithTag("MainCamera").camera;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}


	static public MyHitTest GetMyHitTest(GUITexture tex)
	{
		MyHitTest result = MyHitTest.Noexist;
		if (m_CameraSt != null) 
		{
			// Stops at the first touch over the texture; Began or Ended is reported as such, and
			// any other phase reports Move.
			for (int c = 0; c < Input.touchCount; c++)
			{
				float x = Input.GetTouch(c).position.x;
				float y = Input.GetTouch(c).position.y;
				Vector3 pos = new Vector3(x, y, 0);
				if (tex.HitTest(pos, m_CameraSt))
				{
					result = MyHitTest.Move;
					if (Input.GetTouch(c).phase == TouchPhase.Began)
					{
						result = MyHitTest.Began;
					}
					if (Input.GetTouch(c).phase == TouchPhase.Ended)
					{
						result = MyHitTest.End;
					}
					break;
				}
			}
		}
		return result;
	}


	/// <summary>
	/// cx, cy, xl and yl give the centre and size as screen fractions. The last touch inside wins,
	/// and 0 leaves rx and ry unchanged. With bCenter, values span -1..1 from the centre, otherwise
	/// 0..1 from the lower-left corner. For example, cx 0.2, xl 0.2 and touch x 0.25 give 0.5 or
	/// 0.75.
	/// </summary>
	static public int GetMyAxis(float cx, float cy, float xl, float yl, bool bCenter, ref float rx, ref float ry)
	{
        float hx = xl * 0.5f;
        float hy = yl * 0.5f;
        
        int result = 0;
        for (int c = 0; c < Input.touchCount; c++)
        {
            float x = Input.GetTouch(c).position.x / Screen.width;
            float y = Input.GetTouch(c).position.y / Screen.height;

            if (x >= cx - hx && x <= cx + hx && y >= cy - hy && y <= cy + hy)
            {
                result = 1;
                if (Input.GetTouch(c).phase == TouchPhase.Ended)
                {
                    result = 2;
                }
                rx = (x - cx);
                ry = (y - cy);

                if (bCenter)
                {
                    rx = rx / hx;
                    ry = ry / hy;
                }
                else
                {
                    rx = rx + hx;
                    rx = rx / xl;
                    ry = ry + hy;
                    ry = ry / yl;
                }
            }
        }

        return result;
	}
}
