/*
 * Replaces a GUIText's text with a string for the current language, keeping the original text as
 * the fallback.
 */
using UnityEngine;

public class MyChangeTextLang : MonoBehaviour {

	public string[] m_LangStr;

	bool		m_bInit;
	string		m_OriStr = string.Empty;

	void Awake () {
		ChangeLangText();
	}
	
	// Use this for initialization
	void Start () {
	}

	void MyInit(){
		if(m_bInit) return;
		m_bInit = true;
		m_OriStr = guiText.text;
	}

	public void ChangeLangText () {
		MyInit();
		string curstr = m_OriStr;
		int lang = (int)GamePlay.m_CurLanguage;
		// Language 0 keeps the original text, language n uses m_LangStr[n-1], and an index past
		// the array also falls back; literal "\n" pairs become line breaks.
		if(lang >= 1){
			lang--;
			if(lang < m_LangStr.Length) curstr = m_LangStr[lang];
		}
		curstr = curstr.Replace("\\n","\n");
		guiText.text = curstr;
	}
}
