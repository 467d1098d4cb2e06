// Stand-in for the Unity 4 engine (UnityEngine): built-in components and assets. Drawing, sound,
// particles and physics keep the values set on them and draw or play nothing; the camera projects
// between world and screen, and a GUITexture is hit where its pixel inset lies on the screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

		// The material in the field, made when there is none yet, as a renderer's own material is.
		internal static Material Instance(ref Material field)
		{
			if (field == null)
			{
				field = new Material();
			}
			return field;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture;

		public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }
		public Color GetColor(string propertyName)
		{
			Color c;
			return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
	}

	public class Renderer : Component
	{
		Material m_Material;
		public bool enabled = true;
		public Material material { get { return Material.Instance(ref m_Material); } set { m_Material = value; } }
	}

	public class LineRenderer : Renderer
	{
		readonly Dictionary<int, Vector3> m_Positions = new Dictionary<int, Vector3>();
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
	}

	public class AnimationState
	{
		public float speed = 1.0f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		/// <summary>
		/// A name with no clip gets a new state here, where Unity's Animation gives null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_States.TryGetValue(name, out s))
				{
					s = new AnimationState();
					m_States[name] = s;
				}
				return s;
			}
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 5.0f;
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// The withChildren argument is ignored and no child system starts, whereas Unity also
		/// plays the children when it is true.
		/// </summary>
		public void Play(bool withChildren) { isPlaying = true; }
	}

	public class Collider : Component
	{
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	/// <summary>A perspective camera: screen x and y in pixels, z the depth in world units in front of it.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60.0f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.LiveObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.tag == "MainCamera" && go.activeInHierarchy)
					{
						return c;
					}
				}
				return null;
			}
		}

		float HalfHeight() { return (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		float Aspect() { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1.0f; }

		/// <summary>
		/// Projects onto the whole screen. The camera's viewport rectangle, which Unity uses, plays
		/// no part here.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = v.z != 0 ? v.z : 1e-5f;
			float h = HalfHeight();
			float x = (v.x / (z * h * Aspect()) * 0.5f + 0.5f) * Screen.width;
			float y = (v.y / (z * h) * 0.5f + 0.5f) * Screen.height;
			return new Vector3(x, y, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = HalfHeight();
			float z = position.z;
			float vx = (position.x / Screen.width - 0.5f) * 2.0f * z * h * Aspect();
			float vy = (position.y / Screen.height - 0.5f) * 2.0f * z * h;
			return transform.position + transform.rotation * new Vector3(vx, vy, z);
		}
	}

	public class GUIElement : Behaviour
	{
		/// <summary>The element's pixel rectangle: its pixel inset placed at its position on the screen.</summary>
		public virtual Rect GetScreenRect()
		{
			return new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height, 0, 0);
		}

		public bool HitTest(Vector3 screenPosition) { return HitTest(screenPosition, null); }
		/// <summary>
		/// The camera argument is ignored here.
		/// </summary>
		public bool HitTest(Vector3 screenPosition, Camera camera)
		{
			return gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public override Rect GetScreenRect()
		{
			Rect r = base.GetScreenRect();
			return new Rect(r.x + pixelInset.x, r.y + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		Material m_Material;
		public string text = string.Empty;
		public Color color = Color.white;
		public Material material { get { return Material.Instance(ref m_Material); } set { m_Material = value; } }
	}
}
