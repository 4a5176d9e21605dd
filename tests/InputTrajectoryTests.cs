using System;
using UnityEngine;
using Xunit;

public class InputTrajectoryTests
{
	// Ten nodes along the path (screen pixels from the centre, y up), dt seconds apart.
	static InputTrajectory Draw(Func<float, Vector2> path, float dt)
	{
		InputTrajectory trajectory = new InputTrajectory();
		// i runs from 0 to 10: eleven calls, with t = 0, 0.1 … 1.
		for (int i = 0; i <= 10; i++)
		{
			trajectory.AddInputNode(path(i / 10f), i * dt);
		}
		return trajectory;
	}

	static InputTrajectory Bowed(float bow)
	{
		// 4t(1 − t) is 1 at t = 0.5, so the path bows out by bow pixels midway and ends straight
		// above the start, 300 pixels up.
		return Draw(t => new Vector2(bow * 4f * t * (1f - t), 300f * t), 0.03f);
	}

	[Fact]
	public void AStraightSwipeHasNoSwerve()
	{
		Play.NewScene();
		// A finger never draws quite straight: a 2 pixel wobble over 300 pixels is below MIN_SWERVE.
		InputTrajectory trajectory = Draw(t => new Vector2(2f * Mathf.Sin(t * 3f * Mathf.PI), 300f * t), 0.03f);

		Assert.Equal(0f, trajectory.Swerve);
	}

	[Fact]
	public void AStrokeThatEndsWhereItStartedHasNoSwerve()
	{
		Play.NewScene();
		// Up the screen, to the right and straight back down to the first point.
		InputTrajectory trajectory = Draw(t => t < 0.5f ? new Vector2(100f * t, 300f * t) : new Vector2(100f * (1f - t), 300f * (1f - t)), 0.03f);

		Assert.Equal(0f, trajectory.Swerve);
	}

	[Fact]
	public void ABowedSwipeSwervesToTheSideOfItsBow()
	{
		Play.NewScene();
		// Up the screen, bowed 60 pixels to the right (+x), then to the left.
		InputTrajectory right = Bowed(60f);
		InputTrajectory left = Bowed(-60f);

		Assert.True(right.Swerve > 0f);
		// The sign of the direction is opposite to the side of the bow.
		Assert.Equal(-1f, right.SwerveDirection);
		Assert.True(left.Swerve > 0f);
		Assert.Equal(1f, left.SwerveDirection);
	}

	[Fact]
	public void KickStrengthGrowsWithTheSwipeSpeedAndStopsAtOne()
	{
		Play.NewScene();
		Func<float, Vector2> up = t => new Vector2(0f, 300f * t);

		// 300 px in 0.6 s is 500 px/s, and in 0.2 s it is 1500 px/s. 1000 px in 0.2 s is 5000
		// px/s, which is clamped to 1.
		float slow = Draw(up, 0.06f).GetKickStrength();
		float fast = Draw(up, 0.02f).GetKickStrength();
		float tooFast = Draw(t => new Vector2(0f, 1000f * t), 0.02f).GetKickStrength();

		Assert.True(slow > 0f && fast > slow, slow + " < " + fast);
		Assert.True(fast < 1f);
		Assert.Equal(1f, tooFast);
	}

	[Fact]
	public void TooShortFirstSegmentsAddNoNode()
	{
		Play.NewScene();
		InputTrajectory trajectory = new InputTrajectory();
		trajectory.AddInputNode(Vector2.zero, 0f);

		// 5 pixels from the first node is too short; 20 pixels is enough.
		trajectory.AddInputNode(new Vector2(0f, 5f), 0.03f);
		Assert.Equal(1, trajectory.Count);

		trajectory.AddInputNode(new Vector2(0f, 20f), 0.06f);
		Assert.Equal(2, trajectory.Count);
	}
}
