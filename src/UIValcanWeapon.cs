/*
 * Positions the camera for the weapon viewer screen. SetCameraTargetPosition rolls a random camera
 * position that faces the origin and places the given target in front of that view. Update spins
 * m_ModelGroup and each frame eases the main camera toward the stored position and rotation.
 */
using UnityEngine;

public class UIValcanWeapon : MonoBehaviour
{
    public GameObject m_BarBottom;
    public GameObject m_ModelGroup;
    public GameObject m_ModelGroupSub;
    public GameObject m_BtnBuy;
    public GUIText m_TextName;
    
    /// <summary>
    /// Until SetCameraTargetPosition runs, these stay at zero and identity, so Update pulls the
    /// camera toward the origin.
    /// </summary>
    Vector3 m_Pos = Vector3.zero;
    Quaternion m_Qt = Quaternion.identity;

    // Use this for initialization
    void Start ()
    {
        Camera.main.GetComponent<GamePlay>().UIDoorOpen();
    }
    
    
    public void SetCameraTargetPosition(GameObject target)
    {
        Vector3 v;
        float x;
        float y;
        // The int overload of Random.Range excludes the max, so y is 90 to 94 and x is -20 to 19
        // degrees.
        y = Random.Range(90, 95);
        x = Random.Range(-20, 20);

        v = new Vector3(0, -7, 0);
        Quaternion qt = Quaternion.Euler(new Vector3(y, 0, x));
        m_Pos = qt * v;

        // The look direction comes from the unscaled point, so the camera faces the origin;
        // scaling by 10 then moves it out to distance 70 on the same line.
        v = -m_Pos;
        v.Normalize();
        m_Qt = Quaternion.LookRotation(v);
        m_Pos *= 10.0f;

        v = new Vector3(0, 0, 5);
        // Places the target 5 units along the camera's forward axis, in the target's parent space.
        v = m_Qt * v;
        target.transform.localPosition = v;
        x = Random.Range(0, -10);
        target.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, x));
    }
    
    
    // Update is called once per frame
    void Update()
    {
        m_ModelGroup.transform.Rotate(new Vector3(0, Time.deltaTime * 100, 0));
        // A factor of deltaTime * 3 covers a fixed share of the remaining distance each frame, so
        // the camera eases in and never snaps.
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, m_Pos, Time.deltaTime * 3);
        Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, m_Qt, Time.deltaTime * 3);
    }
}
