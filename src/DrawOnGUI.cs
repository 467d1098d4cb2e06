/*
 * Draws a GUITexture's image, and optionally a label over it, with immediate-mode GUI by turning
 * its viewport position plus pixel inset into a GUI rect. When m_bDrawSelf is set, OnGUI draws
 * this object's own GUITexture and then puts back the skin font, label color and alignment it
 * saved.
 */
using UnityEngine;

public class DrawOnGUI : MonoBehaviour {
	public	bool	m_bDrawSelf;
	public	int	m_GuiDepth = 0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void DrawOnGUITexture(
		GUITexture tex, 
		string	text="", 
		Font	textFont=null,
		TextAnchor	ta=TextAnchor.MiddleCenter) {
		float	x = tex.transform.position.x * Screen.width;
		// GUITexture y grows up from the bottom and GUI y grows down, so it is flipped: y 0.25 on
		// a 640-pixel screen gives 480.
		float	y = (1-tex.transform.position.y) * Screen.height;

		x += tex.pixelInset.x;
		y += tex.pixelInset.y;
		GUI.DrawTexture(new Rect(x,y,tex.pixelInset.width,tex.pixelInset.height),tex.texture);
		if(!string.IsNullOrEmpty(text)) {
			if(textFont!=null) {
				// This changes the shared GUI.skin; OnGUI restores it afterwards.
				GUI.skin.font = textFont;
			}
			GUI.skin.label.alignment = ta;
			GUI.Label(new Rect(x,y,tex.pixelInset.width,tex.pixelInset.height),text);
		}
	}
	
	void OnGUI() {
		if(m_bDrawSelf) {
			GUI.depth = m_GuiDepth;
			Font 	oriFont = GUI.skin.font;
			Color	oriColor = GUI.skin.label.normal.textColor;
			TextAnchor	oriAlign = GUI.skin.label.alignment;
			// Text is empty here, so only the texture is drawn.
			if(guiTexture!=null) {
				DrawOnGUITexture(guiTexture, string.Empty);
			}
			GUI.skin.font = oriFont;
			GUI.skin.label.normal.textColor = oriColor;
			GUI.skin.label.alignment = oriAlign;
		}
	}
}
