using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the few plain objects that a screen's code looks up, runs the stand-in engine's frames, and
/// puts the game's statics back to their first values between tests.
/// </summary>
static class TestScene
{
	static readonly FieldInfo[] s_Statics = CollectStatics();
	static readonly object[] s_Initial = Array.ConvertAll(s_Statics, f => f.GetValue(null));

	static FieldInfo[] CollectStatics()
	{
		var list = new System.Collections.Generic.List<FieldInfo>();
		foreach (Type t in typeof(GamePlay).Assembly.GetTypes())
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!f.IsLiteral && !f.IsInitOnly && !t.IsGenericTypeDefinition)
				{
					list.Add(f);
				}
			}
		}
		return list.ToArray();
	}

	/// <summary>A fresh engine, fresh game statics and an empty preferences file.</summary>
	public static void Reset()
	{
		EngineLoop.Reset();
		for (int i = 0; i < s_Statics.Length; i++)
		{
			object v = s_Initial[i];
			s_Statics[i].SetValue(null, v is IList && !(v is Array) ? Activator.CreateInstance(v.GetType()) : v);
		}
		PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid() + ".json");
		WWW.hostMap.Clear();
		UnityEngine.Random.seed = 1;
	}

	/// <summary>An object with one component whose inspector values are set before its Awake, as a scene's are.</summary>
	public static T Add<T>(string name, Action<T> inspector = null, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null)
		{
			go.transform.parent = parent;
		}
		T c = go.AddComponent<T>();
		if (inspector != null)
		{
			inspector(c);
		}
		go.SetActive(true);
		return c;
	}

	/// <summary>The first scene: IAPManager (with MyDBNet and MyTime beside it), KakaoAPI and GameMainLobby.</summary>
	public static GameMainLobby StartGame(GameBuild build, bool freeLicense = true)
	{
		IAPManager iap = Add<IAPManager>("IAPManager", m =>
		{
			m.m_GameBuild = build;
			m.m_bFreeLicense = freeLicense;
			m.m_PayMarket = PayMarket.Google;
			m.m_StoreId_Name = new[] { "ruby_10", "ruby_30", "ruby_50", "ruby_100", "ruby_300" };
			m.m_TStore_StoreId_Name = new[] { "t_ruby_10", "t_ruby_30", "t_ruby_50", "t_ruby_100", "t_ruby_300" };
			m.m_Item_Kor_Price = new[] { "1,100", "3,300", "5,500", "11,000", "33,000" };
			m.m_Item_Eng_Price = new[] { "$0.99", "$2.99", "$4.99", "$9.99", "$29.99" };
			m.m_Item_Count = new[] { 10, 30, 50, 100, 300 };
		});
		iap.gameObject.AddComponent<MyDBNet>();
		iap.gameObject.AddComponent<MyTime>();
		KakaoAPI kakao = Add<KakaoAPI>("KakaoAPI");
		GameMainLobby lobby = Add<GameMainLobby>("GameMainLobby", m =>
		{
			m.m_IAPManagerTemp = iap.gameObject;
			m.m_KakaoAPITemp = kakao.gameObject;
		});
		EngineLoop.Frame(0.02f);
		return lobby;
	}

	/// <summary>Runs frames until the condition holds; fails the test if it never does.</summary>
	public static void RunUntil(Func<bool> condition, int maxFrames = 2000)
	{
		Assert.True(EngineLoop.RunUntil(condition, 0.05f, maxFrames), "the condition was not reached");
	}
}
