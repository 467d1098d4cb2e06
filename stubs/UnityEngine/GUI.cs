// Stand-in for the Unity 4 engine (UnityEngine): the immediate-mode GUI, gizmos and render settings.
// They keep the values set on them and draw nothing.
namespace UnityEngine
{
	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop,
		ScaleToFit
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public TextAnchor alignment = TextAnchor.UpperLeft;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle label = new GUIStyle();
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
		public static GUISkin skin = new GUISkin();

		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void Label(Rect position, string text) { }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
	}

	public static class GUILayout
	{
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Label(string text, params GUILayoutOption[] options) { }
		/// <summary>
		/// Never reports a click in this stub; Unity's GUILayout.Button returns true on the frame
		/// the button is clicked.
		/// </summary>
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight;
		public static bool fog;
		public static float fogDensity;
		public static float fogStartDistance;
		public static float fogEndDistance;
		public static Color fogColor;
	}
}
