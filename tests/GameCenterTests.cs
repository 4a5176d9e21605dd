using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameCenterTests
{
	const string SentLogPrefix = "SENDED>>>";

	// Multiplayer -> Game Center; the new match is initialized in the frame after it is found.
	static GameDriver StartTheTurnBasedMode()
	{
		GameDriver driver = Play.NewScene();
		driver.Click("Multiplayer");
		driver.Click("Game Center");
		return driver;
	}

	// The match data the mode sent last while the action ran, read from its log line on standard error.
	static string Sent(Action action)
	{
		TextWriter standardError = Console.Error;
		StringWriter logged = new StringWriter();
		Console.SetError(logged);
		try
		{
			action();
		}
		finally
		{
			Console.SetError(standardError);
		}

		string sent = null;
		foreach (string line in logged.ToString().Split('\n'))
		{
			if (line.StartsWith(SentLogPrefix))
			{
				sent = line.Substring(SentLogPrefix.Length).TrimEnd('\r');
			}
		}
		Assert.NotNull(sent);
		return sent;
	}

	[Fact]
	public void StartingTheTurnBasedModeSendsTheExtraBallMapAndPassesTheTurn()
	{
		string sent = Sent(() => StartTheTurnBasedMode());

		string map = ExtraBallCircleGeneratorForBeatTheKeeper.Instance.ResultRandomizationMapString;
		Assert.NotEmpty(map);
		Assert.Equal("INITIALIZE_GAME>" + map + ":NO_DATA", sent);
		Assert.False(GameCenterTurnBasedBinding.isCurrentPlayersTurn());
		Assert.Equal(GameManager.GameType.GAME_CENTER_TURN_BASED_BEAT_THE_KEEPER, GameManager.Instance.CurrentGameType);
		Assert.Equal(GameMenuPanels.MenuMode.WaitForInitializationScreenTurnbasedMultiplayer, GameMenuPanels.Instance.CurrentMenu);
	}

	[Fact]
	public void WhenTheOpponentIsReadyPlayStartsAndTheModeAnswersWithItsStage()
	{
		GameDriver driver = StartTheTurnBasedMode();

		string answer = Sent(() => driver.Opponent("PLAYER_READY>NO_DATA"));

		Assert.False(GameManager.Instance.IsInMenuMode);
		Assert.StartsWith("GENERATE_STAGE_AND_KICK>", answer);
		Assert.EndsWith(":" + GameManager.Instance.CameraAngle + ":" + GameManager.Instance.CameraDistance, answer);
		Assert.False(GameCenterTurnBasedBinding.isCurrentPlayersTurn());
	}
}
