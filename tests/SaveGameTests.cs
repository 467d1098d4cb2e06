/*
 * Checks that a global build keeps its progress in PlayerPrefs on the device. A first install
 * loads zeros. A full set of values is saved, zeroed in memory and loaded back intact. The stored
 * string does not use the server's "gc," form. A value copied under another key is not taken as
 * that key's value.
 */
using UnityEngine;
using Xunit;

public class SaveGameTests
{
	[Fact]
	public void GlobalBuildKeepsProgressOnTheDevice()
	{
		TestScene.Reset();
		TestScene.StartGame(GameBuild.GameBuildGlobal);

		// A first install starts with nothing, and saves that.
		GamePlay.CheckFirstInstalled();
		// CheckFirstInstalled comes first, so this load reads the zeros saved for the new install.
		GamePlay.LoadGameInfo();
		Assert.Equal(0, GamePlay.m_RubyCount);
		Assert.Equal(0, GamePlay.m_BuyValcanCount[0]);

		GamePlay.m_GoldCount = 12345;
		GamePlay.m_RubyCount = 77;
		GamePlay.m_StarCount = 4;
		GamePlay.m_UnlockPlayer = 3;
		GamePlay.m_UnlockValcan = 2;
		GamePlay.m_BuyPlayer = 1;
		GameFly.m_UnlockStage = 9;
		GamePlay.m_BuyValcanCount[0] = 500;
		GamePlay.m_BuyValcanCount[9] = 30;
		GameFly.m_SelectedPlayer = 1;
		GameFly.m_SelectedValcan = 9;
		GamePlay.SaveGameInfo();

		string stored = PlayerPrefs.GetString(GamePlay.m_PlayerPrefTitleStr + "save_info", string.Empty);
		Assert.NotEmpty(stored);
		// The device copy is kept under the prefix plus save_info, and it does not contain the
		// "gc," entries that the server save does.
		Assert.DoesNotContain("gc,", stored);

		GamePlay.m_GoldCount = GamePlay.m_RubyCount = GamePlay.m_StarCount = 0;
		GamePlay.m_UnlockPlayer = GamePlay.m_UnlockValcan = GamePlay.m_BuyPlayer = 0;
		GameFly.m_UnlockStage = GameFly.m_SelectedPlayer = GameFly.m_SelectedValcan = 0;
		GamePlay.m_BuyValcanCount[0] = GamePlay.m_BuyValcanCount[9] = 0;
		// Everything was zeroed just before, so each value checked below can only come from the
		// saved data.
		GamePlay.LoadGameInfo();

		Assert.Equal(12345, GamePlay.m_GoldCount);
		Assert.Equal(77, GamePlay.m_RubyCount);
		Assert.Equal(4, GamePlay.m_StarCount);
		Assert.Equal(3, GamePlay.m_UnlockPlayer);
		Assert.Equal(2, GamePlay.m_UnlockValcan);
		Assert.Equal(1, GamePlay.m_BuyPlayer);
		Assert.Equal(9, GameFly.m_UnlockStage);
		Assert.Equal(500, GamePlay.m_BuyValcanCount[0]);
		Assert.Equal(30, GamePlay.m_BuyValcanCount[9]);
		Assert.Equal(1, GameFly.m_SelectedPlayer);
		Assert.Equal(9, GameFly.m_SelectedValcan);

		// A value moved under another key is not read there.
		PlayerPrefs.SetString(GamePlay.m_PlayerPrefTitleStr + "selected_valcan", PlayerPrefs.GetString(GamePlay.m_PlayerPrefTitleStr + "selected_player", string.Empty));
		GamePlay.LoadGameInfo();
		Assert.Equal(1, GameFly.m_SelectedPlayer);
		// The player's value copied under the valcan key is rejected, so the valcan reads 0 and
		// the player value is kept.
		Assert.Equal(0, GameFly.m_SelectedValcan);
	}
}
