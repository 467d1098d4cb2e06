// Stand-in for CatlikeCoding's TextBox plug-in, a text renderer: it keeps the text and alignment set on
// it and draws nothing.
namespace CatlikeCoding.TextBox
{
	public enum AlignmentMode
	{
		Left = 0,
		Center,
		Right
	}

	public class TextBox : UnityEngine.MonoBehaviour
	{
		public AlignmentMode alignment;
		public string text { get; private set; }

		public void SetText(string newText)
		{
			text = newText;
		}

		public void RenderText()
		{
		}
	}
}
