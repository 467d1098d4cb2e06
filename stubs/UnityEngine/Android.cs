// Stand-in for the Unity 4 engine (UnityEngine): the JNI bridge. A Java class name such as
// "com.unity3d.player.UnityPlayer" resolves to the stand-in class of that full name in stubs/Android,
// and Call reaches the method of that name on the object.
using System;
using System.Reflection;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}

	public class AndroidJavaObject : IDisposable
	{
		internal object m_Target;
		internal Type m_Class;

		internal AndroidJavaObject(object target)
		{
			m_Target = target;
			m_Class = target != null ? target.GetType() : null;
		}

		public void Call(string methodName, params object[] args)
		{
			MethodInfo m = m_Class.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, Array.ConvertAll(args, a => a.GetType()), null);
			if (m == null)
			{
				throw new Exception("java.lang.NoSuchMethodError: " + methodName);
			}
			m.Invoke(m_Target, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			FieldInfo f = m_Class.GetField(fieldName, BindingFlags.Static | BindingFlags.Public);
			object v = f.GetValue(null);
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(v);
			}
			return (T)v;
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(null)
		{
			m_Class = typeof(AndroidJavaClass).Assembly.GetType(className, true);
		}
	}
}
