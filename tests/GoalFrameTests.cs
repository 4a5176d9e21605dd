using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Shots at the frame, into the nets and through the targets, flown by the ball's own steps in the scene.
/// </summary>
public class GoalFrameTests
{
	static readonly Vector3 RightPost = GoalArea.Instance.rightBottom;

	// Free kick without the keeper, from that distance and angle.
	static GameDriver StartFreeKickFrom(float distance, float angle)
	{
		GameDriver driver = KickSetup.StartFromThePlayMenu("Free Kick");
		GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(false);
		KickSetup.FaceGoalFrom(distance, angle);
		return driver;
	}

	// Kicks with the velocity whose steps (as BallPhysics takes them) reach the point in that time; runs until the shot is judged.
	static void KickThrough(GameDriver driver, Vector3 point, float seconds)
	{
		BallPhysics ball = BallPhysics.Instance;
		// Starts the flight. The velocity and swerve set next replace what the kick gave.
		ball.FireBallToDirection(Vector3.up, KickSetup.Strength(0.5f));
		float step = BallPathPrecalculator.TIME_STEP;
		// Rounded to whole steps, so the ball reaches the point at the nearest multiple of the
		// step.
		int steps = (int)Math.Round(seconds / step);
		// Assumes each step adds gravity to the velocity before moving. After n steps the drop is
		// g·dt²·n(n+1)/2, e.g. 6·g·dt² for n = 3; this is solved for the start velocity.
		ball.Velocity = (point - ball.transform.position - Physics.gravity * (step * step * steps * (steps + 1) * 0.5f)) / (steps * step);
		// No swerve, so only gravity bends the path, as the formula assumes.
		ball.Swerve = 0f;
		driver.Wait(4.5f);
	}

	[Fact]
	public void ABallThatStrikesTheFrontOfThePostIsTurnedBackAndDoesNotScore()
	{
		GameDriver driver = StartFreeKickFrom(18f, 180f);
		ShotWatch turnedBack = KickSetup.Watch(() => BallPhysics.Instance.Velocity.z < 0f);

		// Fast into the right post: the step that meets it ends behind it.
		KickThrough(driver, RightPost + new Vector3(0.085f, 0.45f, 0.1f), 0.7f);

		Assert.True(turnedBack.Seen);
		Assert.Equal(0, GameManager.Instance.NumberOfGoals);
	}

	[Fact]
	public void ABallInTheGoalIsTurnedBackInByTheSideNet()
	{
		GameDriver driver = StartFreeKickFrom(20f, 160f);
		// Past the goal line and more than 0.25 beyond the x mirrored from the right post: the
		// ball went out through the side net.
		ShotWatch outThroughTheNet = KickSetup.Watch(() => BallPhysics.Instance.transform.position.z > RightPost.z && BallPhysics.Instance.transform.position.x < -RightPost.x - 0.25f);

		// From the right into the left side net.
		KickThrough(driver, new Vector3(-RightPost.x - 0.17f, -5.5f, RightPost.z + 1.5f), 1.5f);

		Assert.False(outThroughTheNet.Seen);
		Assert.Equal(1, GameManager.Instance.NumberOfGoals);
	}

	[Fact]
	public void AGoalAtAnAngleCloseToThePostCounts()
	{
		GameDriver driver = StartFreeKickFrom(20f, 200f);
		// Over the goal line 0.15 m inside the right post, on to the side net.
		Vector3 onTheLine = RightPost + new Vector3(-0.15f, 0.35f, 0f);

		// Aimed 0.6 beyond the point on the line, along the shot, so the ball is still moving when
		// it crosses.
		KickThrough(driver, onTheLine + (onTheLine - BallPhysics.Instance.transform.position).normalized * 0.6f, 1.5f);

		Assert.Equal(1, GameManager.Instance.NumberOfGoals);
	}

	[Fact]
	public void AShotThroughTheLargeTargetFromFarScoresItsPoints()
	{
		GameDriver driver = KickSetup.StartFromThePlayMenu("Target");
		KickSetup.FaceGoalFrom(28f);
		Vector3 centre = TargetGenerator.Instance.GeneratedTargets[0].transform.position;

		// One step crosses both the target and the goal plane behind it.
		KickThrough(driver, new Vector3(centre.x, centre.y, GoalPhantomArea.Instance.transform.position.z + 0.05f), 2f);

		Assert.True(GameManager.Instance.TotalPoints > 0);
	}
}
