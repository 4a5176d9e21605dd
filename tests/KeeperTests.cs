/*
 * Checks that the free-kick keeper saves a straight swipe and a shot within its reach but not one
 * into the top corner. Each shot is watched for the keeper's collide flag.
 */
using UnityEngine;
using Xunit;

public class KeeperTests
{
	[Fact]
	public void AStraightSwipeAtTheKeeperIsSaved()
	{
		GameDriver driver = KickSetup.StartFromThePlayMenu("Free Kick");
		KickSetup.FaceGoalFrom(15f);
		ShotWatch saved = KickSetup.Watch(() => GoalKeeperBehaviour.Instance.goalKeeperCollide.AlreadyCollidedAtThisStage);

		driver.Swipe(512, 580, 512, 120, 0);

		Assert.True(saved.Seen);
		Assert.Equal(0, GameManager.Instance.NumberOfGoals);
		Assert.Equal(1, GameManager.Instance.NumberOfKicks);
	}

	// Aim: sideways part of the screen direction (up is 1); height: from the ground (0) towards the bar (1).
	[Theory]
	[InlineData(0.12f, 0.5f, true)]
	[InlineData(0.21f, 0.9f, false)]
	public void TheKeeperDivesForShotsInItsReachButNotIntoTheTopCorner(float aim, float height, bool saved)
	{
		GameDriver driver = KickSetup.StartFromThePlayMenu("Free Kick");
		KickSetup.FaceGoalFrom(15f);
		ShotWatch hitTheKeeper = KickSetup.Watch(() => GoalKeeperBehaviour.Instance.goalKeeperCollide.AlreadyCollidedAtThisStage);

		// The direction (aim, 1, 0) is normalized, so aim 0.12 turns the shot about 7 degrees
		// sideways and 0.21 about 12 degrees.
		BallPhysics.Instance.FireBallToDirection(new Vector3(aim, 1f, 0f).normalized, KickSetup.Strength(height));
		driver.Wait(4.5f);

		Assert.Equal(saved, hitTheKeeper.Seen);
		Assert.Equal(saved ? 0 : 1, GameManager.Instance.NumberOfGoals);
	}
}
