/*
 * Aims and flies a bullet. SetBullet rolls it by an angle set by its side and shot count, points
 * it toward targetPos, and sets a travel target 50 units along that line. It then starts a 0-to-1
 * tween whose updates move the bullet and whose end deactivates it. Sniper and Railgun kinds
 * stretch their line renderer and stay in place instead.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public ValcanKind m_ValcanKind;
	public float m_RotZAngle;
	public float m_MoveTime = 0.2f;
	Vector3 m_TargetPos = Vector3.zero;
	Vector3 m_StartPos = Vector3.zero;

	// Use this for initialization
	void Start () {
	
	}

	void onCompleteBullet(){
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// The line reaches the enemy when one is given, otherwise 60 units.
	/// </summary>
	void ResizeLineLength(GameObject enemy){
		float length = 60f;
		if (enemy != null) {
			length = Vector3.Distance(this.transform.position,enemy.transform.position);
		}
		this.gameObject.GetComponent<LineRenderer>().SetPosition (1, new Vector3(0, 0, length));
	}

	public void SetBullet(bool bLeft,Vector3 targetPos,bool bOn,RaycastHit hit,int bc, bool bValcan){
		//　弾丸が飛んでいく基準の角度です 
		float defRot = m_RotZAngle;
		if (bLeft) {
			// 左から出る弾丸は、左から来ても右から来てもどちらでも対応
			defRot *= -1;
		}
		// Example: angle 30, bLeft true and bc 4 give -30 + 180 = 150 degrees.
		if ((bc % 2) == 0){
			// 右のバルカンが飛ぶ
			defRot += 180;
		}
		Quaternion rot = Quaternion.Euler (new Vector3 (0, 0, defRot));

		// ショットビームがヒットしていたら
		if (bOn){
			switch(m_ValcanKind){
			case ValcanKind.Sniper:
			case ValcanKind.Railgun:
				// Reads hit.collider, so the hit must carry a collider whenever bOn is true.
				ResizeLineLength(hit.collider.gameObject);
				break;
			}
		} else {
			switch(m_ValcanKind){
			case ValcanKind.Sniper:
			case ValcanKind.Railgun:
				ResizeLineLength(null);
				break;
			}
		}

		// 自機のほうへの方向に飛んでいくのでベクトルを計算します
		Vector3 v = targetPos - this.transform.position;
		v.Normalize();
		float range = 50f;
		// 弾丸のターゲットが 50m先になるようタゲ位置を修正
		m_TargetPos = v * range;
		// 飛んでいくターゲットポジションを相対位置から絶対位置に変換
		m_TargetPos += this.transform.position;
		// 弾丸を飛んでいくベクトル方向に向かせる
		this.transform.rotation = Quaternion.LookRotation(v) * rot;

		m_StartPos.Set (this.transform.position.x, this.transform.position.y, this.transform.position.z);
		
		float dt = m_MoveTime;
		// Times under 0.01 seconds are raised to 0.01.
		if (dt < 0.01f) dt = 0.01f;
		iTween.ValueTo (this.gameObject, iTween.Hash (
			"onCompletetarget",this.gameObject,
			"onComplete","onCompleteBullet",
			"onUpdateTarget", this.gameObject,
			"onUpdate", "onUpdateBullet", 
			"from",0,
			"to",1,
			"time",dt,
			"easetype",iTween.EaseType.linear));
	}

	void onUpdateBullet(float v){
		switch (m_ValcanKind) {
		case ValcanKind.Sniper:
		case ValcanKind.Railgun:
			break;
		default:
			transform.position = Vector3.Lerp (m_StartPos, m_TargetPos, v);
			break;
		}
	}
}
