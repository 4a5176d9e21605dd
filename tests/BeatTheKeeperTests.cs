using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BeatTheKeeperTests
{
	// The way to the middle of the goal cleared: no keeper, no wall.
	static GameDriver StartWithAnOpenGoal()
	{
		GameDriver driver = KickSetup.StartFromThePlayMenu("Beat the Keeper");
		GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(false);
		DefenseGenerator.Instance.RemoveOldDefenses();
		return driver;
	}

	[Fact]
	public void EachKickCostsABallAndTheGameEndsAtNoneWithTheGoalsInTheHighScores()
	{
		GameDriver driver = StartWithAnOpenGoal();
		// A new game starts with four balls.
		Assert.Equal(4, GameManager.Instance.NumberOfLives);

		List<int> ballsLeft = new List<int>();
		driver.Swipe(512, 580, 512, 120, 0);
		ballsLeft.Add(GameManager.Instance.NumberOfLives);
		for (int i = 0; i < 3; i++)
		{
			// Far wide of the post.
			driver.Swipe(512, 580, 750, 300, 0);
			ballsLeft.Add(GameManager.Instance.NumberOfLives);
		}
		// Gives the game time to reach its game-over menu after the last ball.
		driver.Wait(2f);

		Assert.Equal(new[] { 3, 2, 1, 0 }, ballsLeft);
		Assert.Equal(1, GameManager.Instance.NumberOfGoals);
		Assert.True(GameManager.Instance.IsGameOver);
		Assert.Equal(GameMenuPanels.MenuMode.GameOverForBeatTheKeeper, GameMenuPanels.Instance.CurrentMenu);
		HighScoreData.UpdateHighScores(GameManager.GameType.BEAT_THE_KEEPER);
		// The one goal is the only entry.
		Assert.Equal(new[] { "1" }, HighScoreData.UpdatedHighScores);
	}

	// A golden circle gives two balls, the kick costs one - unless the circle topped the balls up to the most there can be.
	[Theory]
	[InlineData(2, 3)]
	[InlineData(4, BeatTheKeeperMode.MAX_NUMBER_OF_LIVES)]
	public void AGoalThroughAGoldenCircleGivesTwoBalls(int ballsBefore, int ballsAfter)
	{
		GameDriver driver = StartWithAnOpenGoal();
		ExtraBallCollide circle = ExtraBallCircleGeneratorForBeatTheKeeper.Instance.GeneratedExtraBallCircles[0];
		// Two balls is what makes the circle golden rather than a plain extra-ball circle.
		circle.ExtraLifeCount = 2;
		// Spread over the whole goal mouth.
		circle.transform.position = new Vector3(0f, -4.72f, circle.transform.position.z);
		circle.transform.localScale = Vector3.one * 3f;
		GameManager.Instance.NumberOfLives = ballsBefore;

		driver.Swipe(512, 580, 512, 120, 0);

		Assert.Equal(1, GameManager.Instance.NumberOfGoals);
		// 2 + 2 − 1 = 3. From 4 the result is capped at MAX_NUMBER_OF_LIVES.
		Assert.Equal(ballsAfter, GameManager.Instance.NumberOfLives);
		BeatTheKeeperMode mode = (BeatTheKeeperMode)GameManager.Instance.ActiveGameMode;
		Assert.Equal(1, mode.GoldenBallCirclesHit);
		Assert.Equal(0, mode.ExtraBallCirclesHit);
	}
}
