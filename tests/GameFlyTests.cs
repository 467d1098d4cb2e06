/*
 * Tests that play one stage of the flying game from the lobby and then check the mission kind, the
 * result, the unlocked and current stage and the gold, all of which GameFly and GamePlay keep in
 * static fields. Each test starts with TestScene.StartLobby, then plays or starts a stage and
 * drives further frames through EngineLoop or TestScene.RunUntil. Once a stage is running,
 * MissionText reads the HUD text that shows the mission count.
 */
using UnityEngine;
using Xunit;

public class GameFlyTests
{
	static string MissionText()
	{
		// This goes through GamePlay.m_GameFly, so it is only called after a stage has been played
		// and the GameFly object exists.
		return GamePlay.m_GameFly.GetComponent<GameFly>().m_TextMissionValue.text;
	}

	[Fact]
	public void ShootingTheEnemiesWinsTheStageAndUnlocksTheNext()
	{
		GamePlay play = TestScene.StartLobby(GameBuild.GameBuildGlobal);
		// The gold held before the stage, so the reward can be checked as an exact difference
		// after the win.
		int gold = GamePlay.m_GoldCount;

		TestScene.PlayStage(play, 0);

		Assert.Equal(GameMission.EnemyKill, GameFly.m_GameMission);
		Assert.Equal(GameResult.Win, GamePlay.m_GameResult);
		Assert.Equal("10 / 10", MissionText());
		Assert.Equal(1, GameFly.m_UnlockStage);
		Assert.Equal(1, GameFly.m_Stage);
		Assert.True(GamePlay.m_PlusGoldCount > 0);
		Assert.Equal(gold + GamePlay.m_PlusGoldCount, GamePlay.m_GoldCount);
		// The score window is a clone of the GameScore prefab. The test keeps running frames until
		// it appears.
		TestScene.RunUntil(() => GameObject.Find("GameScore(Clone)") != null);

		// The unlocked stage is cleared in memory and then loaded back, so the test only passes if
		// the win was saved.
		GameFly.m_UnlockStage = 0;
		GamePlay.LoadGameInfo();
		Assert.Equal(1, GameFly.m_UnlockStage);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void TheRoundIsLostWhenThePlayersEnergyRunsOut()
	{
		GamePlay play = TestScene.StartLobby(GameBuild.GameBuildGlobal);
		((GameObject)Resources.Load("test/Player0", typeof(GameObject))).GetComponent<Player>().m_Energy = 0.1f;
		// The damage screen without its glass texture still fades its red screen.
		((GameObject)Resources.Load("Glass0", typeof(GameObject))).GetComponent<Glass>().m_TexGlass = null;

		TestScene.PlayStage(play, 0, false);
		// One more 0.05 s frame before the checks.
		EngineLoop.Frame(0.05f);
		Assert.Empty(EngineLoop.Exceptions);

		Assert.True(GameFly.m_Player.GetComponent<Player>().IsDie());
		Assert.Equal(GameResult.Lose, GamePlay.m_GameResult);
		Assert.Equal(0, GameFly.m_UnlockStage);
		Assert.Equal(0, GameFly.m_Stage);
		Assert.False(GameFly.IsPlayable());
	}

	[Fact]
	public void ABossStageIsWonOnlyByKillingTheBoss()
	{
		GamePlay play = TestScene.StartLobby(GameBuild.GameBuildGlobal);

		TestScene.PlayStage(play, 4);

		Assert.Equal(GameMission.BossKill, GameFly.m_GameMission);
		Assert.Equal(GameResult.Win, GamePlay.m_GameResult);
		Assert.Equal("1 / 1", MissionText());
		// Winning stage n unlocks n + 1. Stage 4 gives 5 here, as stage 0 gave 1 in the first
		// test.
		Assert.Equal(5, GameFly.m_UnlockStage);
	}

	[Fact]
	public void ASurviveStageIsWonWhenTheTimeIsUp()
	{
		GamePlay play = TestScene.StartLobby(GameBuild.GameBuildGlobal);

		TestScene.PlayStage(play, 2);

		Assert.Equal(GameMission.Survive, GameFly.m_GameMission);
		Assert.Equal(GameResult.Win, GamePlay.m_GameResult);
		Assert.True(GameFly.m_PlayTime >= GameFly.m_MissionTimeTarget);
		// The win must come at or after the mission time, and less than 0.1 s after it.
		Assert.True(GameFly.m_PlayTime < GameFly.m_MissionTimeTarget + 0.1f);
		Assert.Equal("32 / 32", MissionText());
	}

	[Fact]
	public void EscapeDuringPlayPausesAndStopsTheRound()
	{
		GamePlay play = TestScene.StartLobby(GameBuild.GameBuildGlobal);
		TestScene.StartStage(play, 0);

		Input.PressKey(KeyCode.Escape);
		EngineLoop.Frame(0.05f);
		// A time scale of 0 shows that the game is paused while the message box is open.
		Assert.Equal(0.0f, Time.timeScale);
		// AnswerMsgBox returns the string of the message it answered. With English text these
		// start with "e", with Korean text with "k", as LobbyTests shows. Answering yes restores
		// the time scale and ends the round as a loss.
		Assert.Equal("e17", TestScene.AnswerMsgBox(true));
		Assert.Equal(1.0f, Time.timeScale);
		Assert.True(GamePlay.m_bGameOver);
		Assert.Equal(GameResult.Lose, GamePlay.m_GameResult);
	}
}
