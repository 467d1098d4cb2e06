/*
 * Sets up a level's sky, fog and ambient light on Awake, then scrolls a row of map groups along -z
 * every frame. Each group that falls a full length behind the start is recycled to the back of the
 * row, giving an endless track. UVStart and UVEnd tween a value between 0 and 1 into every
 * MyTextureUVAnimate on m_UVAniObjects.
 */
using UnityEngine;

public class Map : MonoBehaviour
{
    public Material m_MatSky;

    public int m_Sky = -1; // -1 이면 없음

    public bool m_bUseFog = true;    
    public float m_FogDensity = 0.01f;
    public float m_FogStart = 0f;
    public float m_FogEnd = 100f;
    public Color m_FogColor = Color.black;

    public Color m_AmbientColor = Color.black;

    public GameObject[] m_MapGroupList;
    float m_StartZ = 0f;
	public float m_MapLen = 2000.0f;
	public float m_Speed = 100.0f;

    public GameObject[] m_UVAniObjects;

	// Use this for initialization
	void Awake () {        
        if (m_Sky >= 0)
        {
            // Loads the prefab named "MySky" plus the index from Resources and parents it to the
            // map.
            GameObject obj = (GameObject)Object.Instantiate(Resources.Load("MySky" + m_Sky, typeof(GameObject)));
            obj.transform.parent = this.transform;
        }

        RenderSettings.skybox = m_MatSky;
        RenderSettings.ambientLight = m_AmbientColor;
        RenderSettings.fog = m_bUseFog;
        RenderSettings.fogDensity = m_FogDensity;
        RenderSettings.fogStartDistance = m_FogStart;
        RenderSettings.fogEndDistance = m_FogEnd;
        RenderSettings.fogColor = m_FogColor;        

        if (m_MapGroupList.Length > 0)
        {
            // The first group's z is the start slot; MapMove's wrap formula places groups in slots
            // m_MapLen apart from it.
            m_StartZ = m_MapGroupList[0].transform.localPosition.z;
        }
	}

	// Use this for initialization
	void Start () {
    }


    public void UVStart()
    {
        float uvFadeTime = 3.0f;
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0,
            "to", 1,
            "onCompletetarget", gameObject,
            "onUpdate", "onUpdateUVAni",
            "onComplete", "onCompleteUVAni",
            "time", uvFadeTime,
            "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// iTween calls this with the interpolated value each frame; every entry in m_UVAniObjects
    /// needs a MyTextureUVAnimate component.
    /// </summary>
    private void onUpdateUVAni(float v)
    {        
        for(int i=0; i<m_UVAniObjects.Length; i++)
        {
            m_UVAniObjects[i].GetComponent<MyTextureUVAnimate>().SetScaleValue(v);
        }        
    }
    private void onCompleteUVAni()
    {
    }

    public void UVEnd()
    {
        float uvFadeTime = 2.0f;
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 1,
            "to", 0,
            "onCompletetarget", gameObject,
            "onUpdate", "onUpdateUVAni",
            "onComplete", "onCompleteUVAni",
            "time", uvFadeTime,
            "easetype", iTween.EaseType.linear));
    }

	public void MapMove(float v)
	{
		if ( v >= m_MapLen )
		{
			// Cuts large steps below one map length, keeping the remainder.
			float l = (int)(v / m_MapLen);
			// Example: v = 4500 with m_MapLen 2000 gives l = 4000, so the step becomes 500.
			l *= m_MapLen;
			v -= l;
		}

		for( int i=0; i<m_MapGroupList.Length; i++)
		{
			float z = m_MapGroupList[i].transform.localPosition.z - v;
			float l = m_StartZ - m_MapLen;
			// A group one length or more behind the start jumps to the last slot and keeps its
			// overshoot. Example: 3 groups, m_MapLen 2000, m_StartZ 0: z = -2010 gives -10 past
			// the limit, plus 2 * 2000, so the group lands at 3990.
			if ( z <= l )
			{
                float f = m_MapGroupList.Length - 1;
                f *= m_MapLen; 
                f += m_StartZ;                
                z -= l;
                z += f;                            
			}
			m_MapGroupList[i].transform.localPosition = new Vector3(m_MapGroupList[i].transform.localPosition.x, m_MapGroupList[i].transform.localPosition.y, z);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( m_MapGroupList.Length > 0 )
		{
			if ( m_Speed > 0 )
			{
				// The step is speed times frame time, for example 100 * 0.02 s = 2 units.
				MapMove(Time.deltaTime*m_Speed);
			}
		}
	}	
}
