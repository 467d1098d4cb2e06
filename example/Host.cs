// The host example: it plays the engine's part for the game's first scenes. It sets the stand-ins'
// settings, starts the game server stand-in, builds the first scene's objects, builds the root objects
// of each scene the game loads, and runs the frame loop, printing the game's log lines. The engine's
// prefabs are not written: where the game loads one that the project does not hold, the run stops and
// says so.
//
//   dotnet run --project example [-- [--build kakao|global] [--no-login] [--prefs FILE]]
using System;
using System.IO;
using com.unity3d.player;
using UnityEngine;

public static class Host
{
	public static int Main(string[] args)
	{
		GameBuild build = GameBuild.GameBuildKakao;
		bool bPressLogin = true;
		PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), "game-example", "playerprefs.json");
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--build" && i + 1 < args.Length)
			{
				build = args[++i] == "global" ? GameBuild.GameBuildGlobal : GameBuild.GameBuildKakao;
			}
			else if (args[i] == "--no-login")
			{
				bPressLogin = false;
			}
			else if (args[i] == "--prefs" && i + 1 < args.Length)
			{
				PlayerPrefs.filePath = args[++i];
			}
		}

		string missing = null;
		Debug.logHandler = line =>
		{
			Console.WriteLine(line);
			if (line.StartsWith("Resources.Load: nothing is registered under"))
			{
				missing = line.Substring(line.IndexOf('"'));
			}
		};

		using (GameServer server = StartServer())
		{
			EngineLoop.SceneLoader = LoadScene;
			FirstScene(build, false);
			for (int frame = 0; frame < 3000; frame++)
			{
				if (Application.isQuit)
				{
					Console.WriteLine("The game quit.");
					return 0;
				}
				if (missing != null)
				{
					Console.WriteLine("The game loads the prefab " + missing + ", which the project does not hold: the run stops here.");
					return 0;
				}
				if (bPressLogin)
				{
					PressKakaoLogin();
				}
				EngineLoop.Frame(0.02f);
				// Real time passes for the server's answers.
				System.Threading.Thread.Sleep(1);
			}
		}
		Console.WriteLine("The run ended after its last frame.");
		return 0;
	}

	/// <summary>Starts the game server stand-in and points the game's server addresses at it.</summary>
	public static GameServer StartServer()
	{
		GameServer server = new GameServer(0);
		WWW.hostMap.Clear();
		WWW.hostMap["www.gameserver.example"] = "127.0.0.1:" + server.Port;
		WWW.hostMap["gameapi.kakao.com"] = "127.0.0.1:" + server.Port;
		return server;
	}

	// Presses the Kakao login button once it shows: down in one frame, up in the next.
	static int s_PressStep;
	static void PressKakaoLogin()
	{
		GameObject logo = GameObject.Find("GameLogo");
		if (logo == null || s_PressStep > 1)
		{
			return;
		}
		GameObject button = logo.GetComponent<GameLogo>().m_ButtonLoginKakao;
		if (!GameLogo.m_bKakaoLoginButtonShow || !button.activeInHierarchy)
		{
			return;
		}
		Rect r = button.GetComponent<GUITexture>().GetScreenRect();
		Vector2 p = new Vector2(r.x + r.width * 0.5f, r.y + r.height * 0.5f);
		Input.AddTouch(new Touch(0, s_PressStep == 0 ? TouchPhase.Began : TouchPhase.Ended, p));
		s_PressStep++;
	}

	static GameObject Scripted<T>(string name, Action<T> inspector) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		inspector(go.AddComponent<T>());
		go.SetActive(true);
		return go;
	}

	/// <summary>The first scene: IAPManager with MyDBNet and MyTime beside it, KakaoAPI and GameMainLobby.</summary>
	public static GameMainLobby FirstScene(GameBuild build, bool freeLicense)
	{
		GameObject iap = Scripted<IAPManager>("IAPManager", m =>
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
		iap.AddComponent<MyDBNet>();
		iap.AddComponent<MyTime>();
		GameObject kakao = Scripted<KakaoAPI>("KakaoAPI", m => { });
		GameObject lobby = Scripted<GameMainLobby>("GameMainLobby", m =>
		{
			m.m_IAPManagerTemp = iap;
			m.m_KakaoAPITemp = kakao;
		});
		return lobby.GetComponent<GameMainLobby>();
	}

	/// <summary>Builds the root objects of the scene that the game loads.</summary>
	public static void LoadScene(string name)
	{
		if (name == "GameLogo")
		{
			GameLogoScene();
		}
		if (name == "GamePlay")
		{
			GamePlayScene();
		}
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// A silent button (no GamePlay plays sounds in the logo scene) at a place on the screen.
	static GameObject LogoButton(GameObject parent, string name, float x)
	{
		GameObject go = Child(parent, name);
		go.transform.position = new Vector3(x, 0.2f, 0);
		GUITexture tex = go.AddComponent<GUITexture>();
		tex.pixelInset = new Rect(-100, -30, 200, 60);
		MyExButton b = go.AddComponent<MyExButton>();
		b.m_TexButton = tex;
		b.m_SoundN = -1;
		return go;
	}

	/// <summary>The GameLogo scene: GameLogo with the login group, the Kakao and Guest buttons and the message text.</summary>
	public static GameLogo GameLogoScene()
	{
		GameObject go = new GameObject("GameLogo");
		go.SetActive(false);
		GameLogo logo = go.AddComponent<GameLogo>();
		logo.m_KakaoLoginGroup = Child(go, "KakaoLoginGroup");
		logo.m_ButtonLoginKakao = LogoButton(logo.m_KakaoLoginGroup, "ButtonLoginKakao", 0.35f);
		logo.m_ButtonLoginGuest = LogoButton(logo.m_KakaoLoginGroup, "ButtonLoginGuest", 0.65f);
		logo.m_TextKakaoMsg = Child(go, "TextKakaoMsg").AddComponent<GUIText>();
		go.SetActive(true);
		return logo;
	}

	// The message table is inspector data that the project does not hold: each entry stands for itself.
	static string[] Messages(string lang)
	{
		string[] s = new string[200];
		for (int i = 0; i < s.Length; i++)
		{
			s[i] = lang + i;
		}
		return s;
	}

	/// <summary>The GamePlay scene: the main camera, two parents deep, with GamePlay and its inspector data; blank art.</summary>
	public static GamePlay GamePlayScene()
	{
		GameObject group = new GameObject("CameraGroup");
		GameObject sub = Child(group, "CameraGroupSub");
		new GameObject("MyMsgTipBar").AddComponent<MyMsgTipBar>();
		Camera ui = new GameObject("UICamera").AddComponent<Camera>();
		GameObject wav1 = new GameObject("WavTemp1");
		wav1.AddComponent<AudioSource>();
		GameObject wavHigh = new GameObject("WavTempHigh");
		wavHigh.AddComponent<AudioSource>();

		GameObject cam = new GameObject("Main Camera");
		cam.SetActive(false);
		cam.tag = "MainCamera";
		cam.transform.parent = sub.transform;
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		GamePlay play = cam.AddComponent<GamePlay>();
		play.m_UICamera = ui;
		play.m_CameraGroup = group;
		play.m_WavTemp1 = wav1;
		play.m_WavTempHigh = wavHigh;
		play.m_Wavs = new AudioClip[20];
		play.m_ImgFly = new Texture2D[GameFly.m_MaxPlayerKind];
		play.m_ImgValcan = new Texture2D[GameFly.m_MaxValcanKind];
		play.m_StrMsgKor = Messages("k");
		play.m_StrMsgEng = Messages("e");
		cam.SetActive(true);
		return play;
	}
}
