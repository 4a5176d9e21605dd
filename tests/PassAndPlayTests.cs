/*
 * Checks pass-and-play beat the keeper: turns alternate, each kick without a goal costs the kicker
 * a life, a goal through an extra-ball circle at the maximum costs the scorer nothing, and equal
 * lives at the end is a draw.
 */
using Xunit;

public class PassAndPlayTests
{
	static PassAndPlayBeatTheKeeperMode StartPassAndPlay()
	{
		Play.NewScene();
		GameManager.Instance.StartNewMultiplayerGame(GameManager.GameType.PASS_AND_PLAY_BEAT_THE_KEEPER);
		return (PassAndPlayBeatTheKeeperMode)GameManager.Instance.ActiveGameMode;
	}

	static int Lives(int player)
	{
		return GameManager.Instance.players[player].numberOfLives;
	}

	[Fact]
	public void TurnsAlternateAndEachKickCostsALifeTillThePlayerWithMoreLivesWins()
	{
		PassAndPlayBeatTheKeeperMode mode = StartPassAndPlay();
		GameManager game = GameManager.Instance;
		game.players[2].numberOfLives = 3;

		// Each Shots.End is a kick that ends without a goal.

		Shots.End();
		// Player 1 has one life left after kicking, and the turn passes to player 2, who still has
		// three.
		Assert.Equal((1, 3, 2), (Lives(1), Lives(2), game.ActivePlayer.index));
		Shots.End();
		Assert.Equal((1, 2, 1), (Lives(1), Lives(2), game.ActivePlayer.index));
		Assert.False(game.IsGameOver);
		// Player 1 loses their last life, which ends the game with player 2 ahead on two lives.
		Shots.End();

		Assert.True(game.IsGameOver);
		Assert.Same(game.players[2], mode.Winner);
	}

	[Fact]
	public void AGoalThroughACircleAtTheMostBallsCostsTheScorerNoBallButTheNextKickStillCostsOne()
	{
		StartPassAndPlay();
		GameManager game = GameManager.Instance;
		game.players[1].numberOfLives = PassAndPlayBeatTheKeeperMode.MAX_NUMBER_OF_LIVES;
		game.players[2].numberOfLives = 3;
		ExtraBallCollide circle = ExtraBallCircleGeneratorForBeatTheKeeper.Instance.GeneratedExtraBallCircles[0];

		Shots.Goal(Shots.Into(circle, 0f, 0f));
		// The scorer keeps the maximum and the turn still passes to player 2, whose plain kick
		// then takes their lives from 3 to 2.
		Assert.Equal((PassAndPlayBeatTheKeeperMode.MAX_NUMBER_OF_LIVES, 2), (Lives(1), game.ActivePlayer.index));
		Shots.End();

		Assert.Equal(2, Lives(2));
	}

	[Fact]
	public void EqualLivesAtTheEndIsADraw()
	{
		PassAndPlayBeatTheKeeperMode mode = StartPassAndPlay();

		// With the default lives on both sides, four kicks without a goal end the game level.
		for (int kick = 0; kick < 4; kick++)
		{
			Assert.False(GameManager.Instance.IsGameOver);
			Shots.End();
		}

		Assert.True(GameManager.Instance.IsGameOver);
		Assert.Equal("DRAW", mode.WinnerId);
	}
}
