/*
 * Holds inspector references to a purchase dialog's buttons, texts and images; its Start and
 * Update do nothing.
 */
using UnityEngine;

public class MsgBoxBuy : MonoBehaviour {

	public GameObject m_BtnOk;
	public GameObject m_BtnCancel;

	public GUIText m_TextCountTitle;
	public GUIText m_TextPriceTitle;
	public GUIText m_TextCount;
	public GUIText m_TextPrice;

	public GUITexture m_ImgItem;
	public GUITexture m_ImgPrice;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
