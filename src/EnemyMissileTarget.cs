/*
 * Shows a target marker that shrinks linearly from 0.1 scale to zero over the time given to
 * SetTargetTime, then destroys its own object; its audio plays on start when sound effects are
 * enabled.
 */
using UnityEngine;

public class EnemyMissileTarget : MonoBehaviour {
	public GUITexture m_GImgTarget = null;

	// Use this for initialization
	void Start () {
		if (GamePlay.m_bSetupSoundEff) {
			audio.Play();
		}
	}

	public void SetTargetTime(float t) {
		m_GImgTarget.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		iTween.ScaleTo(
			m_GImgTarget.gameObject, 
			iTween.Hash(
				"onCompletetarget", gameObject,
				"onComplete", "onCompleteMissileTarget",
				"x", 0,
				"y", 0,
				"time", t,
				"easetype", iTween.EaseType.linear
				)
			);
	}

	void onCompleteMissileTarget() {
		Destroy(this.gameObject);
	}
}
