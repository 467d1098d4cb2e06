/*
 * Empty component; Start does nothing.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
	void Start ()
	{
	
	}
}
