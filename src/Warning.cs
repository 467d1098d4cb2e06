using UnityEngine;

public class Warning : MonoBehaviour
{
    
	// Use this for initialization
	void Start ()
    {
        // Each warning object removes itself one second after Start.
        Destroy(this.gameObject, 1);   
	}
}
