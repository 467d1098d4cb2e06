/*
 * Tests that drive the lobby screens with taps and message-box answers. They cover buying a
 * fighter and valcan rounds, the shop, the setup toggles and language, the map select and its star
 * cost, the version lock, quitting and star recharge. Title and InfoWindow find the title bar and
 * its info window through the GamePlay object. StageButton runs frames until the map select has
 * made the button for a given stage. Prices and counts are checked as exact before-and-after
 * numbers.
 */
using UnityEngine;
using Xunit;

public class LobbyTests
{
	static UITitleInfo Title(GamePlay play)
	{
		// GetUITitleInfo returns an object, and its UITitleInfo component is taken from it.
		return play.GetUITitleInfo().GetComponent<UITitleInfo>();
	}

	static PlayerInfoWindow InfoWindow(GamePlay play)
	{
		return Title(play).GetPlayerInfoWindow().GetComponent<PlayerInfoWindow>();
	}

	[Fact]
	public void ChoosingAndBuyingAFighterAndAValcan()
	{
		GamePlay play = TestScene.StartLobby(GameBuild.GameBuildGlobal);
		// Fighter 1 is unlocked here so that tapping its slot on the bottom bar can select it.
		GamePlay.m_UnlockPlayer = 1;
		UIMainWeapon main = TestScene.Screen<UIMainWeapon>("UIMainWeapon");

		// Child 1 of the bottom bar is fighter 1. The info window then shows 120 and the name
		// field shows "Air Fox".
		TestScene.Tap(main.m_BarBottom.transform.GetChild(1));
		Assert.Equal(1, GameFly.m_SelectedPlayer);
		Assert.Equal("120", InfoWindow(play).m_TextInfo1.text);
		Assert.Equal("Air Fox", main.m_TextName.text);

		// 30,000 gold is more than the player has: the shop opens on the Gold tab.
		TestScene.Tap(main.m_BtnBuy);
		// The first answer confirms the purchase. The second closes the box that reports too
		// little gold, e21, after which the shop is open.
		TestScene.AnswerMsgBox(true);
		Assert.Equal("e21", TestScene.AnswerMsgBox(true));
		UIShop shop = TestScene.Screen<UIShop>("UIShop");
		Assert.True(shop.m_GroupGold.activeSelf);
		Assert.False(shop.m_GroupRuby.activeSelf);
		TestScene.Tap(shop.m_BtnClose);

		GamePlay.m_GoldCount = 40000;
		TestScene.Tap(main.m_BtnBuy);
		TestScene.AnswerMsgBox(true);
		Assert.Equal("e131", TestScene.AnswerMsgBox(true));
		// 40,000 gold minus the 30,000 price leaves 10,000.
		Assert.Equal(10000, GamePlay.m_GoldCount);
		Assert.Equal(1, GamePlay.m_BuyPlayer);

		TestScene.Tap(Title(play).m_BtnValcanWeapon);
		UIValcanWeapon valcan = TestScene.Screen<UIValcanWeapon>("UIValcanWeapon");
		TestScene.Tap(valcan.m_BarBottom.transform.GetChild(3));
		Assert.Equal(3, GameFly.m_SelectedValcan);
		Assert.Equal("440", InfoWindow(play).m_TextInfo1.text);
		// The valcan in slot 3 is selected, and its buy button is hidden.
		Assert.False(valcan.m_BtnBuy.activeSelf);

		TestScene.Tap(valcan.m_BarBottom.transform.GetChild(0));
		int count = GamePlay.m_BuyValcanCount[0];
		TestScene.Tap(valcan.m_BtnBuy);
		TestScene.AnswerMsgBox(true);
		TestScene.AnswerMsgBox(true);
		Assert.Equal(9000, GamePlay.m_GoldCount);
		Assert.Equal(count + 100, GamePlay.m_BuyValcanCount[0]);
		// Valcan 0 costs 1,000 gold (10,000 down to 9,000) and adds 100 rounds. The info window
		// shows the count formatted by GamePlay.Get3Str.
		Assert.Equal(Get3(count + 100), InfoWindow(play).m_TextInfo3.text);

		// The purchase is cleared in memory and then reloaded, which shows it was saved with the
		// gold.
		GamePlay.m_BuyPlayer = 0;
		GamePlay.LoadGameInfo();
		Assert.Equal(1, GamePlay.m_BuyPlayer);
		Assert.Equal(9000, GamePlay.m_GoldCount);
	}

	static string Get3(int n)
	{
		return GamePlay.Get3Str(n);
	}

	[Fact]
	public void TheShopSellsGoldAndStarsForRubies()
	{
		GamePlay play = TestScene.StartLobby(GameBuild.GameBuildKakao);
		// Twenty rubies are enough for the first two purchases below but not for the third.
		GamePlay.m_RubyCount = 20;
		int gold = GamePlay.m_GoldCount;
		int stars = GamePlay.m_StarCount;
		TestScene.Tap(Title(play).m_BtnShop);
		UIShop shop = TestScene.Screen<UIShop>("UIShop");

		TestScene.Tap(shop.m_BtnTabGold);
		TestScene.Tap(shop.m_BtnGold1);
		TestScene.AnswerMsgBox(true);
		Assert.Equal("k11", TestScene.AnswerMsgBox(true));
		Assert.Equal(17, GamePlay.m_RubyCount);
		// Gold pack 1 costs 3 rubies (20 down to 17) and gives 4,500 gold.
		Assert.Equal(gold + 4500, GamePlay.m_GoldCount);

		TestScene.Tap(shop.m_BtnTabStar);
		TestScene.Tap(shop.m_BtnStar1);
		TestScene.AnswerMsgBox(true);
		TestScene.AnswerMsgBox(true);
		Assert.Equal(14, GamePlay.m_RubyCount);
		// Star pack 1 costs another 3 rubies (17 down to 14) and gives 9 stars.
		Assert.Equal(stars + 9, GamePlay.m_StarCount);

		TestScene.Tap(shop.m_BtnStar5);
		// Star pack 5 is answered with one box, k82, and leaves both the rubies and the stars
		// unchanged.
		Assert.Equal("k82", TestScene.AnswerMsgBox(true));
		Assert.Equal(14, GamePlay.m_RubyCount);
		Assert.Equal(stars + 9, GamePlay.m_StarCount);
	}

	[Fact]
	public void SetupTogglesAndSavesTheSettingsAndSwitchesTheLanguage()
	{
		GamePlay play = TestScene.StartLobby(GameBuild.GameBuildGlobal);
		TestScene.Tap(Title(play).m_BtnSetup);
		UISetup setup = TestScene.Screen<UISetup>("UISetup");

		TestScene.Tap(setup.m_BtnMusic);
		TestScene.Tap(setup.m_BtnWav);
		TestScene.Tap(setup.m_BtnVibrate);
		TestScene.Tap(setup.m_BtnNotify);
		TestScene.Tap(setup.m_BtnHelp);
		// Each tap toggles a setting. The first four settings go from on to off, and help goes
		// from off to on.
		Assert.False(GamePlay.m_bSetupSoundMusic || GamePlay.m_bSetupSoundEff || GamePlay.m_bSetupVibrate || GamePlay.m_bSetupNotify);
		Assert.True(GamePlay.m_bSetupHelp);
		Assert.False(setup.m_CheckMusic.gameObject.activeSelf);
		foreach (string key in new[] { "SetupMusic", "SetupEff", "SetupVibrate", "SetupNotify" })
		{
			// The default passed to GetInt is the opposite of the expected value, so a key that
			// was never saved cannot pass.
			Assert.Equal(0, PlayerPrefs.GetInt(GamePlay.m_PlayerPrefTitleStr + key, 1));
		}
		Assert.Equal(1, PlayerPrefs.GetInt(GamePlay.m_PlayerPrefTitleStr + "SetupHelp", 0));

		TestScene.Tap(setup.m_BtnLangKor);
		// After switching to Korean, message 82 comes back in its Korean form. The choice is kept
		// under MyGameLanguage.
		Assert.Equal("k82", play.GetMsgStr(82));
		Assert.Equal("Korean", PlayerPrefs.GetString("MyGameLanguage", string.Empty));
		TestScene.Tap(setup.m_BtnLangEng);
		Assert.Equal("e82", play.GetMsgStr(82));
	}

	static GameObject StageButton(int stage)
	{
		// Runs frames until the stage-th clone of ButtonMapSelect is among the map's children.
		MapSelect map = TestScene.Screen<MapSelect>("MapSelect");
		GameObject button = null;
		TestScene.RunUntil(() =>
		{
			int n = 0;
			for (int i = 0; i < map.transform.childCount && button == null; i++)
			{
				// n++ is compared before it is incremented, so stage 0 is the first clone found.
				// The loop stops as soon as a button is set.
				if (map.transform.GetChild(i).name == "ButtonMapSelect(Clone)" && n++ == stage)
				{
					button = map.transform.GetChild(i).gameObject;
				}
			}
			return button != null;
		});
		return button;
	}

	[Fact]
	public void TheMapSelectStartsAnUnlockedStageForAStar()
	{
		GamePlay play = TestScene.StartLobby(GameBuild.GameBuildKakao);
		GamePlay.m_StarCount = 5;
		GameFly.m_UnlockStage = 5;
		TestScene.Tap(Title(play).m_BtnGamePlay);
		// Opening the map select costs one star: 5 goes down to 4.
		Assert.Equal(4, GamePlay.m_StarCount);

		TestScene.Tap(StageButton(5));
		Assert.Equal("k169", TestScene.AnswerMsgBox(true));
		Assert.False(GamePlay.m_bGamePlay);
		// With the unlock at 5, tapping stage 5 shows k169 and starts nothing. The button for
		// stage 6 is disabled.
		Assert.False(StageButton(6).GetComponent<MyExButton>().IsEnabled());

		TestScene.Tap(StageButton(0));
		TestScene.RunUntil(() => GamePlay.m_GameFly != null);
		Assert.Equal(0, GameFly.m_PlayStage);
		Assert.Equal(UIStep.Play, GamePlay.m_CurUIStep);
		// Starting stage 0 from the map select costs no further star.
		Assert.Equal(4, GamePlay.m_StarCount);
	}

	[Fact]
	public void AnOutdatedVersionLocksTheGame()
	{
		GamePlay play = TestScene.StartLobby(GameBuild.GameBuildKakao);
		// The test server now reports 104 as the latest version. The next server exchange, set off
		// here by a tap, locks the game.
		TestScene.Server.m_LatestVersion = "104";

		TestScene.Tap(Title(play).m_BtnValcanWeapon);
		TestScene.RunUntil(() => GamePlay.m_bGameLock);
		// The first message box asks for the update and carries the server's update link in
		// m_ExStr.
		Assert.Equal("MsgBox_AppVer", GamePlay.m_MsgBoxList[0].m_Id);
		Assert.Equal(TestScene.Server.m_UpdateUrl, GamePlay.m_MsgBoxList[0].m_ExStr);
		Assert.True(GamePlay.IsGameLock());
	}

	[Fact]
	public void EscapeAsksToQuitAndTheQuitWaitsForTheServer()
	{
		TestScene.StartLobby(GameBuild.GameBuildKakao);
		// Waits until the request queue is empty, then stops request processing, so the save and
		// quit below must wait in the queue.
		TestScene.RunUntil(() => MyDBNet.m_MyDBNetList.Count == 0);
		MyDBNet.StopDBProc();
		GamePlay.m_GoldCount = 777;
		GamePlay.SaveGameInfo();

		Input.PressKey(KeyCode.Escape);
		EngineLoop.Frame(0.02f);
		Assert.Equal("k17", TestScene.AnswerMsgBox(true));
		// 40 frames of 0.05 s, 2 s in all, run without the app quitting while no request can be
		// sent.
		EngineLoop.RunUntil(() => false, 0.05f, 40);
		Assert.False(Application.isQuit);

		MyDBNet.StartDBProc();
		// Once processing restarts, the queued save reaches the server and only then does the app
		// quit.
		TestScene.RunUntil(() => Application.isQuit);
		Assert.Contains("gc,777", TestScene.Server.GetSave("1000001"));
	}

	[Fact]
	public void ASpentStarComesBackAfterTheChargeInterval()
	{
		GamePlay play = TestScene.StartLobby(GameBuild.GameBuildKakao);
		GamePlay.m_StarCount = 5;
		TestScene.Tap(Title(play).m_BtnGamePlay);
		// 60 frames of 0.05 s, 3 s, are too short for the spent star to come back.
		EngineLoop.RunUntil(() => false, 0.05f, 60);
		Assert.Equal(4, GamePlay.m_StarCount);

		// Eight minutes pass.
		MyTime.m_HeartFreeChargeTime -= 480.0;
		// The star count must be back at 5 within at most 40 frames.
		TestScene.RunUntil(() => GamePlay.m_StarCount == 5, 40);
	}
}
