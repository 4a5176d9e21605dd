using System;
using System.IO;
using System.Linq;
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
		action();
		Console.SetError(standardError);
		return logged.ToString().Split('\n').Last(line => line.StartsWith(SentLogPrefix)).Substring(SentLogPrefix.Length).TrimEnd('\r');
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
