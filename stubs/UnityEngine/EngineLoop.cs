// Stand-in for the Unity 4 engine (UnityEngine): the player's frame loop, which a host program and the
// tests drive. It runs the MonoBehaviour life cycle (Awake when added, Start before the first Update,
// Update, coroutines, LateUpdate, delayed destruction, scene loads, OnGUI), delivers messages posted
// from other threads, and copies hierarchies for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static readonly Queue<Action> s_Posted = new Queue<Action>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static bool s_Cloning;

		/// <summary>Builds the root objects of a scene that Application.LoadLevel names.</summary>
		public static Action<string> SceneLoader;
		/// <summary>Exceptions that scripts threw; the loop logs them and goes on, as the player does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		internal static string s_PendingLevel;
		internal static AsyncOperation s_PendingOp;

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.IsLive)
				{
					yield return go;
				}
			}
		}

		/// <summary>Queues work for the main thread, as the native side's UnitySendMessage is.</summary>
		public static void Post(Action action)
		{
			lock (s_Posted)
			{
				s_Posted.Enqueue(action);
			}
		}

		/// <summary>Destroys every object and clears the loop's state, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
				{
					c.m_Destroyed = true;
				}
			}
			s_Objects.Clear();
			s_Coroutines.Clear();
			s_Destroys.Clear();
			lock (s_Posted)
			{
				s_Posted.Clear();
			}
			Exceptions.Clear();
			s_PendingLevel = null;
			s_PendingOp = null;
			Application.s_Quit = false;
			Application.loadedLevelName = string.Empty;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.Clear();
			Resources.Clear();
		}

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;

			while (true)
			{
				Action a;
				lock (s_Posted)
				{
					if (s_Posted.Count == 0)
					{
						break;
					}
					a = s_Posted.Dequeue();
				}
				Guard(a);
			}

			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour b in list)
			{
				if (Runs(b) && !b.m_Started)
				{
					b.m_Started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in list)
			{
				if (Runs(b) && b.m_Started)
				{
					Call(b, "Update");
				}
			}
			StepCoroutines();
			foreach (MonoBehaviour b in list)
			{
				if (Runs(b) && b.m_Started)
				{
					Call(b, "LateUpdate");
				}
			}

			ProcessDestroys();
			ProcessLevelLoad();

			// OnGUI is called once per frame here, whereas Unity calls it for each GUI event, at
			// least once for layout and once for repaint.
			foreach (MonoBehaviour b in Behaviours())
			{
				if (Runs(b) && b.m_Started)
				{
					Call(b, "OnGUI");
				}
			}
			Input.EndFrame();
		}

		/// <summary>Runs frames of dt seconds until the condition holds, the game quits or maxFrames pass.</summary>
		public static bool RunUntil(Func<bool> condition, float dt = 0.05f, int maxFrames = 2000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition())
				{
					return true;
				}
				if (Application.s_Quit)
				{
					return false;
				}
				Frame(dt);
				if (WWW.s_Pending > 0)
				{
					System.Threading.Thread.Sleep(2);
				}
			}
			return condition();
		}

		/// <summary>Sends OnApplicationPause to every running script, as the player does when the app goes to the background and back.</summary>
		public static void Pause(bool pauseStatus)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (Runs(b))
				{
					Call(b, "OnApplicationPause", pauseStatus);
				}
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c is MonoBehaviour)
					{
						list.Add((MonoBehaviour)c);
					}
				}
			}
			return list;
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.m_Destroyed && b.m_Enabled && b.m_Awoken && b.gameObject.IsLive && b.gameObject.activeInHierarchy;
		}

		// The method of that name with the given number of parameters, else one with the other number.
		internal static MethodInfo FindMethod(Type type, string name, int parameters = 0)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found))
			{
				return found;
			}
			MethodInfo other = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && n == parameters)
					{
						found = m;
						break;
					}
					if (m.Name == name && n <= 1 && other == null)
					{
						other = m;
					}
				}
			}
			if (found == null)
			{
				found = other;
			}
			s_Methods[key] = found;
			return found;
		}

		static void Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), name, args.Length);
			if (m != null)
			{
				Invoke(b, m, args);
			}
		}

		static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			return null;
		}

		static void Guard(Action a)
		{
			try
			{
				a();
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void SendMessage(GameObject go, string methodName, bool hasValue, object value)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.m_Destroyed)
				{
					continue;
				}
				MethodInfo m = FindMethod(b.GetType(), methodName, hasValue ? 1 : 0);
				if (m == null)
				{
					continue;
				}
				received = true;
				object[] args = null;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1)
				{
					object v = hasValue ? value : null;
					if (v != null && !ps[0].ParameterType.IsInstanceOfType(v) && v is IConvertible)
					{
						v = Convert.ChangeType(v, ps[0].ParameterType);
					}
					args = new object[] { v };
				}
				Invoke(b, m, args);
			}
			if (!received)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal static void Awaken(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.m_Awoken || s_Cloning)
			{
				return;
			}
			b.m_Awoken = true;
			Call(b, "Awake");
			// OnEnable follows Awake here whether or not the script is enabled. Unity calls it
			// only for enabled scripts.
			if (!b.m_Destroyed && b.gameObject.activeInHierarchy)
			{
				Call(b, "OnEnable");
			}
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null)
				{
					continue;
				}
				// OnEnable and OnDisable go to disabled scripts too when the object's activity
				// changes. Unity sends them only to enabled scripts.
				if (active)
				{
					if (!b.m_Awoken)
					{
						Awaken(b);
					}
					else
					{
						Call(b, "OnEnable");
					}
				}
				else if (b.m_Awoken)
				{
					Call(b, "OnDisable");
					s_Coroutines.RemoveAll(co => co.m_Owner == b);
				}
			}
			for (int i = 0; i < go.transform.childCount; i++)
			{
				GameObject child = go.transform.GetChild(i).gameObject;
				if (child.activeSelf)
				{
					ActiveChanged(child, active);
				}
			}
		}

		// Coroutines.

		internal static void StartCoroutine(Coroutine co)
		{
			if (Step(co))
			{
				s_Coroutines.Add(co);
			}
		}

		// Runs the routine to its next yield; false once it has ended.
		static bool Step(Coroutine co)
		{
			bool more = false;
			try
			{
				more = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
			}
			if (!more)
			{
				co.m_Done = true;
				return false;
			}
			co.m_Wait = co.m_Routine.Current;
			WaitForSeconds w = co.m_Wait as WaitForSeconds;
			if (w != null)
			{
				co.m_ResumeTime = Time.time + w.m_Seconds;
			}
			return true;
		}

		static bool Ready(Coroutine co)
		{
			object w = co.m_Wait;
			if (w is WaitForSeconds)
			{
				return Time.time >= co.m_ResumeTime;
			}
			if (w is WWW)
			{
				return ((WWW)w).isDone;
			}
			if (w is AsyncOperation)
			{
				return ((AsyncOperation)w).isDone;
			}
			if (w is Coroutine)
			{
				return ((Coroutine)w).m_Done;
			}
			// Any other yielded value, null included, resumes on the next frame. A yielded
			// WaitForEndOfFrame or WaitForFixedUpdate gets no timing of its own here, unlike in
			// Unity.
			return true;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				MonoBehaviour b = co.m_Owner;
				if (b.m_Destroyed || !b.gameObject.IsLive || !b.gameObject.activeInHierarchy)
				{
					co.m_Done = true;
					s_Coroutines.Remove(co);
					continue;
				}
				if (Ready(co) && !Step(co))
				{
					s_Coroutines.Remove(co);
				}
			}
		}

		// Destruction.

		internal static void DestroyLater(Object obj, float t)
		{
			s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
			{
				if (d.Value <= Time.time)
				{
					s_Destroys.Remove(d);
					DestroyNow(d.Key);
				}
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = obj as Component;
				// A Transform is only marked destroyed and stays on its object. Unity refuses to
				// destroy a Transform and logs an error.
				if (c == null || c is Transform)
				{
					obj.m_Destroyed = true;
					return;
				}
				c.gameObject.m_Components.Remove(c);
				DestroyComponent(c);
				return;
			}
			for (int i = go.transform.childCount - 1; i >= 0; i--)
			{
				DestroyNow(go.transform.GetChild(i).gameObject);
			}
			bool live = go.IsLive;
			bool active = go.activeInHierarchy;
			go.transform.SetParentKeepLocal(null);
			go.m_Destroyed = true;
			s_Objects.Remove(go);
			foreach (Component c in go.m_Components.ToArray())
			{
				if (live)
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.m_Awoken && active)
					{
						Call(b, "OnDisable");
					}
				}
				DestroyComponent(c);
			}
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.m_Awoken)
			{
				Call(b, "OnDestroy");
				s_Coroutines.RemoveAll(co => co.m_Owner == b);
			}
			c.m_Destroyed = true;
		}

		// Scenes.

		static void ProcessLevelLoad()
		{
			string level = s_PendingLevel;
			if (level == null)
			{
				return;
			}
			AsyncOperation op = s_PendingOp;
			s_PendingLevel = null;
			s_PendingOp = null;
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && go.transform.parent == null && !go.m_Asset && !go.m_KeepOnLoad)
				{
					DestroyNow(go);
				}
			}
			Application.loadedLevelName = level;
			Debug.Log("LoadLevel: " + level);
			if (SceneLoader != null)
			{
				Guard(() => SceneLoader(level));
			}
			if (op != null)
			{
				op.isDone = true;
			}
		}

		// Instantiate.

		internal static GameObject CloneHierarchy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject clone;
			s_Cloning = true;
			try
			{
				clone = CloneObject(original, map, sources);
			}
			finally
			{
				s_Cloning = false;
			}
			clone.name = original.name + "(Clone)";
			foreach (Component src in sources)
			{
				CopyFields(src, (Component)map[src], map);
			}
			AwakenTree(clone);
			return clone;
		}

		static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject dst = new GameObject(src.name);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
				{
					continue;
				}
				Component copy = dst.AddComponent(c.GetType());
				map[c] = copy;
				sources.Add(c);
			}
			for (int i = 0; i < src.transform.childCount; i++)
			{
				GameObject child = CloneObject(src.transform.GetChild(i).gameObject, map, sources);
				child.transform.SetParentKeepLocal(dst.transform);
			}
			return dst;
		}

		// A script's public arrays, lists and strings start empty rather than null, as Unity's serializer
		// leaves them.
		internal static void SerializedDefaults(Component c)
		{
			if (c.GetType().Assembly == typeof(Object).Assembly)
			{
				return;
			}
			// A null public field of a serializable class type is left null here, where Unity's
			// serializer gives it an instance.
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null || f.IsInitOnly)
				{
					continue;
				}
				if (f.FieldType == typeof(string))
				{
					f.SetValue(c, string.Empty);
				}
				else if (f.FieldType.IsArray)
				{
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				}
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
				{
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
			}
		}

		// Built-in components copy all their state; scripts copy their public fields, as Unity serializes
		// them, while private fields keep their initial values.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool builtIn = src.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour))
				{
					continue;
				}
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields marked SerializeField are skipped here, although Unity copies
					// them. Public fields marked NonSerialized are copied, although Unity leaves
					// them.
					if (f.IsInitOnly || (!builtIn && !f.IsPublic && t != typeof(Behaviour)))
					{
						continue;
					}
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
			{
				return null;
			}
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array arr = value as Array;
			if (arr != null)
			{
				Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++)
				{
					copy.SetValue(Remap(arr.GetValue(i), map), i);
				}
				return copy;
			}
			if (value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in (IList)value)
				{
					copy.Add(Remap(e, map));
				}
				return copy;
			}
			// Instances of serializable classes are shared between original and clone here, where
			// Unity gives the clone its own copy.
			return value;
		}

		static void AwakenTree(GameObject go)
		{
			if (!go.activeSelf)
			{
				return;
			}
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!go.m_Destroyed)
				{
					Awaken(c);
				}
			}
			for (int i = 0; i < go.transform.childCount; i++)
			{
				AwakenTree(go.transform.GetChild(i).gameObject);
			}
		}
	}
}
