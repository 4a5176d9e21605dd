/*
 * Plays whole shots in the target mode and checks what they add to the game's points and time.
 * Each helper snapshots TotalPoints and TimeLeft, plays a goal through Shots, and returns the
 * differences. Tests chain goals within one game, so earlier shots feed the streak, glow and
 * bullseye count that later asserts read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TargetModeTests
{
	static OurTargetMode StartTargetMode()
	{
		Play.NewScene();
		GameManager.Instance.StartNewSinglePlayerGame(GameManager.GameType.THE_TARGET_MODE);
		return (OurTargetMode)GameManager.Instance.ActiveGameMode;
	}

	// A goal through the large target at r of its radius, with that swerve, on the side clearest of the other targets
	// (near its rim the ball may touch a neighbour too, and score both); gives the points and seconds it added.
	static (int points, float seconds) GoalThroughTheLargeTarget(float r, float swerve)
	{
		List<TargetCollide> targets = TargetGenerator.Instance.GeneratedTargets;
		Vector3 centre = targets[0].transform.position;
		Vector3 side = Vector3.zero;
		float clearance = float.MinValue;
		// Tries eight directions 45° apart and keeps the one whose point lies furthest outside the
		// other targets, counting each target's reach as 1.25 times its scale; ties keep the
		// earlier direction because the comparison is strict.
		for (int i = 0; i < 8; i++)
		{
			Vector3 direction = new Vector3(Mathf.Cos(i * Mathf.PI / 4f), Mathf.Sin(i * Mathf.PI / 4f), 0f);
			Vector3 point = centre + direction * r * targets[0].transform.localScale.x;
			float c = targets.Skip(1).Min(t => (point - t.transform.position).magnitude - 1.25f * t.transform.localScale.x);
			if (c > clearance)
			{
				clearance = c;
				side = direction;
			}
		}

		GameManager game = GameManager.Instance;
		int points = game.TotalPoints;
		float time = game.TimeLeft;
		BallPhysics.Instance.Swerve = swerve;
		Shots.Goal(Shots.Into(targets[0], side.x * r, side.y * r));
		return (game.TotalPoints - points, game.TimeLeft - time);
	}

	static (int points, float seconds) GoalBesideTheTargets()
	{
		GameManager game = GameManager.Instance;
		int points = game.TotalPoints;
		float time = game.TimeLeft;
		// With no rays, the ball only enters the goal and the shot ends, so no target is hit.
		Shots.Goal();
		return (game.TotalPoints - points, game.TimeLeft - time);
	}

	[Fact]
	public void TheCurveBonusComesOnlyAboveTheMinimumSwerve()
	{
		StartTargetMode();

		// Exactly the minimum swerve earns no bonus, while a swerve of -0.3 adds 5 to the 10 of a
		// rim hit.
		Assert.Equal(10, GoalThroughTheLargeTarget(1f, OurTargetMode.MINIMUM_SWERVE_FOR_BONUS).points);
		Assert.Equal(10 + 5, GoalThroughTheLargeTarget(1f, -0.3f).points);
	}

	[Fact]
	public void ABullseyeIsCounted()
	{
		OurTargetMode mode = StartTargetMode();

		Assert.Equal((20, 2f), GoalThroughTheLargeTarget(0.1f, 0f));
		Assert.Equal(1, mode.BullseyesMade);
		GoalThroughTheLargeTarget(1f, 0f);
		Assert.Equal(1, mode.BullseyesMade);
	}

	[Fact]
	public void TheThirdHitInARowIsACombo()
	{
		StartTargetMode();

		GoalThroughTheLargeTarget(1f, 0f);
		GoalThroughTheLargeTarget(1f, 0f);
		Assert.False(BallPhysics.Instance.IsBallGlowing);

		Assert.Equal(1f + 3f, GoalThroughTheLargeTarget(1f, 0f).seconds);
		Assert.True(BallPhysics.Instance.IsBallGlowing);
	}

	[Fact]
	public void AGoalMissingTheTargetsEndsTheStreak()
	{
		StartTargetMode();

		GoalThroughTheLargeTarget(1f, 0f);
		GoalThroughTheLargeTarget(1f, 0f);
		Assert.Equal((0, 0f), GoalBesideTheTargets());

		Assert.Equal(1f, GoalThroughTheLargeTarget(1f, 0f).seconds);
		Assert.False(BallPhysics.Instance.IsBallGlowing);
	}
}
