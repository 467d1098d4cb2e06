// Stand-in for the Unity 4 engine (UnityEngine): time, screen, input, application, logging, player
// preferences, resources and layers. The host program and the tests set the input, the screen size,
// the preferences file and the resources; PlayerPrefs keeps its values in that file between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1.0f;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;

		public Touch(int fingerId, TouchPhase phase, Vector2 position)
		{
			this.fingerId = fingerId;
			this.phase = phase;
			this.position = position;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	/// <summary>Input of the current frame, which the host or a test sets before it runs the frame.</summary>
	public static class Input
	{
		static readonly List<Touch> s_Touches = new List<Touch>();
		static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		static readonly HashSet<int> s_ButtonsDown = new HashSet<int>();
		static readonly HashSet<int> s_ButtonsUp = new HashSet<int>();

		public static Vector3 mousePosition;

		public static int touchCount { get { return s_Touches.Count; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return s_ButtonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return s_ButtonsUp.Contains(button); }

		/// <summary>Adds a touch to the next frame.</summary>
		public static void AddTouch(Touch touch) { s_Touches.Add(touch); }
		/// <summary>Presses a key in the next frame.</summary>
		public static void PressKey(KeyCode key) { s_KeysDown.Add(key); }
		/// <summary>Presses or releases a mouse button at a position in the next frame.</summary>
		public static void SetMouseButton(int button, bool down, Vector3 position)
		{
			mousePosition = position;
			(down ? s_ButtonsDown : s_ButtonsUp).Add(button);
		}

		internal static void EndFrame()
		{
			s_Touches.Clear();
			s_KeysDown.Clear();
			s_ButtonsDown.Clear();
			s_ButtonsUp.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			mousePosition = Vector3.zero;
		}
	}

	public enum RuntimePlatform
	{
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum SystemLanguage
	{
		English = 10,
		Korean = 23
	}

	public static class Application
	{
		internal static bool s_Quit;

		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string dataPath = Path.Combine(Path.GetTempPath(), "game", "Data");
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game", "files");
		public static string loadedLevelName { get; internal set; }

		public static bool isQuit { get { return s_Quit; } }

		public static void LoadLevel(string name)
		{
			EngineLoop.s_PendingLevel = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			EngineLoop.s_PendingLevel = name;
			EngineLoop.s_PendingOp = new AsyncOperation();
			return EngineLoop.s_PendingOp;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit()
		{
			if (!s_Quit)
			{
				Debug.Log("Application.Quit");
			}
			s_Quit = true;
		}
	}

	public static class Debug
	{
		/// <summary>Where log lines go; the console unless the host sets another writer.</summary>
		public static Action<string> logHandler = Console.WriteLine;

		public static void Log(object message)
		{
			if (logHandler != null)
			{
				logHandler(message == null ? "Null" : message.ToString());
			}
		}
	}

	public static class PlayerPrefs
	{
		static string s_FilePath = Path.Combine(Path.GetTempPath(), "game", "playerprefs.json");
		static Dictionary<string, int> s_Ints;
		static Dictionary<string, string> s_Strings;

		/// <summary>The file that keeps the preferences between runs.</summary>
		public static string filePath
		{
			get { return s_FilePath; }
			set
			{
				s_FilePath = value;
				s_Ints = null;
				s_Strings = null;
			}
		}

		class Store
		{
			public Dictionary<string, int> Ints { get; set; }
			public Dictionary<string, string> Strings { get; set; }
		}

		static void Load()
		{
			if (s_Ints != null)
			{
				return;
			}
			Store store = null;
			if (File.Exists(s_FilePath))
			{
				store = JsonSerializer.Deserialize<Store>(File.ReadAllText(s_FilePath));
			}
			s_Ints = store != null && store.Ints != null ? store.Ints : new Dictionary<string, int>();
			s_Strings = store != null && store.Strings != null ? store.Strings : new Dictionary<string, string>();
		}

		static void Save()
		{
			string dir = Path.GetDirectoryName(s_FilePath);
			if (!string.IsNullOrEmpty(dir))
			{
				Directory.CreateDirectory(dir);
			}
			File.WriteAllText(s_FilePath, JsonSerializer.Serialize(new Store { Ints = s_Ints, Strings = s_Strings }));
		}

		public static int GetInt(string key, int defaultValue)
		{
			Load();
			int v;
			return s_Ints.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			Load();
			string v;
			return s_Strings.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Load();
			s_Strings.Remove(key);
			s_Ints[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			Load();
			s_Ints.Remove(key);
			s_Strings[key] = value;
			Save();
		}
	}

	/// <summary>The project's resources: the objects that the host registered under a name.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

		/// <summary>Registers an asset; a GameObject becomes a prefab, outside the scene.</summary>
		public static void Register(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null)
			{
				go.m_Asset = true;
			}
			s_Assets[path] = asset;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			if (s_Assets.TryGetValue(path, out o) && systemTypeInstance.IsInstanceOfType(o))
			{
				return o;
			}
			Debug.Log("Resources.Load: nothing is registered under \"" + path + "\"");
			return null;
		}

		internal static void Clear() { s_Assets.Clear(); }
	}

	public static class LayerMask
	{
		static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		// Named layers past the built-in ones are numbered in the order they are first asked for.
		public static int NameToLayer(string layerName)
		{
			int n = s_Names.IndexOf(layerName);
			if (n < 0 && !string.IsNullOrEmpty(layerName))
			{
				s_Names.Add(layerName);
				n = s_Names.Count - 1;
			}
			return n;
		}
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}
}
