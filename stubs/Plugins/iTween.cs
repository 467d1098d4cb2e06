// Stand-in for the iTween tweening plug-in: the calls the game makes. A tween is a component on the
// object it moves; it runs over the frames of the loop, with delay, ease and ping-pong looping, and calls
// its onupdate and oncomplete methods by name on their targets. A new tween of the same kind on an object
// replaces the running one, except value tweens, which run side by side.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutExpo,
		easeInExpo,
		easeOutElastic,
		easeInCubic,
		easeInElastic,
		easeInOutBounce,
		easeOutBounce,
		easeOutQuad
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	enum Kind
	{
		Move,
		MoveBy,
		Scale,
		Value,
		Fade
	}

	Kind m_Kind;
	Hashtable m_Args;
	float m_Time;
	float m_Delay;
	float m_Elapsed;
	bool m_Begun;
	bool m_Reverse;
	EaseType m_Ease;
	LoopType m_Loop;
	bool m_Local;
	Vector3 m_From;
	Vector3 m_To;
	float m_ValueFrom;
	float m_ValueTo;
	readonly List<KeyValuePair<object, float>> m_Fades = new List<KeyValuePair<object, float>>();

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			h[args[i]] = args[i + 1];
		}
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade); }

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (kind != Kind.Value)
		{
			foreach (iTween running in target.GetComponentsInChildren<iTween>())
			{
				if (running.gameObject == target && running.m_Kind == kind)
				{
					Destroy(running);
					running.enabled = false;
				}
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.m_Kind = kind;
		tween.m_Args = args;
		tween.m_Time = Number(args, "time", 1.0f);
		tween.m_Delay = Number(args, "delay", 0.0f);
		// Only an EaseType value is accepted for easetype, and only a LoopType for looptype.
		// iTween also takes their names as strings, and here a string throws an invalid cast.
		tween.m_Ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		tween.m_Loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tween.m_Local = args.ContainsKey("islocal") && (bool)args["islocal"];
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Begin()
	{
		m_Begun = true;
		Transform t = transform;
		switch (m_Kind)
		{
		case Kind.Move:
			m_From = m_Local ? t.localPosition : t.position;
			// Only the x, y and z arguments are read. The position argument that iTween's MoveTo
			// also takes is ignored here.
			m_To = Axes(m_From);
			break;
		case Kind.MoveBy:
			m_From = t.position;
			m_To = m_From + t.rotation * Axes(Vector3.zero);
			break;
		case Kind.Scale:
			m_From = t.localScale;
			m_To = Axes(m_From);
			break;
		case Kind.Value:
			m_ValueFrom = Number(m_Args, "from", 0.0f);
			m_ValueTo = Number(m_Args, "to", 0.0f);
			break;
		case Kind.Fade:
			m_ValueTo = Number(m_Args, "alpha", 0.0f);
			foreach (GUITexture g in GetComponentsInChildren<GUITexture>())
			{
				m_Fades.Add(new KeyValuePair<object, float>(g, g.color.a));
			}
			foreach (GUIText g in GetComponentsInChildren<GUIText>())
			{
				m_Fades.Add(new KeyValuePair<object, float>(g, g.color.a));
			}
			foreach (Transform r in GetComponentsInChildren<Transform>())
			{
				if (r.renderer != null)
				{
					m_Fades.Add(new KeyValuePair<object, float>(r.renderer, r.renderer.material.color.a));
				}
			}
			break;
		}
	}

	Vector3 Axes(Vector3 keep)
	{
		return new Vector3(Number(m_Args, "x", keep.x), Number(m_Args, "y", keep.y), Number(m_Args, "z", keep.z));
	}

	void Update()
	{
		if (m_Delay > 0)
		{
			m_Delay -= Time.deltaTime;
			if (m_Delay > 0)
			{
				return;
			}
		}
		if (!m_Begun)
		{
			Begin();
		}
		m_Elapsed += Time.deltaTime;
		float p = m_Time > 0 ? Mathf.Clamp01(m_Elapsed / m_Time) : 1.0f;
		Apply(Ease(m_Ease, m_Reverse ? 1.0f - p : p));
		if (p < 1.0f)
		{
			return;
		}
		if (m_Loop != LoopType.none)
		{
			m_Elapsed = 0;
			if (m_Loop == LoopType.pingPong)
			{
				m_Reverse = !m_Reverse;
			}
			return;
		}
		Destroy(this);
		enabled = false;
		Callback("oncomplete", "oncompletetarget", m_Args.ContainsKey("oncompleteparams"), m_Args["oncompleteparams"]);
	}

	void Apply(float e)
	{
		switch (m_Kind)
		{
		case Kind.Move:
		case Kind.MoveBy:
			Vector3 p = m_From + (m_To - m_From) * e;
			if (m_Local && m_Kind == Kind.Move)
			{
				transform.localPosition = p;
			}
			else
			{
				transform.position = p;
			}
			break;
		case Kind.Scale:
			transform.localScale = m_From + (m_To - m_From) * e;
			break;
		case Kind.Value:
			Callback("onupdate", "onupdatetarget", true, m_ValueFrom + (m_ValueTo - m_ValueFrom) * e);
			break;
		case Kind.Fade:
			foreach (KeyValuePair<object, float> f in m_Fades)
			{
				float a = f.Value + (m_ValueTo - f.Value) * e;
				if (f.Key is GUITexture)
				{
					Color c = ((GUITexture)f.Key).color;
					c.a = a;
					((GUITexture)f.Key).color = c;
				}
				else if (f.Key is GUIText)
				{
					Color c = ((GUIText)f.Key).color;
					c.a = a;
					((GUIText)f.Key).color = c;
				}
				else
				{
					Color c = ((Renderer)f.Key).material.color;
					c.a = a;
					((Renderer)f.Key).material.color = c;
				}
			}
			break;
		}
	}

	void Callback(string methodKey, string targetKey, bool hasValue, object value)
	{
		if (!m_Args.ContainsKey(methodKey))
		{
			return;
		}
		GameObject target = m_Args.ContainsKey(targetKey) ? (GameObject)m_Args[targetKey] : gameObject;
		if (target != null)
		{
			// A callback method that no script on the target has is logged as having no receiver.
			// iTween itself sends its callbacks without requiring a receiver.
			EngineLoop.SendMessage(target, (string)m_Args[methodKey], hasValue && value != null, value);
		}
	}

	static float Ease(EaseType type, float t)
	{
		const float p = 0.3f;
		switch (type)
		{
		case EaseType.easeOutExpo:
			return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		case EaseType.easeInExpo:
			return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
		case EaseType.easeOutElastic:
			if (t <= 0 || t >= 1)
			{
				return t <= 0 ? 0 : 1;
			}
			return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - p / 4) * (2 * Math.PI) / p)) + 1;
		case EaseType.easeInElastic:
			if (t <= 0 || t >= 1)
			{
				return t <= 0 ? 0 : 1;
			}
			return (float)-(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1 - p / 4) * (2 * Math.PI) / p));
		case EaseType.easeInCubic:
			return t * t * t;
		case EaseType.easeOutQuad:
			return 1 - (1 - t) * (1 - t);
		case EaseType.easeOutBounce:
			return Bounce(t);
		case EaseType.easeInOutBounce:
			return t < 0.5f ? (1 - Bounce(1 - 2 * t)) * 0.5f : (1 + Bounce(2 * t - 1)) * 0.5f;
		default:
			return t;
		}
	}

	static float Bounce(float t)
	{
		if (t < 1 / 2.75f)
		{
			return 7.5625f * t * t;
		}
		if (t < 2 / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
