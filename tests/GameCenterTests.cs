using UnityEngine;
using Xunit;

public class GameCenterTests
{
	// Multiplayer -> Game Center; the new match is initialized in the frame after it is found.
	static GameDriver StartTheTurnBasedMode()
	{
		GameDriver driver = Play.NewScene();
		driver.Click("Multiplayer");
		driver.Click("Game Center");
		return driver;
	}

	[Fact]
	public void StartingTheTurnBasedModeSendsTheExtraBallMapAndPassesTheTurn()
	{
		StartTheTurnBasedMode();

		string map = ExtraBallCircleGeneratorForBeatTheKeeper.Instance.ResultRandomizationMapString;
		Assert.NotEmpty(map);
		Assert.Equal("INITIALIZE_GAME>" + map + ":NO_DATA", GameCenterTurnBasedBinding.getMatchData());
		Assert.False(GameCenterTurnBasedBinding.isCurrentPlayersTurn());
		Assert.Equal(GameManager.GameType.GAME_CENTER_TURN_BASED_BEAT_THE_KEEPER, GameManager.Instance.CurrentGameType);
		Assert.Equal(GameMenuPanels.MenuMode.WaitForInitializationScreenTurnbasedMultiplayer, GameMenuPanels.Instance.CurrentMenu);
	}

	[Fact]
	public void WhenTheOpponentIsReadyPlayStartsAndTheModeAnswersWithItsStage()
	{
		GameDriver driver = StartTheTurnBasedMode();

		driver.Opponent("PLAYER_READY>NO_DATA");

		Assert.False(GameManager.Instance.IsInMenuMode);
		string answer = GameCenterTurnBasedBinding.getMatchData();
		Assert.StartsWith("GENERATE_STAGE_AND_KICK>", answer);
		Assert.EndsWith(":" + GameManager.Instance.CameraAngle + ":" + GameManager.Instance.CameraDistance, answer);
		Assert.False(GameCenterTurnBasedBinding.isCurrentPlayersTurn());
	}
}
