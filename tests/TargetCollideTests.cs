/*
 * Checks how one target scores a ray hit in the target mode. Each test builds a fresh scene and
 * game, picks targets from the generator by index, and passes a ray to Hit. Hit asserts that the
 * ray reaches the target's collider, then asks the target whether the hit counts. The ring that is
 * struck sets the target's points, seconds and bullseye flag.
 */
using UnityEngine;
using Xunit;

public class TargetCollideTests
{
	static TargetCollide Target(int index)
	{
		return TargetGenerator.Instance.GeneratedTargets[index];
	}

	static bool Hit(TargetCollide target, Ray ray)
	{
		RaycastHit hit;
		// Into starts the ray 1 m before the target, so 2 units reaches past its centre; a miss
		// fails the test here rather than showing up as an uncounted hit.
		Assert.True(target.collider.Raycast(ray, out hit, 2f));
		bool counted;
		target.OnMyTriggerEnter(ray, BallPhysics.Instance.collider, hit, out counted);
		return counted;
	}

	static GameDriver StartTargetMode()
	{
		GameDriver driver = Play.NewScene();
		GameManager.Instance.StartNewSinglePlayerGame(GameManager.GameType.THE_TARGET_MODE);
		return driver;
	}

	[Fact]
	public void TheRingHitDecidesPointsSecondsAndBullseye()
	{
		StartTargetMode();

		// Large target, inner ring.
		Assert.True(Hit(Target(0), Shots.Into(Target(0), 0.2f, 0f)));
		Assert.Equal((20, 2, true), (Target(0).Points, Target(0).SecondsToAdd, Target(0).IsItBullseye));
		// Medium target, outer ring.
		Assert.True(Hit(Target(1), Shots.Into(Target(1), 0f, -1f)));
		Assert.Equal((15, 2, false), (Target(1).Points, Target(1).SecondsToAdd, Target(1).IsItBullseye));
		// Small target, middle ring.
		Assert.True(Hit(Target(2), Shots.Into(Target(2), 0.5f, 0.5f)));
		Assert.Equal((30, 3, false), (Target(2).Points, Target(2).SecondsToAdd, Target(2).IsItBullseye));
	}

	[Fact]
	public void AHitFromBehindDoesNotCount()
	{
		StartTargetMode();

		Assert.False(Hit(Target(0), Shots.Into(Target(0), 0f, 0f, true)));
	}

	[Fact]
	public void AHitOnAFadedTargetDoesNotCount()
	{
		GameDriver driver = StartTargetMode();
		TargetCollide target = Target(0);
		target.FadeInterval = 0.1f;
		// Runs frames until the alpha leaves 1, capped at 30 so that a target that never fades
		// fails the assert below instead of looping forever.
		for (int i = 0; i < 30 && target.renderer.material.color.a == 1f; i++)
		{
			driver.RunFrame();
		}
		Assert.Equal(0.3f, target.renderer.material.color.a);

		Assert.False(Hit(target, Shots.Into(target, 0f, 0f)));
	}
}
