/*
 * Runs the settings window: it opens with a two-step scale tween, mirrors GamePlay's static
 * options as check marks, and on a button click toggles the option, saves the setup and refreshes
 * the marks. The language buttons instead switch the language and refresh every language-aware
 * text under this window and the title info UI.
 */
using UnityEngine;

public class UISetup : MonoBehaviour
{
	public GUITexture m_BtnMusic;
	public GUITexture m_BtnWav;
	public GUITexture m_BtnVibrate;
	public GUITexture m_BtnNotify;
	public GUITexture m_BtnHelp;
	public GUITexture m_BtnLangKor;
	public GUITexture m_BtnLangEng;
	public GUITexture m_CheckMusic;
	public GUITexture m_CheckWav;
	public GUITexture m_CheckVibrate;
	public GUITexture m_CheckNotify;
	public GUITexture m_CheckHelp;
	public GUITexture m_CheckLangKor;
	public GUITexture m_CheckLangEng;
	public GameObject m_BtnClose;
	public GameObject m_Etc;
	public GameObject m_Window1;

	// Use this for initialization
	void Start()
	{
		ResetCheck();

		ShowWindowProc();
	}

	void ShowWindowProc()
	{
		// The window starts at local scale -0.5 and tweens x to 0 in 0.1 s, then y to 0 with an
		// elastic ease in 0.2 s; m_Etc stays hidden until both steps finish.
		float mm = -0.5f;
		m_Window1.transform.localScale = new Vector3(mm, mm, m_Window1.transform.localScale.z);

		m_Etc.SetActive(false);

		float t = 0.1f;
		iTween.ScaleTo(m_Window1, iTween.Hash(
			"islocal", true,
			"onCompletetarget", gameObject,
			"onComplete", "onCompleteWindowShow1",
			"x", 0,
			"time", t,
			"easetype", iTween.EaseType.easeOutExpo));
	}

	void onCompleteWindowShow1()
	{
		float t = 0.2f;
		iTween.ScaleTo(m_Window1, iTween.Hash(
			"islocal", true,
			"onCompletetarget", gameObject,
			"onComplete", "onCompleteWindowShow2",
			"y", 0,
			"time", t,
			"easetype", iTween.EaseType.easeOutElastic));
	}

	void onCompleteWindowShow2()
	{
		// Sets the final scale exactly, since the elastic ease can leave a small offset.
		m_Window1.transform.localScale = new Vector3(0, 0, m_Window1.transform.localScale.z);

		m_Etc.SetActive(true);
	}

	/// <summary>
	/// Every transform in the tree is updated once: a node calls ChangeTextLangSub on itself, leaf
	/// children get it directly and children with their own children recurse.
	/// </summary>
	void ChangeTextLang(Transform tr)
	{
		ChangeTextLangSub(tr);

		for (int i = 0; i < tr.childCount; i++)
		{
			if (tr.GetChild(i).childCount > 0)
			{
				ChangeTextLang(tr.GetChild(i));
			}
			else
			{
				ChangeTextLangSub(tr.GetChild(i));
			}
		}
	}

	void ChangeTextLangSub(Transform tr)
	{
		// Only objects carrying both a GUIText and a MyChangeTextLang are refreshed.
		if (tr.GetComponent<GUIText>() && tr.GetComponent<MyChangeTextLang>())
		{
			tr.GetComponent<MyChangeTextLang>().ChangeLangText();
		}
	}

	void ResetCheck()
	{
		m_CheckMusic.gameObject.SetActive(GamePlay.m_bSetupSoundMusic);
		m_CheckWav.gameObject.SetActive(GamePlay.m_bSetupSoundEff);
		m_CheckVibrate.gameObject.SetActive(GamePlay.m_bSetupVibrate);
		m_CheckNotify.gameObject.SetActive(GamePlay.m_bSetupNotify);
		m_CheckHelp.gameObject.SetActive(GamePlay.m_bSetupHelp);

		// Any language other than Korean marks the English box.
		if (GamePlay.m_CurLanguage == GameLanguage.Korean)
		{
			m_CheckLangKor.gameObject.SetActive(true);
			m_CheckLangEng.gameObject.SetActive(false);
		}
		else
		{
			m_CheckLangKor.gameObject.SetActive(false);
			m_CheckLangEng.gameObject.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Each branch returns, so at most one button is handled per frame.
		if (m_BtnMusic.GetComponent<MyExButton>().IsBtnClicked())
		{
			GamePlay.m_bSetupSoundMusic = !GamePlay.m_bSetupSoundMusic;

			// Turning music off stops the BGM at once; turning it on restarts the title BGM.
			if (GamePlay.m_bSetupSoundMusic == false)
			{
				Camera.main.GetComponent<GamePlay>().StopBgm();
			}
			else
			{
				Camera.main.GetComponent<GamePlay>().PlayBgm(BgmType.Title);
			}

			ResetCheck();
			GamePlay.SaveGameSetup();
			return;
		}

		if (m_BtnWav.GetComponent<MyExButton>().IsBtnClicked())
		{
			GamePlay.m_bSetupSoundEff = !GamePlay.m_bSetupSoundEff;

			ResetCheck();
			GamePlay.SaveGameSetup();
			return;
		}

		if (m_BtnVibrate.GetComponent<MyExButton>().IsBtnClicked())
		{
			GamePlay.m_bSetupVibrate = !GamePlay.m_bSetupVibrate;

			ResetCheck();
			GamePlay.SaveGameSetup();
			return;
		}

		if (m_BtnNotify.GetComponent<MyExButton>().IsBtnClicked())
		{
			GamePlay.m_bSetupNotify = !GamePlay.m_bSetupNotify;

			ResetCheck();
			GamePlay.SaveGameSetup();
			return;
		}

		if (m_BtnHelp.GetComponent<MyExButton>().IsBtnClicked())
		{
			GamePlay.m_bSetupHelp = !GamePlay.m_bSetupHelp;

			ResetCheck();
			GamePlay.SaveGameSetup();
			return;
		}

		if (m_BtnLangKor.GetComponent<MyExButton>().IsBtnClicked())
		{
			GamePlay.m_CurLanguage = GameLanguage.Korean;

			ResetCheck();

			Camera.main.GetComponent<GamePlay>().SetChangeLanguage(GamePlay.m_CurLanguage);

			ChangeTextLang(this.transform);

			// The title info UI is refreshed only when GamePlay currently returns one.
			GameObject ui = Camera.main.GetComponent<GamePlay>().GetUITitleInfo();
			if (ui != null)
			{
				ChangeTextLang(ui.transform);
			}
			return;
		}

		if (m_BtnLangEng.GetComponent<MyExButton>().IsBtnClicked())
		{
			GamePlay.m_CurLanguage = GameLanguage.English;

			ResetCheck();

			Camera.main.GetComponent<GamePlay>().SetChangeLanguage(GamePlay.m_CurLanguage);

			ChangeTextLang(this.transform);

			GameObject ui = Camera.main.GetComponent<GamePlay>().GetUITitleInfo();
			if (ui != null)
			{
				ChangeTextLang(ui.transform);
			}
			return;
		}

	}
}
