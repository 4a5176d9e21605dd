/*
 * Checks that in bend-it-like a shot through a bonus circle and then a target scores the target's
 * points twice and adds its seconds twice.
 */
using UnityEngine;
using Xunit;

public class BendItLikeTests
{
	[Fact]
	public void ATargetHitThroughABonusCircleDoublesPointsAndTime()
	{
		Play.NewScene();
		GameManager game = GameManager.Instance;
		game.StartNewSinglePlayerGame(GameManager.GameType.BEND_IT_LIKE);
		BonusCollide bonusCircle = BonusCircleGenerator.Instance.GeneratedBonusCircles[0];
		TargetCollide target = TargetGenerator.Instance.GeneratedTargets[0];
		float time = game.TimeLeft;

		Shots.Goal(Shots.Into(bonusCircle, 0f, 0f), Shots.Into(target, 0f, 0f));

		// The target's own points stay at 100, so the doubling shows only in the game's totals.
		Assert.Equal(100, target.Points);
		Assert.Equal(2 * 100, game.TotalPoints);
		Assert.Equal(2 * target.SecondsToAdd, game.TimeLeft - time);
	}
}
