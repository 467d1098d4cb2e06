/*
 * Draws a filled editor sphere of the set colour and radius at the object.
 */
using UnityEngine;

public class MyGizmos : MonoBehaviour 
{
    public Color _color = Color.yellow;
    public  float _raduis = 1f;
    void OnDrawGizmos()
    {
        Gizmos.color = _color;
        Gizmos.DrawSphere(transform.position, _raduis);
    }
}
