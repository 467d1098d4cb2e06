using UnityEngine;

/// <summary>
/// Camera that trails a target along its own axes, easing position and rotation.
/// </summary>
public class MySmoothFollow : MonoBehaviour 
{
	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = -10.0f;
	// the height we want the camera to be above the target
	public float height = 3.0f;
	public float damping = 5.0f;
	public float rotationDamping = 10.0f;
	public float m_PlusYAngle = 30;
	Quaternion m_PlusQt = Quaternion.identity;
	public bool m_bLookAt;

	// Use this for initialization
	void Start () 
	{
		// Recomputed against the target's right axis each frame in Follow.
		m_PlusQt = Quaternion.AngleAxis(m_PlusYAngle, Vector3.forward);
	}

	public void SetCamValue(float camDistance, float camHeight, float plusYAng, float damp, float rotDamping)
	{
		damping = damp;
		rotationDamping = rotDamping;
		distance = camDistance;
		height = camHeight;
		m_PlusYAngle = plusYAng;
	}

	public void SetTarget(Transform tr, bool bNow = false)
	{
		target = tr;
		Follow(bNow);
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		Follow(false);
	}

	/// <summary>
	/// bNow jumps to the target position at once; rotation is still eased.
	/// </summary>
	public void Follow(bool bNow = true)
	{
		if (target == null)
		{
			return;
		}

		Vector3 wantedPosition = target.transform.forward * distance;
		Vector3 wantedPosition2 = target.transform.up * height;

		wantedPosition += target.transform.position;
		wantedPosition += wantedPosition2;
	


		if (bNow)
			transform.position = wantedPosition;
		else
			transform.position = Vector3.Lerp(transform.position, 
			                                  wantedPosition, Time.deltaTime * damping);

		if (m_bLookAt)
		{
			transform.LookAt(target, target.up);
		}
		else
		{
			// Tilts by m_PlusYAngle about the target's right axis, then applies the target's
			// rotation.
			m_PlusQt = Quaternion.AngleAxis(m_PlusYAngle, target.transform.right);
			Quaternion qt = m_PlusQt * target.transform.rotation;
			transform.rotation = Quaternion.Slerp(transform.rotation, 
				                                  qt, Time.deltaTime * rotationDamping);
		}

    }
}
