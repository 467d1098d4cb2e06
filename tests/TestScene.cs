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

	/// <summary>The game server stand-in of the current test.</summary>
	public static GameServer Server;

	/// <summary>A fresh engine, fresh game statics, an empty preferences file and no Kakao user signed in.</summary>
	public static void Reset()
	{
		com.unity3d.player.UnityPlayer.currentActivity.Kakao_Logout();
		EngineLoop.Reset();
		for (int i = 0; i < s_Statics.Length; i++)
		{
			object v = s_Initial[i];
			s_Statics[i].SetValue(null, v is IList && !(v is Array) ? Activator.CreateInstance(v.GetType()) : v);
		}
		PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid() + ".json");
		UnityEngine.Random.seed = 1;
		if (Server != null)
		{
			Server.Dispose();
		}
		Server = Host.StartServer();
		TestPrefabs.Register();
		EngineLoop.SceneLoader = Host.LoadScene;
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

	/// <summary>The first scene, run for one frame.</summary>
	public static GameMainLobby StartGame(GameBuild build, bool freeLicense = true)
	{
		GameMainLobby lobby = Host.FirstScene(build, freeLicense);
		EngineLoop.Frame(0.02f);
		return lobby;
	}

	/// <summary>The lobby in the GamePlay scene, on a build whose first scene has run, with every prefab registered.</summary>
	public static GamePlay StartLobby(GameBuild build)
	{
		Reset();
		PlayerPrefs.SetInt(GamePlay.m_PlayerPrefTitleStr + "SetupHelp", 0);
		StartGame(build);
		return SignIn();
	}

	/// <summary>From the GameLogo scene to the GamePlay scene, pressing the Kakao login button on a Kakao build.</summary>
	public static GamePlay SignIn()
	{
		RunUntil(() => Application.loadedLevelName == "GameLogo");
		EngineLoop.Frame(0.02f);
		if (GameMainLobby.m_IAPManager.GetComponent<IAPManager>().m_GameBuild == GameBuild.GameBuildKakao)
		{
			Tap(GameObject.Find("GameLogo").GetComponent<GameLogo>().m_ButtonLoginKakao);
		}
		RunUntil(() => Application.loadedLevelName == "GamePlay");
		EngineLoop.Frame(0.02f);
		return Camera.main.GetComponent<GamePlay>();
	}

	/// <summary>Plays a stage from the closing door until the round is over, touching every enemy on the screen.</summary>
	public static void PlayStage(GamePlay play, int stage, bool bShoot = true)
	{
		StartStage(play, stage);
		for (int frame = 0; frame < 4000 && !GamePlay.m_bGameOver; frame++)
		{
			if (bShoot)
			{
				foreach (GameObject enemy in GameFly.m_EnemyGameObjectList)
				{
					if (enemy.GetComponent<Enemy>().IsShow())
					{
						Vector3 p = Camera.main.WorldToScreenPoint(enemy.transform.position);
						Input.AddTouch(new Touch(0, TouchPhase.Stationary, new Vector2(p.x, p.y)));
					}
				}
			}
			EngineLoop.Frame(0.05f);
		}
		Assert.True(GamePlay.m_bGameOver, "the round did not end");
	}

	/// <summary>Closes the door on the lobby to play a stage, and waits until its round starts.</summary>
	public static void StartStage(GamePlay play, int stage)
	{
		GameFly.m_Stage = stage;
		play.UIDoorClose(UIStep.Play);
		RunUntil(() => GamePlay.m_bRoundStart);
	}

	/// <summary>Touches a button where it lies on the screen: down in one frame, up in the next.</summary>
	public static void Tap(GameObject button)
	{
		Tap(button.transform);
	}

	public static void Tap(Component button)
	{
		RunUntil(() => button.gameObject.activeInHierarchy && button.GetComponent<MyExButton>().IsEnabled());
		Rect r = button.GetComponent<GUITexture>().GetScreenRect();
		Vector2 p = new Vector2(r.x + r.width * 0.5f, r.y + r.height * 0.5f);
		Input.AddTouch(new Touch(0, TouchPhase.Began, p));
		EngineLoop.Frame(0.02f);
		Input.AddTouch(new Touch(0, TouchPhase.Ended, p));
		EngineLoop.Frame(0.02f);
	}

	/// <summary>Answers the message box on the screen, and gives back its text.</summary>
	public static string AnswerMsgBox(bool bYes)
	{
		GameObject box = null;
		RunUntil(() => (box = GameObject.Find("MsgBox(Clone)") ?? GameObject.Find("MsgBoxOk(Clone)")) != null);
		MsgboxYesNo msg = box.GetComponent<MsgboxYesNo>();
		Tap(bYes ? msg.m_BtnYes : msg.m_BtnNo);
		RunUntil(() => box == null);
		return msg.GetTextStr();
	}

	/// <summary>The component on the screen's object that the game instantiated from a prefab.</summary>
	public static T Screen<T>(string prefab) where T : Component
	{
		GameObject go = null;
		RunUntil(() => (go = GameObject.Find(prefab + "(Clone)")) != null);
		return go.GetComponent<T>();
	}

	/// <summary>Runs frames until the condition holds; fails the test if it never does.</summary>
	public static void RunUntil(Func<bool> condition, int maxFrames = 2000)
	{
		Assert.True(EngineLoop.RunUntil(condition, 0.05f, maxFrames), "the condition was not reached");
	}
}
