/*
 * Sets the level label's text and calls Play on the MyTextBlink component, which must sit on the
 * same object.
 */
using UnityEngine;

public class LevelShow : MonoBehaviour {
    public GUIText m_LevelText;

	// Use this for initialization
	void Start () {
   	}

    public void SetLevelText(string str)
    {
        m_LevelText.text = str;
        m_LevelText.GetComponent<MyTextBlink>().Play();        
    }


}
