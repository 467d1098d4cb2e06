/*
 * Loads the MySky4 prefab from Resources at start and parents it here.
 */
using UnityEngine;

public class BgLobby : MonoBehaviour {

	void Start(){
		GameObject g1 = (GameObject)Instantiate (Resources.Load ("MySky4",typeof(GameObject)));
		g1.transform.parent = gameObject.transform;
	}
}
