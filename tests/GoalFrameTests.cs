using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Shots at the frame, into the nets and through the targets, flown by the ball's own steps in the scene as the start builds it.
/// </summary>
public class GoalFrameTests
{
	static readonly float OuterPostX = GoalArea.Instance.rightBottom.x + 0.12f;
	static readonly float GoalLineZ = GoalArea.Instance.leftBottom.z;

	// Free kick without the keeper, from that distance and angle (180 is straight in front of the goal).
	static GameDriver StartFreeKickFrom(float distance, float angle)
	{
		GameDriver driver = KickSetup.StartFromThePlayMenu("Free Kick");
		GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(false);
		KickSetup.FaceGoalFrom(distance, angle);
		return driver;
	}

	// Kicks, then gives the ball the velocity whose steps (as BallPhysics moves it) reach the point in that time, with no swerve; runs until the shot is judged.
	static void KickThrough(GameDriver driver, Vector3 point, float seconds)
	{
		BallPhysics ball = BallPhysics.Instance;
		ball.FireBallToDirection(Vector3.up, KickSetup.Strength(0.5f));
		float step = BallPathPrecalculator.TIME_STEP;
		int steps = (int)Math.Round(seconds / step);
		ball.Velocity = (point - ball.transform.position - Physics.gravity * (step * step * steps * (steps + 1) * 0.5f)) / (steps * step);
		ball.Swerve = 0f;
		driver.Wait(4.5f);
	}

	[Fact]
	public void ABallThatStrikesTheFrontOfThePostIsTurnedBackAndDoesNotScore()
	{
		GameDriver driver = StartFreeKickFrom(18f, 180f);
		ShotWatch turnedBack = KickSetup.Watch(() => BallPhysics.Instance.Velocity.z < 0f);

		// Fast, into the front of the right post: the step that meets it ends behind it.
		KickThrough(driver, new Vector3(OuterPostX - 0.035f, -5.5f, GoalLineZ + 0.1f), 0.7f);

		Assert.True(turnedBack.Seen);
		Assert.Equal(0, GameManager.Instance.NumberOfGoals);
	}

	[Fact]
	public void ABallInTheGoalIsTurnedBackInByTheSideNet()
	{
		GameDriver driver = StartFreeKickFrom(20f, 160f);
		ShotWatch outThroughTheNet = KickSetup.Watch(() => BallPhysics.Instance.transform.position.z > GoalLineZ && BallPhysics.Instance.transform.position.x < -OuterPostX - 0.1f);

		// Across the goal from the right, into the left side net.
		KickThrough(driver, new Vector3(-OuterPostX - 0.05f, -5.5f, GoalLineZ + 1.5f), 1.5f);

		Assert.False(outThroughTheNet.Seen);
		Assert.Equal(1, GameManager.Instance.NumberOfGoals);
	}

	[Fact]
	public void AGoalAtAnAngleCloseToThePostCounts()
	{
		GameDriver driver = StartFreeKickFrom(20f, 200f);
		Vector3 spot = BallPhysics.Instance.transform.position;
		// Across the goal line 0.15 m inside the right post, low, on to the side net.
		Vector3 onTheLine = new Vector3(GoalArea.Instance.rightBottom.x - 0.15f, -5.6f, GoalLineZ);
		Vector3 beyond = onTheLine + (onTheLine - spot).normalized * 0.6f;

		KickThrough(driver, beyond, 1.5f);

		Assert.Equal(1, GameManager.Instance.NumberOfGoals);
	}

	[Fact]
	public void AShotThroughTheLargeTargetFromFarScoresItsPoints()
	{
		GameDriver driver = KickSetup.StartFromThePlayMenu("Target");
		KickSetup.FaceGoalFrom(28f);
		Vector3 centre = TargetGenerator.Instance.GeneratedTargets[0].transform.position;
		// One step of the flight crosses both the target and the goal plane behind it.
		float goalZ = GoalPhantomArea.Instance.transform.position.z;

		KickThrough(driver, new Vector3(centre.x, centre.y, goalZ + 0.05f), 2f);

		Assert.True(GameManager.Instance.TotalPoints > 0);
	}
}
