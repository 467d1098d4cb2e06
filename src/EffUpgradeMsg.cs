/*
 * Shows an upgrade message that fades out while drifting up 0.2 units over 0.8 seconds;
 * SetUpgradeTextMsg sets its text.
 */
using UnityEngine;

public class EffUpgradeMsg : MonoBehaviour {

	public GUIText m_Text1;

	void Start () {
		float dt = 0.8f;		
		iTween.FadeTo(m_Text1.gameObject, iTween.Hash(
			"alpha",0,
			"time", dt,
			"easetype",iTween.EaseType.linear));
		iTween.MoveBy(gameObject, iTween.Hash(
			"y",0.2f,
			"time", dt,
			"easetype",iTween.EaseType.linear));
	}

	public void SetUpgradeTextMsg(string str){
		m_Text1.text = str;
	}
}
