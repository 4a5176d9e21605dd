using System;
using System.Globalization;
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
		// Log lines are caught by swapping Console.Error for the length of the action, then
		// putting it back.
		Console.SetError(logged);
		action();
		Console.SetError(standardError);
		// Only the last sent message counts. TrimEnd drops the \r of a CRLF line.
		return logged.ToString().Split('\n').Last(line => line.StartsWith(SentLogPrefix)).Substring(SentLogPrefix.Length).TrimEnd('\r');
	}

	[Fact]
	public void StartingTheTurnBasedModeSendsTheExtraBallMapAndPassesTheTurn()
	{
		string sent = Sent(() => StartTheTurnBasedMode());

		string map = ExtraBallCircleGeneratorForBeatTheKeeper.Instance.ResultRandomizationMapString;
		Assert.NotEmpty(map);
		// The message is the kind, '>', the map and ':NO_DATA'. The turn then goes to the
		// opponent.
		Assert.Equal("INITIALIZE_GAME>" + map + ":NO_DATA", sent);
		Assert.False(GameCenterTurnBasedBinding.isCurrentPlayersTurn());
		Assert.Equal(GameManager.GameType.GAME_CENTER_TURN_BASED_BEAT_THE_KEEPER, GameManager.Instance.CurrentGameType);
		Assert.Equal(GameMenuPanels.MenuMode.WaitForInitializationScreenTurnbasedMultiplayer, GameMenuPanels.Instance.CurrentMenu);
	}

	// On devices whose locale writes decimals with a comma, as the match data goes both ways.
	[Fact]
	public void WhenTheOpponentIsReadyPlayStartsAndTheModeAnswersWithItsStage()
	{
		GameDriver driver = StartTheTurnBasedMode();

		string answer = null;
		Play.WithCommaDecimals(() => answer = Sent(() => driver.Opponent("PLAYER_READY>NO_DATA")));

		float angle = GameManager.Instance.CameraAngle;
		float distance = GameManager.Instance.CameraDistance;
		Assert.False(GameManager.Instance.IsInMenuMode);
		Assert.StartsWith("GENERATE_STAGE_AND_KICK>", answer);
		// Angle and distance are written with the invariant '.', though the culture in force
		// writes a comma.
		Assert.EndsWith(":" + angle.ToString(CultureInfo.InvariantCulture) + ":" + distance.ToString(CultureInfo.InvariantCulture), answer);
		Assert.False(GameCenterTurnBasedBinding.isCurrentPlayersTurn());

		// The opponent's device reads the stage back as it was sent.
		GameManager.Instance.CameraAngle = GameManager.Instance.CameraDistance = 0f;
		Play.WithCommaDecimals(() => driver.Opponent(answer));
		// Exact equality: the round trip loses nothing.
		Assert.Equal((angle, distance), (GameManager.Instance.CameraAngle, GameManager.Instance.CameraDistance));
	}
}
