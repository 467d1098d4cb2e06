/*
 * Queues text for a TextBox and renders it on the next Update, so several SetString calls in one
 * frame lead to one render of the last string.
 */
using UnityEngine;
using CatlikeCoding.TextBox;

public class TextBoxRes : MonoBehaviour
{
	public CatlikeCoding.TextBox.TextBox m_TextBox;
	private bool m_bNeedRender = false;
	
	private string m_Str = string.Empty;
	
	
	void Start ()
	{
		
	}
	
	public void SetAlign(CatlikeCoding.TextBox.AlignmentMode align)
	{
		m_TextBox.alignment = align;
	}
	
	/// <summary>
	/// Wraps the text in a style tag unless mark is empty: SetString("Hi") stores
	/// "&lt;normal&gt;Hi&lt;/&gt;". A null mark throws on Length.
	/// </summary>
	public void SetString(string str,
	                      string mark = "normal")
	{
		string targStr = str;
		if ( mark.Length > 0 )
		{
			targStr = string.Format("<{0}>{1}</>",
			                        mark,str);
		}
		
		m_Str = targStr;
		
		m_bNeedRender = true;
	}
	
	void Update ()
	{
		if ( m_bNeedRender )
		{
			m_bNeedRender = false;
		
			m_TextBox.SetText(m_Str);
			m_TextBox.RenderText();
		}
	}
}
