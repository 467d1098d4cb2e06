/*
 * Stores a DropItemKind value on its object; Start does nothing.
 */
using UnityEngine;

public class DropItem : MonoBehaviour {

	public DropItemKind m_DropItemKind;

	void Start(){
	}
}
