/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class StarMinus : MonoBehaviour
{
	
	void Start ()
	{
	
	}
	

	void Update ()
	{
	
	}
}
