/*
 * Tests of start-up, sign-in and server saves that reach the native layer through
 * com.unity3d.player. Native answers arrive as UnitySendMessage calls or as preset store results,
 * and the server is the test server behind TestScene.Server. Some tests reset and start the game
 * themselves to watch the early steps. The others start from the lobby and wait on the request
 * queue before reading what the server stored. USER is the id that the Kakao sign-in logs in as.
 */
using com.unity3d.player;
using UnityEngine;
using Xunit;

public class NativeAndServerTests
{
	/// <summary>
	/// The user id the test server gives at sign-in. Saves on the server are looked up under it.
	/// </summary>
	const string USER = "1000001";

	[Fact]
	public void KakaoStartUpPassesTheRootingCheckAndLoadsTheLogo()
	{
		// Reset comes before StartGame so the start-up runs from a clean state, not after a lobby
		// left by another test.
		TestScene.Reset();
		TestScene.StartGame(GameBuild.GameBuildKakao);
		// Right after the start the hacking check is running. It is over, with no rooting found,
		// once the logo level has loaded.
		Assert.True(GameMainLobby.m_bCheckHacking);

		TestScene.RunUntil(() => Application.loadedLevelName == "GameLogo");
		Assert.False(GameMainLobby.m_bCheckHacking);
		Assert.False(GameMainLobby.m_bRooting);
		Assert.False(Application.isQuit);
	}

	[Fact]
	public void AGlobalBuildQuitsWhenItsLicenceIsRefused()
	{
		TestScene.Reset();
		// The false argument starts the global build with its licence refused. The app then quits
		// before any level loads.
		TestScene.StartGame(GameBuild.GameBuildGlobal, false);

		TestScene.RunUntil(() => Application.isQuit);
		Assert.True(IAPManager.m_bLicenseDontAllow);
		Assert.False(IAPManager.m_bLicenseAllow);
		Assert.Equal(string.Empty, Application.loadedLevelName);
	}

	[Fact]
	public void KakaoSignInLogsIntoTheGameServer()
	{
		TestScene.StartLobby(GameBuild.GameBuildKakao);

		Assert.True(GamePlay.IsLogin());
		Assert.Equal(USER, GamePlay.m_UserId);
		Assert.Equal("GamePlay", Application.loadedLevelName);
		// Sign-in also leads to a save on the server, and the test waits for it.
		TestScene.RunUntil(() => TestScene.Server.GetSave(USER) != null);
	}

	[Fact]
	public void AFailedSignInShowsTheErrorAndTheLoginButtonAgain()
	{
		TestScene.Reset();
		TestScene.StartGame(GameBuild.GameBuildKakao);
		TestScene.RunUntil(() => Application.loadedLevelName == "GameLogo");
		// One more frame before the logo object is looked up and its login button is checked as
		// hidden.
		EngineLoop.Frame(0.02f);
		GameLogo logo = GameObject.Find("GameLogo").GetComponent<GameLogo>();
		Assert.False(logo.m_ButtonLoginKakao.activeSelf);

		// Sends the failed-login answer to the KakaoAPI object as the native side would, with
		// "network" as its reason.
		UnityPlayer.UnitySendMessage("KakaoAPI", "Unity_LoginCompleteFailed", "network");
		TestScene.RunUntil(() => logo.m_TextKakaoMsg.text == "Kakao Login ERROR !!");
		Assert.True(logo.m_ButtonLoginKakao.activeSelf);
		Assert.False(GamePlay.IsLogin());
	}

	[Fact]
	public void ASaveOnTheServerComesBackAtTheNextLogin()
	{
		TestScene.StartLobby(GameBuild.GameBuildKakao);
		TestScene.RunUntil(() => MyDBNet.m_MyDBNetList.Count == 0);
		GamePlay.m_GoldCount = 4321;
		GameFly.m_UnlockStage = 7;
		GamePlay.m_BuyValcanCount[2] = 40;
		GamePlay.SaveGameInfo();
		TestScene.RunUntil(() => MyDBNet.m_MyDBNetList.Count == 0);
		Assert.Contains("gc,4321", TestScene.Server.GetSave(USER));

		GamePlay.m_GoldCount = 0;
		GameFly.m_UnlockStage = 0;
		GamePlay.m_BuyValcanCount[2] = 0;
		// The login flag is cleared first so that IsLogin below waits for the answer to this new
		// login.
		GamePlay.m_bLogin = false;
		// Sends the login command to user.php with the user id made into a command string. The
		// answer loads the server save over the values zeroed above.
		MyDBNet.PhpSendCmd("kakao_login", MyDBNet.PhpMakeCmd(new string[] { USER }), 0, string.Empty, "user.php");
		TestScene.RunUntil(() => GamePlay.IsLogin());
		Assert.Equal(4321, GamePlay.m_GoldCount);
		Assert.Equal(7, GameFly.m_UnlockStage);
		Assert.Equal(40, GamePlay.m_BuyValcanCount[2]);
	}

	[Fact]
	public void RubiesAreAddedOnlyWhenTheStoreAnswersPaid()
	{
		GamePlay play = TestScene.StartLobby(GameBuild.GameBuildKakao);
		int rubies = GamePlay.m_RubyCount;
		TestScene.Tap(play.GetUITitleInfo().GetComponent<UITitleInfo>().m_BtnShop);
		UIShop shop = TestScene.Screen<UIShop>("UIShop");

		TestScene.Tap(shop.m_BtnRuby1);
		TestScene.AnswerMsgBox(true);
		Assert.Equal("k12", TestScene.AnswerMsgBox(true));
		// With no paid answer from the store, k12 is shown and the rubies stay the same.
		Assert.Equal(rubies, GamePlay.m_RubyCount);

		// Makes the store answer paid for the next purchase only.
		UnityPlayerActivity.PayNextPurchase();
		TestScene.Tap(shop.m_BtnRuby1);
		TestScene.AnswerMsgBox(true);
		Assert.Equal("k11", TestScene.AnswerMsgBox(true));
		Assert.Equal(rubies + 10, GamePlay.m_RubyCount);
		TestScene.RunUntil(() => MyDBNet.m_MyDBNetList.Count == 0);
		// The new ruby count reaches the server save as an "rc," entry.
		Assert.Contains("rc," + (rubies + 10), TestScene.Server.GetSave(USER));
	}

	[Fact]
	public void LogoutAndUnregisterFromMyInfoGoBackToTheLogo()
	{
		GamePlay play = TestScene.StartLobby(GameBuild.GameBuildKakao);
		TestScene.Tap(play.GetUITitleInfo().GetComponent<UITitleInfo>().m_BtnMyInfo);
		TestScene.Tap(TestScene.Screen<UIMyInfo>("UIMyInfo").m_BtnLogout);
		Assert.Equal("k25", TestScene.AnswerMsgBox(true));
		TestScene.RunUntil(() => Application.loadedLevelName == "GameLogo");
		Assert.False(GamePlay.IsLogin());

		// Gold is set before signing in again, so the reset to 0 after unregistering can be seen
		// in memory and in the server save.
		GamePlay.m_GoldCount = 500;
		play = TestScene.SignIn();
		TestScene.Tap(play.GetUITitleInfo().GetComponent<UITitleInfo>().m_BtnMyInfo);
		TestScene.Tap(TestScene.Screen<UIMyInfo>("UIMyInfo").m_BtnUnregist);
		Assert.Equal("k101", TestScene.AnswerMsgBox(true));
		TestScene.RunUntil(() => Application.loadedLevelName == "GameLogo");
		Assert.False(GamePlay.IsLogin());
		Assert.Equal(0, GamePlay.m_GoldCount);
		TestScene.RunUntil(() => TestScene.Server.GetSave(USER).StartsWith("gc,0,"));
	}
}
