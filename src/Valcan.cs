/*
 * Animates a gun: SetGunFlareAngle tilts the flare 60 degrees to either side, and ShootOn fires
 * the flare and sets a spin speed. Update spins m_GunSub around its x axis and slows it to a stop.
 */
using UnityEngine;

public class Valcan : MonoBehaviour {

    public GameObject m_ModelSub;
    public GameObject m_GunFlare;
    public GameObject m_GunSub;
    public GameObject m_BulletPos;

    /// <summary>
    /// Spin speed in degrees per second; ShootOn sets it to 1500 and it falls by 1200 per second,
    /// so it stops after 1.25 s.
    /// </summary>
    float m_Rot;
    // Use this for initialization
    void Start ()
    {
    }

    public void SetGunFlareAngle(bool bLeft)
    {
        float Angle = 60.0f;
        if (bLeft)
            Angle = -Angle;
        if (m_GunFlare != null)
        {
            m_GunFlare.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Angle));
        }
    }

    public void ShootOn()
    {
        if (m_GunFlare != null)
        {
            m_GunFlare.GetComponent<GunFlare>().FlareOn();
        }

        m_Rot = 1500;
    }
    
    // Update is called once per frame
    void Update ()
    {
        if (m_GunSub != null)
        {
            if (m_Rot > 0)
            {
                m_Rot -= Time.deltaTime * 1200;
                if (m_Rot < 0)
                    m_Rot = 0;
                // Turning by m_Rot * deltaTime each frame makes m_Rot a rate in degrees per
                // second, independent of frame rate.
                m_GunSub.transform.localRotation = Quaternion.Euler(new Vector3(m_Rot * Time.deltaTime, 0, 0)) * m_GunSub.transform.localRotation;
            }
        }
    }
}
